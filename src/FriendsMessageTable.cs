/*
 * Rebuilds the message grid from FriendModel's message list, one cell per message in list order.
 * It runs at Start and again whenever InitPanel is sent.
 */
using UnityEngine;

public class FriendsMessageTable : MonoBehaviour {
	public Transform itemPrefabs;
	private Transform m_tranform = null;

	void Awake(){
		// Cached in Awake so that InitPanel works even when it is called before Start.
		m_tranform = transform;
	}

	// Use this for initialization
	void Start () {
		InitPanel ();
	}

	public void InitPanel(){
		int count = m_tranform.childCount;
		for(int i = 0; i < count; ++i){
			
			Transform _messageCell = m_tranform.GetChild(i);
			GameObject.Destroy(_messageCell.gameObject);
		}
		
		// Destroyed children stay until the frame ends; detaching removes them now so the grid
		// lays out only the new cells.
		m_tranform.DetachChildren();

		for (int i = 0; i < FriendModel.Instance.friendMessageList.Count; ++i) {
			GenerateMessageCell(FriendModel.Instance.friendMessageList[i]);
		}

		UIGrid _aliveUIGrid = m_tranform.GetComponent<UIGrid>();
		_aliveUIGrid.Reposition();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void GenerateMessageCell(FriendMessageData friendMessageData = null){
		Transform messageCell = (Transform)GameObject.Instantiate (itemPrefabs);
		UIPanel _cellPanel = messageCell.GetComponent<UIPanel>();

		// Removing the copy's UIPanel leaves the cell without a separate panel.
		if(_cellPanel != null){
			GameObject.Destroy(_cellPanel);
		}

		messageCell.parent = m_tranform;
		messageCell.localPosition = new Vector3 (0,0,0);
		messageCell.localScale = new Vector3 (1,1,1);

		FriendsMessageCell _friendCell = messageCell.GetComponent<FriendsMessageCell> ();
		_friendCell.UpdateContent (friendMessageData);
	}
}
