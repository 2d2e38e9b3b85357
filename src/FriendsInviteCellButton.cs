/*
 * Routes a click on an invite-option cell by that cell's position in the invite table. The first
 * child opens the pushed-friend list, the second opens the ID input panel, and any other only
 * logs.
 */
using UnityEngine;

public class FriendsInviteCellButton : MonoBehaviour {
	private Transform inviteTable;
	// Use this for initialization
	void Start () {
		inviteTable = transform.parent.parent;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick(){
		FriendsContainer _container = inviteTable.parent.parent.GetComponent<FriendsContainer> ();
		if (inviteTable.GetChild (0) == transform.parent) {
			Debug.Log("Pushed invite!");
			_container.Switch2PushedTable();
		} else if (inviteTable.GetChild (1) == transform.parent) {
			Debug.Log("ID input invite!");
			_container.Switch2IDInputPanel();
		} else {
			Debug.Log("Weixin invite!");
		}
	}
}
