// The start: does the host's part, as Unity would. It loads the scene, then delivers typed commands.
// dotnet run --project example -- SERVER_URL PLAYER_ID NAME ICON LAST_FINISHED_LEVEL
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the Friends panel without Unity. It builds the objects, loads data from the server
/// synchronously, then drives the scene through commands typed on standard input, running one stub
/// frame after each.
/// </summary>
public static class FriendsExample {
	public static void Main (string[] args) {
		Load (args);
		string line;
		// Reads until end of input, one command per line. A failing command is printed rather than
		// thrown, so the loop goes on.
		while ((line = Console.ReadLine ()) != null) {
			try {
				Run (line);
			} catch (Exception e) {
				// GetBaseException reaches the innermost exception, so an error raised inside a
				// method reached by reflection (call) shows its own message rather than the
				// invocation wrapper's.
				Console.WriteLine ("error: " + e.GetBaseException ().Message);
			}
			// A frame runs after every line, failed or not. Objects a command activated get Awake
			// and Start, and queued Destroys take effect, before the next command.
			Host.RunFrame ();
		}
	}

	/// <summary>The settings, the scene, the player's info and friend data, then one frame.</summary>
	public static void Load (string[] args) {
		// Needs five arguments in the order of the usage line. Fewer throw
		// IndexOutOfRangeException, and a non-integer level makes int.Parse throw, both before any
		// scene exists.
		HttpRequestService.serverUrl = args[0];
		HttpRequestService.userID = args[1];
		UserData.userData.name = args[2];
		UserData.userData.icon = args[3];
		UserManagerCloud.Instance.CurrentUser.LastFinishedLvl = int.Parse (args[4]);

		// The scene exists before the request below, with no Awake or Start run yet, when the data
		// arrives.
		BuildScene ();
		FriendModelEvent.Instance.SetUserInfo ();
		Dictionary<string, object> requestParams = new Dictionary<string, object> ();
		requestParams["cmd"] = "getFriendData";
		// sendRequest blocks until the reply is in, so parseFriendData has filled FriendModel
		// before the frame below. A failure is only printed.
		HttpRequestService.sendRequest (requestParams, FriendModelEvent.Instance.parseFriendData, Console.WriteLine, "data");
		// This first frame wakes and starts the active components, so a Start such as
		// FriendsFlipNum's reads the data just parsed. Objects under Prefabs, MessagesPanel and
		// GiftsPanel are inactive and wait.
		Host.RunFrame ();
	}

	private static void Run (string line) {
		// Splitting on single spaces breaks paths that contain spaces, such as the root MFP
		// Friends Panel; click and type use rest instead, and send rejoins the words.
		string[] words = line.Split (' ');
		string rest = line.Substring (words[0].Length).TrimStart ();
		int value;
		// The last word, if it is an integer, is the optional INT of send and call.
		bool hasValue = int.TryParse (words[words.Length - 1], out value);
		switch (words[0]) {
		case "show":
			foreach (Transform root in Host.roots)
				Show (root, 0);
			break;
		case "click":
			Find (rest.Trim ()).SendMessage ("OnClick", SendMessageOptions.RequireReceiver);
			break;
		case "send":
			// The method is the last word, or the one before an integer. In send MFP Friends
			// Panel/FriendsTab OnClick (5 words) methodAt is 4 and words 1 to 3 form the path;
			// with a trailing 3 (6 words) methodAt is still 4.
			int methodAt = words.Length - (hasValue ? 2 : 1);
			string path = string.Join (" ", words, 1, methodAt - 1);
			// With no receiver, RequireReceiver only logs to standard error. With no integer, the
			// value passed is null.
			Find (path).SendMessage (words[methodAt], hasValue ? (object)value : null, SendMessageOptions.RequireReceiver);
			break;
		case "type":
			// The text is the last word only, and the path is everything before its space. With no
			// space, textAt is -1, the path is empty, and Find throws.
			int textAt = rest.LastIndexOf (' ');
			Find (rest.Substring (0, Math.Max (textAt, 0))).GetComponent<UILabel> ().text = rest.Substring (textAt + 1);
			break;
		case "call":
			// Finds a public method of FriendModelEvent by name and invokes it on Instance, with
			// no arguments or with the trailing integer. An unknown name gives a null MethodInfo,
			// so the call throws and Main prints the error.
			typeof (FriendModelEvent).GetMethod (words[1]).Invoke (FriendModelEvent.Instance, hasValue ? new object[] { value } : null);
			break;
		default:
			Console.WriteLine ("commands: show, click PATH, send PATH METHOD [INT], type PATH TEXT, call METHOD [INT]");
			break;
		}
	}

