/*
 * Shows the player's own user ID and sends an invite for whatever ID was typed into the input
 * label; a fixed tip text is shown once the server replies.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendsInvitePanel : MonoBehaviour {
	public UILabel tipLabel;
	public UILabel inputIDLabel;
	// Use this for initialization
	void Start () {
		tipLabel.text = string.Empty;

		UILabel _userLabel = transform.Find ("UserInfoLabel").GetComponent<UILabel> ();
		_userLabel.text = Language.Get("MFP_FRIENDS_INVITATION_TIP") + HttpRequestService.getUserID().ToString ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnInvite(){

		Dictionary<string, object> requestParams = new Dictionary<string, object>();
		requestParams["cmd"] = "inviteFriend";
		// The typed text goes to the server as it is, with no parsing or check.
		requestParams["friendID"] = inputIDLabel.text;
		
		HttpRequestService.sendRequest(requestParams, OnServerResponse, null, "data");
	}

	private void OnServerResponse(string jsonData){
		tipLabel.text = "Send invitation success.";
	}
}
