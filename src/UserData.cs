/// <summary>
/// One shared record of the player's name and icon.
/// </summary>
public class UserData {
	public static UserData userData = new UserData ();
	public string name;
	public string icon;
}
