/*
 * Fills one table cell as one of six kinds, setting its icon sprite and label from the kind and
 * the friend data. On a click it either opens the invite table, or asks FriendModelEvent to send
 * gifts, send one gift or invite, and then refreshes the FriendsContainer three parents up. init
 * must run before updateContent, which writes the children init fetches.
 */
using UnityEngine;

/// <summary>
/// A cell of FriendsMainTable and FriendsPushedTable.
/// </summary>
public class FriendCell : MonoBehaviour {
	public const int TYPE_ADD_FRIEND = 0;
	public const int TYPE_SEND_GIFTS = 1;
	public const int TYPE_FRIEND_INFO = 2;
	public const int TYPE_FRIEND_EMPTY = 3;
	public const int TYPE_FRIEND_LOCKED = 4;
	public const int TYPE_FRIEND_PUSHED = 5;

	private UISprite iconSprite;
	private UILabel nameLabel;
	private int type;
	private GameFriendData friendData;

	public void init(){
		iconSprite = transform.Find ("Icon").GetComponent<UISprite> ();
		nameLabel = transform.Find ("Label").GetComponent<UILabel> ();
	}

	/// <summary>
	/// TYPE_FRIEND_EMPTY and any value outside 0–5 take the last branch. Only locked cells use
	/// _lockedLevel, appended to the localized prefix.
	/// </summary>
	public void updateContent(int _type, GameFriendData _friendData, int _lockedLevel){
		type = _type;
		friendData = _friendData;

		if (type == TYPE_ADD_FRIEND) {
			iconSprite.spriteName = "friend_add";
			nameLabel.text = Language.Get ("MFP_FRIENDS_ADD");
		} else if (type == TYPE_SEND_GIFTS) {
			iconSprite.spriteName = "friend_gifts";
			nameLabel.text = Language.Get ("MFP_FRIENDS_SEND_GIFTS");
		} else if (type == TYPE_FRIEND_INFO || type == TYPE_FRIEND_PUSHED) {
			iconSprite.spriteName = friendData.thumbnail;
			nameLabel.text = friendData.name;
		} else if (type == TYPE_FRIEND_LOCKED) {
			iconSprite.spriteName = "friend_locked";
			nameLabel.text = Language.Get ("MFP_FRIENDS_UNLOCK_LEVEL") + _lockedLevel;
		} else {
			iconSprite.spriteName = "friend_empty";
			nameLabel.text = string.Empty;
		}
	}

	void OnClick(){
		FriendsContainer _container = transform.parent.parent.parent.GetComponent<FriendsContainer> ();
		if (type == TYPE_ADD_FRIEND) {
			_container.Switch2InviteTable ();
			return;
		}

		if (type == TYPE_SEND_GIFTS) {
			FriendModelEvent.Instance.sendGifts ();
		} else if (type == TYPE_FRIEND_INFO && friendData.canSendGift == 1) {
			FriendModelEvent.Instance.sendGift (friendData.id);
		} else if (type == TYPE_FRIEND_PUSHED) {
			FriendModelEvent.Instance.inviteFriend (friendData.id);
		} else {
			return;
		}
		_container.updateContent ();
	}

	/// <summary>
	/// Called by the cell's remove button.
	/// </summary>
	public void RemoveFriend(){
		FriendModelEvent.Instance.removeFriend (friendData.id);
		// The cell must be a direct child of FriendsMainTable. friendData comes from the last
		// updateContent.
		transform.parent.GetComponent<FriendsMainTable> ().removeFriendCell (this);
	}
}
