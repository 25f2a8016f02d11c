/*
 * Runs one lobby panel for a VSTarget, PVE or PVP, paired through Other with the panel for the
 * other target. Clicking StartPage opens this panel's buttons and collapses the paired panel. Each
 * button opens a RoomUI page with a join or create request tagged with Type, then hides the lobby
 * page.
 */
using UnityEngine;

public class VSSelectionScript : MonoBehaviour {
	public VSTarget Type;

	public GameObject StartPage;
	public GameObject SelectPage;

	public GameObject QuickJoinButton;
	public GameObject CreateGameButton;
	public GameObject SearchGameButton;
	public GameObject ListGameButton;

	public VSSelectionScript Other;
	public VSRoomUIScript RoomUI;

	public UISprite BonusIcon;
	
	/// <summary>
	/// Every panel starts collapsed on StartPage after its click listeners are added.
	/// </summary>
	private void Awake() {
		UIEventListener.Get(StartPage).onClick += OnButtonClick;
		UIEventListener.Get(SelectPage).onClick += OnButtonClick;

		UIEventListener.Get(QuickJoinButton).onClick += OnButtonClick;
		UIEventListener.Get(CreateGameButton).onClick += OnButtonClick;
		UIEventListener.Get(SearchGameButton).onClick += OnButtonClick;
		UIEventListener.Get(ListGameButton).onClick += OnButtonClick;

		HideSelection();
		CheckBonus();
	}
	
	/// <summary>
	/// A click on SelectPage itself matches no branch, so it only plays the sound.
	/// </summary>
	public void OnButtonClick(GameObject go) {
		AudioManager.GetInstance().PlaySound(AudioName.MENU_BOTTON_OK);

		if (go == StartPage) {
			ShowSelection();
			Other.HideSelection();

		} else if (go == QuickJoinButton) {
			if (Type == VSTarget.PVE) {
				RoomUI.OpenPage(RoomPage.QuickJoinPVEPage, RoomRequestType.Join, Type);

			} else if (Type == VSTarget.PVP) {
				RoomUI.OpenPage(RoomPage.QuickJoinPVPPage, RoomRequestType.Join, Type);
			}

			LobbyScript.mInstance.HideLobbyPage();

		} else if (go == CreateGameButton) {
			if (Type == VSTarget.PVE) {
				RoomUI.OpenPage(RoomPage.MapSelectPage, RoomRequestType.Create, Type);
			} else if (Type == VSTarget.PVP) {
				RoomUI.OpenPage(RoomPage.ModeSelectPage, RoomRequestType.Create, Type);
			}

			LobbyScript.mInstance.HideLobbyPage();

		} else if (go == SearchGameButton) {
			RoomUI.OpenPage(RoomPage.SearchPage, RoomRequestType.Join, Type);
			LobbyScript.mInstance.HideLobbyPage();

		} else if (go == ListGameButton) {
			ListGames();
		}
	}

	public void ShowSelection() {
		StartPage.SetActive(false);
		SelectPage.SetActive(true);
	}

	public void HideSelection() {
		StartPage.SetActive(true);
		SelectPage.SetActive(false);
	}

	public void ListGames() {
		RoomUI.OpenPage(RoomPage.ListPage, RoomRequestType.Join, Type);

		// The search field is emptied after the list page is opened.
		RoomUI.SearchInput.value = string.Empty;
		LobbyScript.mInstance.HideLobbyPage();
	}

	private void CheckBonus() {
		// For PVP, BonusIcon keeps the state it had in the scene.
		if (Type == VSTarget.PVE) {
			bool show = Lobby.GetInstance().FirstBossChallenge;
			BonusIcon.gameObject.SetActive(show);
		}
	}
}
