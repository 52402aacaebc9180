/// <summary>
/// Values shared by the menus and the battle for the whole app session.
/// </summary>
public class Constant {
	/// <summary>
	/// 1 while the game runs, 0 while CommonMethods.pauseGame holds it.
	/// </summary>
	public static float GAME_TIMESCALE = 1f;
	/// <summary>
	/// The level being played, numbered from 1.
	/// </summary>
	public static int CURRENT_LVL = 1;

	public enum Sounds {
		COUNTER = 0,
	}
}
