/*
 * Keeps the shared friend data in FriendModel in step with the game server and the friend UI. Some
 * player actions change the model lists directly and send a request whose reply is not handled.
 * Others send a request whose reply goes to OnRequestSuccess. parseFriendData applies server JSON
 * and replaces only the sections that are present in the reply. OnRequestSuccess then finds open
 * panels by name and tells them to redraw through SendMessage. Instance must be read before any
 * other method runs, because that read is what fills the static friendModel reference.
 */
using System.Collections.Generic;
using UnityEngine;
using Prime31;

public class FriendModelEvent {
	/// <summary>
	/// Set once, by the first read of Instance; every instance method reads the model through it.
	/// </summary>
	private static FriendModel friendModel;
	protected static FriendModelEvent instance;

	/// <summary>
	/// Lazy singleton with no locking: the first read creates the object and captures
	/// FriendModel.Instance.
	/// </summary>
	public static FriendModelEvent Instance {
		get {
			if (instance == null) {
				Debug.Log ("FriendModel instance initialization!");
				instance = new FriendModelEvent ();
				friendModel = FriendModel.Instance;
			}
			return instance;
		}
	}

	/// <summary>
	/// Removes only the first friend with this id, drops every message from that friend, then asks
	/// the server to delete the friend. The local lists change before the request is sent and no
	/// callback is passed, so the UI does not wait for the server's answer or learn of it.
	/// </summary>
	public void removeFriend(int friendID){
		for (int i = 0; i < friendModel.friendsList.Count; ++i) {
			if(friendModel.friendsList[i].id == friendID){
				friendModel.friendsList.RemoveAt(i);
				break;
			}
		}

		RemoveFriendMessageByFriendID (friendID);

		Dictionary<string, object> requestParams = new Dictionary<string, object>();
		requestParams["cmd"] = "deleteFriend";
		requestParams["friendID"] = friendID.ToString();
		
		HttpRequestService.sendRequest(requestParams, null, null, "data");
	}

	/// <summary>
	/// Copies the kept messages into a new List instead of removing them in place, so the loop
	/// index never shifts; afterwards the model holds a different list object.
	/// </summary>
	private void RemoveFriendMessageByFriendID(int friendID){
		List<FriendMessageData> _tmpMsgList = new List<FriendMessageData>();

		for (int i = 0; i < friendModel.friendMessageList.Count; ++i) {
			FriendMessageData _msg = friendModel.friendMessageList[i];

			if(_msg.friendID != friendID){
				_tmpMsgList.Add(_msg);
			}

		}

		friendModel.friendMessageList = _tmpMsgList;
	}

	/// <summary>
	/// Clears the gift flag on every friend, locally only; no request is sent here.
	/// </summary>
	public void sendGifts(){
		for (int i = 0; i < friendModel.friendsList.Count; ++i) {
			friendModel.friendsList[i].canSendGift = 0;
		}
	}

	/// <summary>
	/// Clears the gift flag of the first friend with this id; an unknown id changes nothing.
	/// </summary>
	public void sendGift(int friendID){
		for (int i = 0; i < friendModel.friendsList.Count; ++i) {
			if(friendModel.friendsList[i].id == friendID){
				friendModel.friendsList[i].canSendGift = 0;
				break;
			}
		}
	}

	/// <summary>
	/// Drops the invited player from the pushed list; breaking right after Remove keeps the loop
	/// from running on a list that has just shrunk.
	/// </summary>
	public void inviteFriend(int friendID){
		for (int i = 0; i < friendModel.pushedFriendsList.Count; ++i) {
			if(friendModel.pushedFriendsList[i].id == friendID){
				GameFriendData _friendData = friendModel.pushedFriendsList[i];
				friendModel.pushedFriendsList.Remove(_friendData);
				break;
			}
		}

		Dictionary<string, object> requestParams = new Dictionary<string, object>();
		requestParams["cmd"] = "inviteFriend";
		requestParams["friendID"] = friendID.ToString();
		
		HttpRequestService.sendRequest(requestParams, null, null, "data");
	}

	/// <summary>
	/// True when at least one friend has canSendGift equal to 1; false for an empty list.
	/// </summary>
	public bool canSendGift(){

		for (int i = 0; i < friendModel.friendsList.Count; ++i) {
			if(friendModel.friendsList[i].canSendGift == 1)
				return true;
		}

		return false;

	}

