/*
 * Sizes a background sprite to wrap a label. The sprite gets the label's width and height plus a
 * fixed padding. When the label is pivoted left or right, the sprite is also shifted half the
 * label's width so it stays centred on the text.
 */
using UnityEngine;

/// <summary>
/// 調整標籤控制Sprite的縮放
/// </summary>
public class ScaleSpriteByLabel : MonoBehaviour
{
	/// <summary>
	/// 標籤
	/// </summary>
	public UILabel Label;

	/// <summary>
	/// 目標Sprite
	/// </summary>
	public UISprite TargetSprite;

	/// <summary>
	/// 寬度偏移值
	/// </summary>
	public int WidthOffset = 20;

	/// <summary>
	/// Shift currently applied to the sprite's local position
	/// </summary>
	private Vector3 mAppliedShift = Vector3.zero;

	/// <summary>
	/// 喚醒時呼叫
	/// </summary>
	private void Awake()
	{
		// Missing references fall back to a label on this object and the first sprite found on it
		// or its children.
		if (Label == null)
			Label = GetComponent<UILabel>();
		if (TargetSprite == null)
			TargetSprite = GetComponentInChildren<UISprite>();
	}

	/// <summary>
	/// 開始
	/// </summary>
	private void Start()
	{
		RefreshScale();
	}

	/// <summary>
	/// Refreshs the scale.
	/// </summary>
	public void RefreshScale()
	{
		// Does nothing unless both the label and the sprite were found.
		if (Label != null && TargetSprite != null)
		{
			TargetSprite.width = Label.width + WidthOffset;
			// The width offset pads the height too, so with the default 20 a 100x30 label gives a
			// 120x50 sprite.
			TargetSprite.height = Label.height + WidthOffset;

			// The previous shift is removed before the new one is applied, so repeated calls do not
			// accumulate; Label.width / 2 is integer division, so a width of 101 shifts by 50.
			TargetSprite.transform.localPosition -= mAppliedShift;
			mAppliedShift = Vector3.zero;
			if(Label.pivot == UIWidget.Pivot.Left) {
				Vector3 vAddPos = new Vector3(Label.width / 2, 0, 0);
				TargetSprite.transform.localPosition += vAddPos;
				mAppliedShift = vAddPos;
			} else if (Label.pivot == UIWidget.Pivot.Right) {
				Vector3 vAddPos = new Vector3(Label.width / 2, 0, 0);
				TargetSprite.transform.localPosition -= vAddPos;
				mAppliedShift = -vAddPos;
			}
		}
	}
}
