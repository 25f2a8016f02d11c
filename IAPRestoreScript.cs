using UnityEngine;

/**
 * For restore of IAP items.
 */
public class IAPRestoreScript : MonoBehaviour {
	
	/**
	 * Restore the user's IAP items after user restart the game.
	 */
	public void RestoreIAPContent(string id) {
		if (id == "com.obrenex.starwarfare.rookie099") {
			GameApp.GetInstance().GetUserState().DeliverIAPItem(IAPName.ROOKIE);
			Debug.Log("Deliver Rookie.");
		} else if (id == "com.obrenex.starwarfare.sergeant299") {
			GameApp.GetInstance().GetUserState().DeliverIAPItem(IAPName.SERGEANT);
			Debug.Log("Deliver SERGEANT.");
		}
	}
}
