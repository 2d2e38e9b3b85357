using UnityEngine;

/// <summary>
/// On "MFP Friends Panel": shows the number of messages on numLabel.
/// </summary>
public class FriendsFlipNum : MonoBehaviour {
	public UILabel numLabel;

	void Start () {
		UpdateNumFlipNum ();
	}

	void UpdateNumFlipNum(){
		numLabel.text = FriendModel.Instance.friendMessageList.Count + string.Empty;
	}
}
