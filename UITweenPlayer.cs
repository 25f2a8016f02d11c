/*
 * Starts or reverses every UITweener attached to this same object together.
 */
using UnityEngine;

public class UITweenPlayer : MonoBehaviour
{
	public void PlayForward()
	{
		foreach (UITweener tween in GetComponents<UITweener>())
		{
			tween.PlayForward();
		}
	}

	public void PlayReverse()
	{
		foreach (UITweener tween in GetComponents<UITweener>())
		{
			tween.PlayReverse();
		}
	}
}