	/// <summary>A path starts at a root, by name; a part #N is the N-th child.</summary>
	public static GameObject Find (string path) {
		// The first part must equal a root's name exactly. If several roots share it, the first in
		// Host.roots wins.
		string[] parts = path.Split ('/');
		Transform current = Host.roots.Find (root => root.gameObject.name == parts[0]);
		for (int i = 1; i < parts.Length && current != null; ++i)
			current = parts[i].StartsWith ("#") ? current.GetChild (int.Parse (parts[i].Substring (1))) : current.Find (parts[i]);
		if (current == null)
			throw new ArgumentException ("no object at " + path);
		return current.gameObject;
	}

	private static void Show (Transform transform, int depth) {
		GameObject gameObject = transform.gameObject;
		// Inactive objects and everything under them are left out.
		if (!gameObject.activeSelf)
			return;
		UILabel label = gameObject.GetComponent<UILabel> ();
		UISprite sprite = gameObject.GetComponent<UISprite> ();
		// Indents two spaces per depth, then adds a label's text in quotes and a sprite's name in
		// brackets.
		Console.WriteLine (new string (' ', depth * 2) + gameObject.name
			+ (label != null ? " \"" + label.text + "\"" : string.Empty)
			+ (sprite != null ? " [" + sprite.spriteName + "]" : string.Empty));
		for (int i = 0; i < transform.childCount; ++i)
			Show (transform.GetChild (i), depth + 1);
	}

