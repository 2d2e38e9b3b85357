/*
 * One message entry: sender, icon, text, and a type number.
 */
using Prime31;

public class FriendMessageData : DTOBase {
	public int id;
	public int friendID;
	public string name;
	public string icon;
	public string message;
	public int type;//0: server message.
}
