/*
 * Lists the friends in FriendModel's pushed list, one TYPE_FRIEND_PUSHED cell each.
 * FriendsContainer rebuilds it when the pushed table is shown.
 */
using UnityEngine;

public class FriendsPushedTable : MonoBehaviour {
	public Transform itemPrefabs;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void updateContent(){
			//remove children...
			int count = transform.childCount;
			for(int i = 0; i < count; ++i){
				
				Transform _friendsCell = transform.GetChild(i);
				GameObject.Destroy(_friendsCell.gameObject);
			}
			
			// Needed because Destroy is deferred: without it, the old cells would still be
			// children when the grid repositions.
			transform.DetachChildren();
			
			// The count is read once, so pushedFriendsList must not change while the cells are
			// being built.
			for(int i = 0, length = FriendModel.Instance.pushedFriendsList.Count; 
				i < length;
				++i){
				generateFriendCell(FriendCell.TYPE_FRIEND_PUSHED, FriendModel.Instance.pushedFriendsList[i]);
			}

		UIGrid _aliveUIGrid = GetComponent<UIGrid>();
		_aliveUIGrid.Reposition();
	}

	private void generateFriendCell(int _type, GameFriendData friendData = null, int _lockedLevel = 0){
		
		Transform _friendsCell = (Transform)GameObject.Instantiate (itemPrefabs);
		UIPanel _cellPanel = _friendsCell.GetComponent<UIPanel>();
		if(_cellPanel != null){
			GameObject.Destroy(_cellPanel);
		}
		
		_friendsCell.parent = transform;
		_friendsCell.localPosition = new Vector3 (0,0,0);
		_friendsCell.localScale = new Vector3 (1,1,1);
		
		FriendCell _friendCell = _friendsCell.GetComponent<FriendCell> ();
		// init must run before updateContent, which fills the cell from the type, the data and the
		// locked level.
		_friendCell.init ();
		_friendCell.updateContent (_type, friendData, _lockedLevel);
	}
}
