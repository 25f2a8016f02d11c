/*
 * Wraps a scene object for game code. It caches the object's transform and legacy Animation
 * component when the object is set. It also offers position access, hiding, a test for whether an
 * animation has finished, and static instantiate helpers.
 */
using UnityEngine;

public class GameEntity
{
	public GameObject entityObject;
	public Transform entityTransform;
	public string Name;
	public Animation animation;

	public virtual void SetObject(GameObject obj)
	{
		entityObject = obj;
		entityTransform = obj != null ? obj.transform : null;
		animation = obj != null ? obj.animation : null;
	}

	public GameObject GetObject()
	{
		return entityObject;
	}

	public Transform GetTransform()
	{
		return entityTransform;
	}

	/// <summary>
	/// GetPosition and SetPosition use the cached transform directly, so SetObject must first
	/// receive a non-null object.
	/// </summary>
	public Vector3 GetPosition()
	{
		return entityTransform.position;
	}

	public void SetPosition(Vector3 position)
	{
		entityTransform.position = position;
	}

	public void Hide()
	{
		if (entityObject != null)
		{
			entityObject.SetActive(false);
		}
	}

	public bool AnimationPlayed(string name)
	{
		return AnimationPlayed(name, 1.0f);
	}

	/// <summary>
	/// Returns true when there is nothing to wait for: no Animation, no name, or no clip of that
	/// name. Otherwise percent 0.5 is met once half the clip has played, and the default 1.0 waits
	/// for the end.
	/// </summary>
	public bool AnimationPlayed(string name, float percent)
	{
		if (animation == null || string.IsNullOrEmpty(name) || animation[name] == null)
		{
			return true;
		}
		return animation[name].normalizedTime >= percent;
	}

	public static Object Instantiate(Object original)
	{
		return Object.Instantiate(original);
	}

	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
	{
		return Object.Instantiate(original, position, rotation);
	}
}
