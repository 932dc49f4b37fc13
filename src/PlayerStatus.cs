/// <summary>
/// The state that the scenes share.
/// </summary>
public static class PlayerStatus
{
	public static bool GameOverFlg;
	public static bool PauseFlg;
	public static bool HelpFlg;

	// 0 Normal, 1 Extra.
	public static int level;
	public static int PlayerNum;
	public static int score;
	public static int bonus;
	public static int ScoreTotal;
	public static int TrofiNumber;

	// The points that one bonus adds to the total.
	public static int BonusLate = 50;
	// The best total of each level.
	public static int[] bestScore = new int[2];
}
