using UnityEngine;

public class FriendsInviteButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// The parent must carry a FriendsInvitePanel.
	/// </summary>
	void OnClick(){
		FriendsInvitePanel _invitePanel = transform.parent.GetComponent<FriendsInvitePanel>();
		_invitePanel.OnInvite ();
	}
}
