/*
 * At wake, switches this object's label to SecondFont when the localization manager's current
 * language equals the chosen Language.
 */
using UnityEngine;

public class SecondFontForSpecialLanguage : MonoBehaviour {
	public EUserLanguage Language;
	public Font SecondFont;
	
	private UILabel mSelfLabel;
	
	// Use this for initialization
	void Awake () {
		mSelfLabel = GetComponent<UILabel>();
		
		if(mSelfLabel != null && LocalizationManager.GetInstance().currentLanguage == Language) {
			mSelfLabel.trueTypeFont = SecondFont;
		}
	}
}