	/// <summary>
	/// The reply is parsed by OnRequestSuccess, which updates the model and refreshes panels; the
	/// same holds for DeleteRequest, AccpetAllRequests and Exchange.
	/// </summary>
	public void AcceptRequest(int id){
		Dictionary<string, object> requestParams = new Dictionary<string, object>();
		requestParams["cmd"] = "acceptRequest";
		// Sent as an int, unlike the friendID strings in removeFriend and inviteFriend.
		requestParams["id"] = id;

		HttpRequestService.sendRequest(requestParams, OnRequestSuccess, null, "data");
	}

	public void DeleteRequest(int id){
		Dictionary<string, object> requestParams = new Dictionary<string, object>();
		requestParams["cmd"] = "deleteRequest";
		requestParams["id"] = id;
		
		HttpRequestService.sendRequest(requestParams, OnRequestSuccess, null, "data");
	}

	public void AccpetAllRequests(){
		Dictionary<string, object> requestParams = new Dictionary<string, object>();
		requestParams["cmd"] = "accpetAllRequests";
		
		HttpRequestService.sendRequest(requestParams, OnRequestSuccess, null, "data");
	}

	public void Exchange(int id){
		Dictionary<string, object> requestParams = new Dictionary<string, object>();
		requestParams["cmd"] = "exchange";
		requestParams["id"] = id;

		HttpRequestService.sendRequest(requestParams, OnRequestSuccess, null, "data");
	}

	/// <summary>
	/// Pushes the local name and icon to the server as name and thumbnail; the reply is ignored.
	/// </summary>
	public void SetUserInfo(){
		Dictionary<string, object> requestParams = new Dictionary<string, object>();
		requestParams["cmd"] = "setUserInfo";
		
		Dictionary<string, string> userInfo = new Dictionary<string, string>();
		userInfo["name"] = UserData.userData.name;
		userInfo["thumbnail"] = UserData.userData.icon;
		requestParams["userInfo"] = userInfo;

		HttpRequestService.sendRequest(requestParams, null, null, "data");
	}

