/*
 * Drives the friends panel scene through the messages its buttons receive and checks the labels,
 * visibility, shared FriendModel singleton and server data that result. Each test starts from the
 * base class's fresh server, loaded with friends.json, and from a fresh scene for user 42. Cells
 * reads a table's rows, ShowFriends fills the main grid, and OpenInvite goes through the invite
 * choice. Most tests must call ShowFriends or a tab before clicking rows, because the rows exist
 * only after that message and its frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PanelTests : SceneTest {
	/// <summary>
	/// Reads the Label of each child, addressed as "#0" up to childCount minus one, so rows must be
	/// named by index. An empty table gives an empty array, which the pushed-invite test relies on.
	/// </summary>
	private static string[] Cells (string table) {
		Transform transform = Find (table).transform;
		return Enumerable.Range (0, transform.childCount).Select (i => Text (table + "/#" + i + "/Label")).ToArray ();
	}

	private static void ShowFriends () {
		// Send runs a frame after the message, so the grid is built by the time this returns.
		Send (Container, "updateContent");
	}

	/// <summary>
	/// The cell is a child name under InviteTable; the tests pass "PushedCell" and "IDInputCell".
	/// </summary>
	private static void OpenInvite (string cell) {
		ShowFriends ();
		Send (MainTable + "/#0");
		Send (Container + "/ScrollPanel/InviteTable/" + cell + "/Button");
	}

	[Fact]
	public void FriendsGridShowsEveryKindOfCell () {
		ShowFriends ();
		// The expected grid is two action cells, the three friends, three cells with empty labels,
		// then three level-locked cells.
		Assert.Equal (new[] { "Add friend", "Send gifts to all", "Alice", "Bob", "Carol", "", "", "",
			"Unlocks at level 15", "Unlocks at level 20", "Unlocks at level 25" }, Cells (MainTable));
		Assert.Equal ("face_alice", Find (MainTable + "/#2/Icon").GetComponent<UISprite> ().spriteName);
	}

	[Fact]
	public void SendGiftsCellSendsToAllAndGoes () {
		ShowFriends ();
		Send (MainTable + "/#1");
		Assert.DoesNotContain (FriendModel.Instance.friendsList, f => f.canSendGift == 1);
		// Alice now at index 1 means the send-all cell has left the grid, so every row after it
		// shifts up one.
		Assert.Equal ("Alice", Cells (MainTable)[1]);
	}

	[Fact]
	public void FriendCellSendsThatFriendAGift () {
		ShowFriends ();
		Send (MainTable + "/#2");
		Assert.Equal (0, FriendModel.Instance.friendsList[0].canSendGift);
		Assert.Equal ("Alice", Cells (MainTable)[1]);
	}

	[Fact]
	public void RemoveFriendDropsTheFriendTheirMessagesAndTheCell () {
		ShowFriends ();
		// Uses the RemoveFriend message instead of OnClick. Row #2 is Alice, whose id is 101.
		Send (MainTable + "/#2", "RemoveFriend");
		Assert.Equal (new[] { "Add friend", "Send gifts to all", "Bob", "Carol" }, Cells (MainTable).Take (4));
		Assert.DoesNotContain (FriendModel.Instance.friendsList, f => f.id == 101);
		Assert.Equal (new[] { 102 }, FriendModel.Instance.friendMessageList.Select (m => m.friendID));
		// Checks the server copy as well as the model, so the removal must reach the server.
		Assert.Equal (new[] { 102, 103 }, ServerState ()["friends"].Select (f => (int)f["id"]));
		Assert.Equal (new[] { 102 }, ServerState ()["friendMessages"].Select (m => (int)m["friendID"]));
	}

	/// <summary>
	/// Each BackButton press steps out one level, from an invite sub-panel to the invite choice and
	/// then to the friends grid.
	/// </summary>
	[Fact]
	public void InviteChoiceOpensEachInvitePanelAndBackReturns () {
		ShowFriends ();
		Send (MainTable + "/#0");
		Assert.Equal ("Invite friends", Text ("Title Label"));
		Assert.True (Shown (Container + "/BackButton"));
		Send (Container + "/ScrollPanel/InviteTable/PushedCell/Button");
		Assert.Equal ("People you may know", Text ("Title Label"));
		Assert.Equal (new[] { "Dave" }, Cells (Container + "/ScrollPanel/PushedTable"));
		Send (Container + "/BackButton");
		Send (Container + "/ScrollPanel/InviteTable/IDInputCell/Button");
		Assert.Equal ("Invite by ID", Text ("Title Label"));
		Assert.True (Shown (Container + "/IDInputPanel"));
		Send (Container + "/BackButton");
		Assert.True (Shown (Container + "/ScrollPanel/InviteTable"));
		Send (Container + "/BackButton");
		Assert.Equal ("Friends", Text ("Title Label"));
		Assert.False (Shown (Container + "/BackButton"));
		Assert.True (Shown (MainTable));
	}

	[Fact]
	public void PushedFriendCellInvitesThatFriend () {
		OpenInvite ("PushedCell");
		Send (Container + "/ScrollPanel/PushedTable/#0");
		Assert.Empty (FriendModel.Instance.pushedFriendsList);
		Assert.Empty (Cells (Container + "/ScrollPanel/PushedTable"));
		Assert.Empty (ServerState ()["pushedFriends"]);
	}

	[Fact]
	public void InviteByIDShowsTheOwnIDAndTheServersAnswer () {
		const string panel = Container + "/IDInputPanel";
		OpenInvite ("IDInputCell");
		Assert.Equal ("Your ID: 42", Text (panel + "/UserInfoLabel"));
		Send (panel + "/InviteButton");
		// An empty ID leaves the tip label blank.
		Assert.Equal ("", Text (panel + "/TipLabel"));
		// Writes the typed ID straight into the input's label, the text the invite button reads.
		Find (panel + "/IDInput").GetComponent<UILabel> ().text = "201";
		Send (panel + "/InviteButton");
		Assert.Equal ("Send invitation success.", Text (panel + "/TipLabel"));
		Assert.Empty (ServerState ()["pushedFriends"]);
	}

	[Fact]
	public void TabsShowTheirPanelOnceTheDataIsIn () {
		// When _inited is false, a tab click leaves its panel hidden.
		FriendModel.Instance._inited = false;
		Send ("MessagesTab");
		Assert.False (Shown ("MessagesPanel"));
		FriendModel.Instance._inited = true;
		Send ("GiftsTab");
		Assert.True (Shown ("GiftsPanel"));
		Assert.False (Shown (Container));
		Assert.Equal ("tip_Fragment", Find ("TabSprite").GetComponent<UISprite> ().spriteName);
		Assert.Equal ("Gifts", Text ("Title Label"));
		Send ("FriendsTab");
		Assert.Equal (new[] { true, false }, new[] { Shown (MainTable), Shown ("GiftsPanel") });
		Assert.Equal ("Friends", Text ("Title Label"));
	}

	[Fact]
	public void MessagesAcceptDeleteAndAcceptAllRefreshTheList () {
		const string table = "MessagesPanel/FriendsMessageTable";
		Send ("MessagesTab");
		// Row 0 has a "Yes" button and rows 1 and 2 have "Accept" buttons. The tab badge counts
		// all three rows.
		Assert.Equal (new[] { "Yes", "Accept", "Accept" }, Enumerable.Range (0, 3).Select (i => Text (table + "/#" + i + "/MessageButton/Label")));
		Assert.Equal ("3", Text ("MessagesTab/NumLabel"));
		Send (table + "/#1/MessageButton");
		Assert.Equal (new[] { "Alice is now your friend.", "Alice sent you a gift." }, Enumerable.Range (0, 2).Select (i => Text (table + "/#" + i + "/MessageLabel")));
		Assert.Equal ("2", Text ("MessagesTab/NumLabel"));
		Assert.Equal (4, FriendModel.Instance.giftsNumber);
		// Deleting a message leaves the server gift count at 4.
		Send (table + "/#0/RemoveButton");
		Assert.Equal ("Alice sent you a gift.", Text (table + "/#0/MessageLabel"));
		Assert.Equal (4, (int)ServerState ()["userGiftsNum"]);
		FriendModelEvent.Instance.AccpetAllRequests ();
		// AccpetAllRequests is called directly, not through Send, so the frame has to be run by
		// hand.
		Host.RunFrame ();
		Assert.Equal (0, Find (table).transform.childCount);
		Assert.Equal (5, (int)ServerState ()["userGiftsNum"]);
	}

	[Fact]
	public void GiftsExchangeRefreshesTheNumberAndTheButtons () {
		const string panel = "GiftsPanel/FriendsGiftsPanel";
		Send ("GiftsTab");
		Assert.Equal ("3", Text ("GiftsPanel/NumberLabel"));
		Assert.Equal (new[] { true, false }, new[] { Shown (panel + "/#0/Button"), Shown (panel + "/#1/Button") });
		// Exchanging at row 0 takes the count from 3 to 1 and hides that row's button.
		Send (panel + "/#0/Button");
		Assert.Equal ("1", Text ("GiftsPanel/NumberLabel"));
		Assert.False (Shown (panel + "/#0/Button"));
		// Exchange is called directly with no frame before the server count is read.
		FriendModelEvent.Instance.Exchange (2);
		Assert.Equal (1, (int)ServerState ()["userGiftsNum"]);
	}
}