	/// <summary>
	/// The panels, as the scene holds them: only the objects and children that the code finds or
	/// that its fields need, and the cell prefabs under an inactive root.
	/// </summary>
	public static GameObject BuildScene () {
		// Dropping all roots first makes a second build replace the scene instead of adding a copy
		// beside it.
		Host.Clear ();
		GameObject prefabs = new GameObject ("Prefabs");
		// The inactive root keeps the prefabs' components from getting Awake or Start. Only
		// Prefabs itself is inactive, so cells cloned from it are active.
		prefabs.SetActive (false);
		// Icon and Label are the child names FriendCell.init looks up. A cell missing either makes
		// init throw.
		Transform friendCell = Add<FriendCell> (prefabs, "FriendCell").transform;
		Add<UISprite> (friendCell.gameObject, "Icon");
		Add<UILabel> (friendCell.gameObject, "Label");
		Transform messageCell = Add<FriendsMessageCell> (prefabs, "MessageCell").transform;
		Add<UISprite> (messageCell.gameObject, "TitleIcon");
		Add<UILabel> (messageCell.gameObject, "MessageLabel");
		Add<UILabel> (Add<FriendsMessageButton> (messageCell.gameObject, "MessageButton").gameObject, "Label");
		Add<FriendsMessageRemove> (messageCell.gameObject, "RemoveButton");
		Transform giftCell = Add<GiftsCell> (prefabs, "GiftCell").transform;
		Add<UISprite> (giftCell.gameObject, "Icon");
		Add<UILabel> (giftCell.gameObject, "Label");
		Add<GiftsButton> (giftCell.gameObject, "Button");

		GameObject panel = new GameObject ("MFP Friends Panel");
		UILabel title = Add<UILabel> (panel, "Title Label");
		Add<UISprite> (panel, "TabSprite");

		FriendsContainer container = Add<FriendsContainer> (panel, "FriendsContainer");
		container.titleLabel = title;
		container.backButton = Add<FriendsBackButton> (container.gameObject, "BackButton").transform;
		FriendsInvitePanel invitePanel = Add<FriendsInvitePanel> (container.gameObject, "IDInputPanel");
		container.idInputPanel = invitePanel.transform;
		Add<UILabel> (invitePanel.gameObject, "UserInfoLabel");
		invitePanel.inputIDLabel = Add<UILabel> (invitePanel.gameObject, "IDInput");
		invitePanel.tipLabel = Add<UILabel> (invitePanel.gameObject, "TipLabel");
		Add<FriendsInviteButton> (invitePanel.gameObject, "InviteButton");
		// Each table sits under ScrollPanel, under FriendsContainer, so FriendCell's three parent
		// steps from a cell placed directly in a table land on the container.
		GameObject scroll = Add<UIPanel> (container.gameObject, "ScrollPanel").gameObject;
		FriendsMainTable mainTable = Add<FriendsMainTable> (scroll, "FriendsMainTable");
		mainTable.gameObject.AddComponent<UIGrid> ();
		mainTable.itemPrefabs = friendCell;
		container.friendsTable = mainTable.transform;
		container.inviteTable = Child (scroll, "InviteTable").transform;
		foreach (string cell in new[] { "PushedCell", "IDInputCell", "ShareCell" })
			Add<FriendsInviteCellButton> (Child (container.inviteTable.gameObject, cell), "Button");
		FriendsPushedTable pushedTable = Add<FriendsPushedTable> (scroll, "PushedTable");
		pushedTable.gameObject.AddComponent<UIGrid> ();
		pushedTable.itemPrefabs = friendCell;
		container.pushedTable = pushedTable.transform;

		GameObject messagesPanel = Child (panel, "MessagesPanel");
		// Deactivated after parenting. Its components wait for SetActive(true), which wakes them,
		// and the following frame starts them.
		messagesPanel.SetActive (false);
		FriendsMessageTable messageTable = Add<FriendsMessageTable> (messagesPanel, "FriendsMessageTable");
		messageTable.gameObject.AddComponent<UIGrid> ();
		messageTable.itemPrefabs = messageCell;

		GameObject giftsPanel = Child (panel, "GiftsPanel");
		giftsPanel.SetActive (false);
		Add<GriftsDragPanel> (giftsPanel, "FriendsGiftsPanel").itemPrefabs = giftCell;
		Add<UILabel> (giftsPanel, "NumberLabel").gameObject.AddComponent<GiftsNumberLabel> ();

		// Three parallel arrays with one entry per tab in the same order. tabIndex is the
		// position, and 0 is the friends container.
		string[] tabs = { "FriendsTab", "MessagesTab", "GiftsTab" };
		Transform[] tabPanels = { container.transform, messagesPanel.transform, giftsPanel.transform };
		string[] titles = { "MFP_FRIENDS_TITLE_FRIENDS", "MFP_FRIENDS_TITLE_MESSAGES", "MFP_FRIENDS_TITLE_GIFTS" };
		for (int i = 0; i < tabs.Length; ++i) {
			FriendsTab tab = Add<FriendsTab> (panel, tabs[i]);
			tab.tabIndex = i;
			tab.relatedPanel = tabPanels[i];
			tab.titleName = titles[i];
		}
		// Must follow the loop that creates MessagesTab; before it, Find gives null and this line
		// throws.
		panel.AddComponent<FriendsFlipNum> ().numLabel = Add<UILabel> (panel.transform.Find ("MessagesTab").gameObject, "NumLabel");
		return panel;
	}

	private static T Add<T> (GameObject parent, string name) where T : Component, new() {
		return Child (parent, name).AddComponent<T> ();
	}

	private static GameObject Child (GameObject parent, string name) {
		// The constructor registers the object as a root. Setting parent moves it from Host.roots
		// to the end of parent's children, so children keep creation order.
		GameObject child = new GameObject (name);
		child.transform.parent = parent.transform;
		return child;
	}
}
