using System.Collections.Generic;

/// <summary>
/// The friends, messages and gifts data that FriendModelEvent keeps; one object for the program's life.
/// </summary>
public class FriendModel {
	public static readonly FriendModel Instance = new FriendModel ();

	/// <summary>
	/// Ascending; each level the player reaches unlocks one more friend slot.
	/// </summary>
	public static int[] BaseLockedLevels = {5, 10, 15, 20, 25};
	private const int BASE_FRIENDS_NUM = 4;

	public List<GameFriendData> friendsList = new List<GameFriendData> ();
	public List<GameFriendData> pushedFriendsList = new List<GameFriendData> ();
	public List<FriendMessageData> friendMessageList = new List<FriendMessageData> ();
	public List<GiftsData> giftsDataList = new List<GiftsData> ();
	public int giftsNumber;
	public int _unlockedLevelsNum;
	public bool _inited;

	public bool Inited {
		get { return _inited; }
	}

	public int FriendsNum {
		get { return BASE_FRIENDS_NUM + _unlockedLevelsNum; }
	}

	public int LockedFrinedsNum {
		get { return BaseLockedLevels.Length - _unlockedLevelsNum; }
	}
}
