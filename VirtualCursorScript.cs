/*
 * Shows or hides the Cursor object through static calls. The wanted state stays in a static flag,
 * so an instance that wakes later applies it in Awake.
 */
using UnityEngine;

public class VirtualCursorScript : MonoBehaviour
{
	public static VirtualCursorScript mInstance;
	private static bool mShowCursor = true;

	public GameObject Cursor;

	void Awake()
	{
		mInstance = this;
		Refresh();
	}

	void OnDestroy()
	{
		if (mInstance == this)
		{
			mInstance = null;
		}
	}

	public static void _ShowCursor()
	{
		mShowCursor = true;
		Refresh();
	}

	public static void _HideCursor()
	{
		mShowCursor = false;
		Refresh();
	}

	private static void Refresh()
	{
		if (mInstance != null && mInstance.Cursor != null)
		{
			mInstance.Cursor.SetActive(mShowCursor);
		}
	}
}
