/// <summary>
/// A public static, writable level count, initially 60.
/// </summary>
public class LoadLevelButton {
	public static int maxLevels = 60;
}
