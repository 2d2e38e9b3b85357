using UnityEngine;

public class FriendsMessageButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Accepts the request whose id is held by the parent cell.
	/// </summary>
	void OnClick(){
		FriendsMessageCell _cell = transform.parent.GetComponent<FriendsMessageCell> ();
			
		FriendModelEvent.Instance.AcceptRequest (_cell.id);
	}

}
