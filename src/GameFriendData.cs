/*
 * One friend's record. canSendGift is an int flag, and FriendCell sends a gift only when it equals
 * 1.
 */
using Prime31;

public class GameFriendData : DTOBase {
	public int id;
	public string name;
	public string thumbnail;
	public int level;
	public int stars;
	public int canSendGift;

	public GameFriendData (int id, string name, string thumbnail, int level, int stars, int canSendGift) {
		this.id = id;
		this.name = name;
		this.thumbnail = thumbnail;
		this.level = level;
		this.stars = stars;
		this.canSendGift = canSendGift;
	}
}
