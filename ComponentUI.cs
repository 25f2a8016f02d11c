/*
 * A UI base class that sends button clicks to an overridable OnClickThumb.
 */
using UnityEngine;

public class ComponentUI : MonoBehaviour
{
	protected virtual void OnClickThumb(GameObject go)
	{
	}

	protected void AddButtonListener(GameObject button)
	{
		UIEventListener.Get(button).onClick += OnClickThumb;
	}
}
