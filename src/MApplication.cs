/// <summary>
/// Holds the current level number in one shared instance, starting at 1.
/// </summary>
public class MApplication {
	public static MApplication instance = new MApplication();
	public int currentLevel = 1;
}
