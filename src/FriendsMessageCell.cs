/*
 * Shows one friend message and keeps its id so the cell's buttons can accept or delete it through
 * FriendModelEvent.
 */
using UnityEngine;

public class FriendsMessageCell : MonoBehaviour {
	private UISprite iconSprite;
	public UILabel buttonIconLabel;
	private UILabel descLabel;
	public int id;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void UpdateContent(FriendMessageData friendMessageData = null){
		// The child lookups run on every call, so this works before Start; friendMessageData must
		// not be null despite its default.
		iconSprite = transform.Find("TitleIcon").GetComponent<UISprite>();
		buttonIconLabel = transform.Find("MessageButton/Label").GetComponent<UILabel>();
		descLabel = transform.Find("MessageLabel").GetComponent<UILabel>();

		iconSprite.spriteName = friendMessageData.icon;
		descLabel.text = friendMessageData.message;
		id = friendMessageData.id;

		// Type 0 gets the YES label; every other type gets the accept label.
		if (friendMessageData.type == 0) {//server message.
			buttonIconLabel.text = Language.Get("YES");
		} else {
			buttonIconLabel.text = Language.Get("MFP_FRIENDS_BUTTON_ACCEPT");
		}
	}

	public void DeleteMessage(){
		FriendModelEvent.Instance.DeleteRequest (id);
	}
}
