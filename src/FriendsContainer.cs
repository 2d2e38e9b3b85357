/*
 * Switches the friends screen between four panels: the friend list, the invite choices, the
 * pushed-friend list and the ID input. One panel is shown at a time and tracked in currentPanel.
 * titleKey holds the localisation key of the shown panel so that updateContent can restore the
 * title after a refresh. Child buttons drive the screen by calling the Switch2 methods and
 * OnBackButtonClicked.
 */
using UnityEngine;

public class FriendsContainer : MonoBehaviour {
	public Transform backButton;
	public Transform friendsTable;
	public Transform inviteTable;
	public Transform pushedTable;
	public Transform idInputPanel;
	public UILabel titleLabel;
	private Transform currentPanel;
	private string titleKey = "MFP_FRIENDS_TITLE_FRIENDS";

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Starts on the friend list with the back button hidden; currentPanel must be set here because
	/// every switch method deactivates it first.
	/// </summary>
	void Awake(){
		backButton.gameObject.SetActive (false);
		idInputPanel.gameObject.SetActive (false);
		inviteTable.gameObject.SetActive (false);
		friendsTable.gameObject.SetActive (true);
		pushedTable.gameObject.SetActive(false);
		currentPanel = friendsTable;
	}

	//subComponent call this funtion to update content.
	public void updateContent(){
		titleLabel.gameObject.SetActive (true);
		if (currentPanel == friendsTable) {
			FriendsMainTable _friendMainTable = friendsTable.GetComponent<FriendsMainTable>();
			_friendMainTable.updateContent();
		} else if (currentPanel == pushedTable) {
			FriendsPushedTable _friendPushedTable = pushedTable.GetComponent<FriendsPushedTable>();
			_friendPushedTable.updateContent ();
		}
		titleLabel.text = Language.Get(titleKey);
	}

	/// <summary>
	/// From the invite table, returns to the friend list and rebuilds it. From any other panel,
	/// returns to the invite table and leaves the back button shown.
	/// </summary>
	public void OnBackButtonClicked(){
		if (currentPanel == inviteTable) {

			titleLabel.text = Language.Get("MFP_FRIENDS_TITLE_FRIENDS");
			titleKey = "MFP_FRIENDS_TITLE_FRIENDS";
			backButton.gameObject.SetActive (false);
			inviteTable.gameObject.SetActive (false);
			friendsTable.gameObject.SetActive (true);
			currentPanel = friendsTable;
			updateContent();
		} else {
			titleLabel.text = Language.Get("MFP_FRIENDS_TITLE_INVITE_CHOICE");
			titleKey = "MFP_FRIENDS_TITLE_INVITE_CHOICE";
			currentPanel.gameObject.SetActive(false);
			inviteTable.gameObject.SetActive(true);
			currentPanel = inviteTable;
		}
	}

	public void Switch2InviteTable(){
		if (currentPanel == inviteTable) {
			return;
		}
		resetPanelPosition ();

		titleLabel.text = Language.Get("MFP_FRIENDS_TITLE_INVITE_CHOICE");
		titleKey = "MFP_FRIENDS_TITLE_INVITE_CHOICE";

		backButton.gameObject.SetActive (true);
		currentPanel.gameObject.SetActive(false);
		currentPanel = inviteTable;
		currentPanel.gameObject.SetActive(true);
	}
	
	public void Switch2PushedTable(){
		if (currentPanel == pushedTable) {
			return;
		}
		resetPanelPosition ();
		titleKey = "MFP_FRIENDS_TITLE_INVITE_PUSHED";
		backButton.gameObject.SetActive (true);
		currentPanel.gameObject.SetActive(false);
		currentPanel = pushedTable;
		currentPanel.gameObject.SetActive(true);
		updateContent ();
	}
	
	public void Switch2IDInputPanel(){
		if (currentPanel == idInputPanel) {
			return;
		}

		titleLabel.text = Language.Get("MFP_FRIENDS_TITLE_INVITE_BYID");
		titleKey = "MFP_FRIENDS_TITLE_INVITE_BYID";
		backButton.gameObject.SetActive (true);
		currentPanel.gameObject.SetActive (false);
		currentPanel = idInputPanel;
		currentPanel.gameObject.SetActive (true);
	}

	/// <summary>
	/// Restores the fixed position and clip range of the panel that holds the tables, so a table
	/// shown after a drag is not left scrolled.
	/// </summary>
	private void resetPanelPosition(){
		friendsTable.parent.localPosition = new Vector3 (-150f, 0, 0);
		UIPanel _friendsPanel = friendsTable.parent.GetComponent<UIPanel> ();
		_friendsPanel.clipRange = new Vector4 (155f, -15, 500, 550);
	}
}
