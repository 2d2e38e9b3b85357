/// <summary>
/// One shared current user holding only the last finished level.
/// </summary>
public class UserManagerCloud {
	public static UserManagerCloud Instance = new UserManagerCloud ();
	public User CurrentUser = new User ();

	public class User {
		public int LastFinishedLvl;
	}
}
