/*
 * Checks FriendModelEvent and HttpRequestService against data already in place when each test
 * starts: Alice, Bob and Carol as friends, level 11, and a player named Me on a running server.
 * The tests cover the parsed sections of FriendModel, friend slots that follow the level, user
 * info in both directions, and the failure path of requests.
 */
using System.Collections.Generic;
using Xunit;

public class FriendModelEventTests : SceneTest {
	private static FriendModel Model { get { return FriendModel.Instance; } }

	[Fact]
	public void ParseFriendDataFillsEachSection () {
		Assert.Equal (new[] { "Alice", "Bob", "Carol" }, Model.friendsList.ConvertAll (f => f.name));
		Assert.Equal ("Dave", Model.pushedFriendsList[0].name);
		FriendMessageData bobsGift = Model.friendMessageList[1];
		Assert.Equal (new[] { "Bob", "face_bob", "Bob sent you a gift." }, new[] { bobsGift.name, bobsGift.icon, bobsGift.message });
		Assert.Equal (new[] { 2, 5 }, Model.giftsDataList.ConvertAll (g => g.number));
		Assert.Equal (3, Model.giftsNumber);
		Assert.True (Model.Inited);
	}

	[Fact]
	public void UnlockedSlotsFollowThePlayersLevelOnEveryParse () {
		// Level 11 unlocks the slots of levels 5 and 10.
		Assert.Equal (new[] { 6, 3 }, new[] { Model.FriendsNum, Model.LockedFrinedsNum });
		// An empty reply still recomputes the slots from the level, so the counts stay 6 and 3
		// (4+2 and 5−2).
		FriendModelEvent.Instance.parseFriendData ("{}");
		Assert.Equal (new[] { 6, 3 }, new[] { Model.FriendsNum, Model.LockedFrinedsNum });
		UserManagerCloud.Instance.CurrentUser.LastFinishedLvl = 30;
		// Level 30 passes all five BaseLockedLevels, giving FriendsNum 4+5 = 9 and none locked.
		FriendModelEvent.Instance.parseFriendData ("{}");
		Assert.Equal (new[] { 9, 0 }, new[] { Model.FriendsNum, Model.LockedFrinedsNum });
	}

	[Fact]
	public void ReplyWithUserInfoChangesUserData () {
		FriendModelEvent.Instance.parseFriendData ("{\"userInfo\": {\"name\": \"Zoe\", \"thumbnail\": \"face_zoe\"}}");
		Assert.Equal (new[] { "Zoe", "face_zoe" }, new[] { UserData.userData.name, UserData.userData.icon });
	}

	[Fact]
	public void SetUserInfoStoresThePlayerOnTheServer () {
		Assert.Equal ("{\"name\":\"Me\",\"thumbnail\":\"face_me\"}", ServerState ()["userInfo"].ToString (Newtonsoft.Json.Formatting.None));
	}

	[Fact]
	public void RefusedRequestsReachOnFailOnly () {
		List<string> successes = new List<string> (), failures = new List<string> ();
		Dictionary<string, object> request = new Dictionary<string, object> { ["cmd"] = "unknown" };
		// The server answers an unknown cmd with 400 and the body bad request, so the first
		// failure reads 400 bad request.
		HttpRequestService.sendRequest (request, successes.Add, failures.Add, "data");
		HttpRequestService.serverUrl = "http://127.0.0.1:1";
		// Nothing is expected to answer on port 1. The second failure is an exception's message,
		// not a status code.
		HttpRequestService.sendRequest (request, successes.Add, failures.Add, "data");
		Assert.Empty (successes);
		Assert.Equal (2, failures.Count);
		Assert.StartsWith ("400", failures[0]);
	}
}