	/// <summary>
	/// Applies a server reply to the model. Each section is replaced only when its key is in the
	/// reply. A key whose value is not a list gives an empty list, and a missing key leaves the old
	/// data. Nothing is done if the text does not parse to a dictionary.
	/// </summary>
	public void parseFriendData(string jsonData){
		
		Dictionary<string, object> dic = jsonData.dictionaryFromJson();
		
		if (dic == null) return;
		
		if (dic.ContainsKey("friends")) {
			List<object> _objectList = dic["friends"] as List<object>;
			
			if(_objectList != null){
				// Turns the parsed list back into JSON text, because DTOBase.listFromJson reads a
				// JSON string.
				string friendList = _objectList.toJson();
				friendModel.friendsList = DTOBase.listFromJson<GameFriendData>(friendList);
			}else{
				friendModel.friendsList = new List<GameFriendData>();
			}
			
		}

		if (dic.ContainsKey("pushedFriends")) {
			List<object> _objectList = dic["pushedFriends"] as List<object>;
			
			if(_objectList != null){
				string friendList = _objectList.toJson();
				friendModel.pushedFriendsList = DTOBase.listFromJson<GameFriendData>(friendList);
			}else{
				friendModel.pushedFriendsList = new List<GameFriendData>();
			}
		}

		if(dic.ContainsKey("friendMessages")){
			
			List<object> _objectList = dic["friendMessages"] as List<object>;
			
			if(_objectList != null){
				string messageData = _objectList.toJson();
				friendModel.friendMessageList = DTOBase.listFromJson<FriendMessageData>(messageData);

				//把friend的name信息，添加到平台数据对象中
				List<GameFriendData> _tmpFriendList = friendModel.friendsList;
				// Every friend id must be distinct, because Dictionary.Add throws on a duplicate
				// key. Every message's friendID must also be in friendsList, or the indexer below
				// throws KeyNotFoundException. friendsList is whatever the model holds at this
				// point, either set above from this reply or kept from an earlier one.
				Dictionary<int, GameFriendData> _tmpIdMapFriend = new Dictionary<int, GameFriendData>();

				for (int i = 0; i < _tmpFriendList.Count; ++i) {
					_tmpIdMapFriend.Add(_tmpFriendList[i].id, _tmpFriendList[i]);
				}

				for (int i = 0; i < friendModel.friendMessageList.Count; ++i) {
					FriendMessageData _tmpMsg = friendModel.friendMessageList[i];

					_tmpMsg.name = _tmpIdMapFriend[_tmpMsg.friendID].name;
					_tmpMsg.icon = _tmpIdMapFriend[_tmpMsg.friendID].thumbnail;
				}

			}else{
				friendModel.friendMessageList = new List<FriendMessageData>();
			}
		}

		if(dic.ContainsKey("friendGifts")){
			List<object> _objectList = dic["friendGifts"] as List<object>;
			
			if(_objectList != null){
				string messageData = _objectList.toJson();
				friendModel.giftsDataList = DTOBase.listFromJson<GiftsData>(messageData);
			}else{
				friendModel.giftsDataList = new List<GiftsData>();
			}
		}

		if (dic.ContainsKey ("userGiftsNum")) {
			// The cast unboxes, so the JSON parser must have stored this value as an int.
			friendModel.giftsNumber = (int)dic["userGiftsNum"];
		}

		if(dic.ContainsKey("userInfo")){
			Dictionary<string,object> userInfo = dic["userInfo"] as Dictionary<string,object>;

			if(userInfo != null){
				UserData.userData.name = (string)userInfo["name"];
				UserData.userData.icon = (string)userInfo["thumbnail"];
			}
		}

		// A single friend object is appended to the current list, built from id, name, thumbnail,
		// level and stars, with 0 as the final constructor argument.
		if (dic.ContainsKey ("friend")) {

			Dictionary<string,object> friend = dic["friend"] as Dictionary<string,object>;

			if(friend != null){
				int id = (int)friend["id"];
				string name = (string)friend["name"];
				string thumbnail = (string)friend["thumbnail"];
				
				int level = (int)friend["level"];
				int stars = (int)friend["stars"];
				
				GameFriendData _friendData = new GameFriendData(id, name, thumbnail, level, stars, 0);
				friendModel.friendsList.Add(_friendData);
			}
		}

		// The unlocked count is left untouched when no UserManagerCloud instance exists.
		if (UserManagerCloud.Instance != null)
		{
			// Counts the BaseLockedLevels entries not greater than the highest reachable level and
			// stops at the first larger one, so the array is read as ascending. Example: with
			// entries 10, 20, 30, LastFinishedLvl 14 and maxLevels at least 15, max is 15 and the
			// count is 1.
			int max = Mathf.Min(LoadLevelButton.maxLevels, UserManagerCloud.Instance.CurrentUser.LastFinishedLvl + 1);
			friendModel._unlockedLevelsNum = 0;
			for (int i = 0; i < FriendModel.BaseLockedLevels.Length; i++)
			{
				if (max < FriendModel.BaseLockedLevels[i])
					break;
				friendModel._unlockedLevelsNum++;
			}
		}
		// Set after any reply that parses, even one with none of the keys above.
		friendModel._inited = true;
	}

	/// <summary>
	/// Parses first so the model is current before any panel is told to redraw; which panels are
	/// refreshed depends only on which keys the reply carries.
	/// </summary>
	private void OnRequestSuccess(string jsonData){
		parseFriendData (jsonData);
		Dictionary<string, object> dic = jsonData.dictionaryFromJson();

		if (dic == null) return;

		if (dic.ContainsKey ("userGiftsNum")) {
			FriendsGiftsPanelChangeEvent();
		}

		if (dic.ContainsKey ("friendMessages")) {
			FriendsMessagePanelChangeEvent();
		}

		if (dic.ContainsKey ("friend")) {
			GameObject _panel = GameObject.Find("FriendsMainTable");
			
			if(_panel != null){
				// Calls updateContent(true) on the friends table, which destroys and rebuilds all
				// its cells.
				_panel.SendMessage("updateContent", true, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public void FriendsGiftsPanelChangeEvent(){
		GameObject _panel = GameObject.Find ("FriendsGiftsPanel");
		if(_panel != null){
			// With DontRequireReceiver, nothing is logged if the panel has no ResetNumber method.
			_panel.SendMessage("ResetNumber", SendMessageOptions.DontRequireReceiver);
		}
	}

	public void FriendsMessagePanelChangeEvent(){
		GameObject _panel = GameObject.Find ("FriendsMessageTable");
		if(_panel != null){
			// RequireReceiver makes Unity log an error if no component on the object has the
			// method; the call is skipped entirely when the object is not found.
			_panel.SendMessage("InitPanel", SendMessageOptions.RequireReceiver);
		}

		GameObject _panelBtn = GameObject.Find ("MFP Friends Panel");
		if(_panelBtn != null){
			_panelBtn.SendMessage("UpdateNumFlipNum", SendMessageOptions.RequireReceiver);
		}

	}

}
