using UnityEngine;

public class FriendsTab : MonoBehaviour {
	/// <summary>
	/// Static, so it is shared by every tab: it holds the one panel currently shown.
	/// </summary>
	private static Transform displayedPanel = null;
	public int tabIndex;
	private UISprite tabSprite;
	private UILabel titleLabel;
	public Transform relatedPanel;
	public string titleName = "MFP_FRIENDS_TITLE_FRIENDS";

	/// <summary>
	/// Indexed by tabIndex, so tabIndex must stay between 0 and 3.
	/// </summary>
	private static string[] TabNames = {"tip_item","tip_diamond","tip_Fragment","tip_package"};
	// Use this for initialization
	void Start () {
		tabSprite = transform.parent.Find("TabSprite").GetComponent<UISprite>();
		titleLabel = transform.parent.Find("Title Label").GetComponent<UILabel>();
		titleLabel.text = Language.Get("MFP_FRIENDS_TITLE_FRIENDS");

		if (displayedPanel == null) {
			displayedPanel = GameObject.Find("MFP Friends Panel/FriendsContainer").transform;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnClick(){
		// Clicks are ignored before the model's first parse and when this tab's panel is already
		// showing.
		if (displayedPanel == relatedPanel||!FriendModel.Instance.Inited) {
			return;
		}
		if (displayedPanel != null) {
			displayedPanel.gameObject.SetActive(false);
		}
		relatedPanel.gameObject.SetActive(true);
		displayedPanel = relatedPanel;

		// Tab 0 rebuilds the friends container, which sets its own title. Tab 1 rebuilds the message
		// table and changes the title. Other tabs only change the title.
		if (tabIndex == 0) {
			FriendsContainer _container = transform.parent.Find("FriendsContainer").GetComponent<FriendsContainer>();
			_container.updateContent();
		} else if (tabIndex == 1) {//message tab.
			FriendModelEvent.Instance.FriendsMessagePanelChangeEvent();
			titleLabel.text = Language.Get(titleName);
		} else {
			titleLabel.text = Language.Get(titleName);
		}

		if (tabSprite != null) {
			tabSprite.spriteName = TabNames[tabIndex];
		}
	}
}
