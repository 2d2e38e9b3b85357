/*
 * Builds the friend-list grid from FriendModel. It adds an add-friend cell, a send-gifts cell when
 * any gift can be sent, a fixed number of friend or empty slots, and then locked slots. Each cell
 * is a prefab copy filled in by FriendCell.
 */
using UnityEngine;

public class FriendsMainTable : MonoBehaviour {
	public Transform itemPrefabs;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void generateFriendCell(int _type, GameFriendData friendData = null, int _lockedLevel = 0){

		Transform _friendsCell = (Transform)GameObject.Instantiate (itemPrefabs);
		// The copy's own UIPanel is removed so the cell does not keep a separate panel.
		UIPanel _cellPanel = _friendsCell.GetComponent<UIPanel>();
		if(_cellPanel != null){
			GameObject.Destroy(_cellPanel);
		}
		
		_friendsCell.parent = transform;
		_friendsCell.localPosition = new Vector3 (0,0,0);
		_friendsCell.localScale = new Vector3 (1,1,1);

		FriendCell _friendCell = _friendsCell.GetComponent<FriendCell> ();
		_friendCell.init ();
		_friendCell.updateContent (_type, friendData, _lockedLevel);
	}

	public void updateContent(bool reset = true){
		if(reset){
			//remove children...
			int count = transform.childCount;
			for(int i = 0; i < count; ++i){
				
				Transform _friendsCell = transform.GetChild(i);
				GameObject.Destroy(_friendsCell.gameObject);
			}
			
			// Destroy only takes effect at the end of the frame, so detaching is what empties
			// childCount before the new cells are added and laid out.
			transform.DetachChildren();
			
			generateFriendCell(FriendCell.TYPE_ADD_FRIEND);
			
			if(FriendModelEvent.Instance.canSendGift()){
				generateFriendCell(FriendCell.TYPE_SEND_GIFTS);
			}
			
			// Shows FriendsNum slots: friends fill them in list order and the rest are empty;
			// friends beyond FriendsNum are not shown.
			for(int i = 0; i < FriendModel.Instance.FriendsNum; ++i){
				if(i < FriendModel.Instance.friendsList.Count){
					generateFriendCell(FriendCell.TYPE_FRIEND_INFO, FriendModel.Instance.friendsList[i]);
				}else{
					generateFriendCell(FriendCell.TYPE_FRIEND_EMPTY);
				}
			}
			
			// Takes the last LockedFrinedsNum entries of BaseLockedLevels; with 5 entries and a
			// count of 2, the levels at indexes 3 and 4 get locked cells.
			for(int i = FriendModel.BaseLockedLevels.Length - FriendModel.Instance.LockedFrinedsNum; i < FriendModel.BaseLockedLevels.Length; ++i)
			{
				generateFriendCell(FriendCell.TYPE_FRIEND_LOCKED, null, FriendModel.BaseLockedLevels[i]);
			}
		}
		
		UIGrid _aliveUIGrid = GetComponent<UIGrid>();
		_aliveUIGrid.Reposition();
	}

	public void removeFriendCell(FriendCell cell){
		GameObject.Destroy (cell.gameObject);
		UIGrid _aliveUIGrid = GetComponent<UIGrid>();
		_aliveUIGrid.Reposition();
	}

}
