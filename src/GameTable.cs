public static class GameTable
{
	// The message of each trophy, by the number that GetTrofi is given.
	public static string[] GameTrofiMessage =
	{
		"Played Normal",
		"Played Extra",
		"Read the help",
		"Used the special move",
		"Total over 5000",
		"Total over 10000",
		"Total over 15000",
		"Score of 30",
		"Score of 50",
		"Score of 70",
		"Bonus of 10",
		"Bonus of 20",
		"Bonus of 30",
		"More than 10 plays",
		"More than 30 plays",
		"More than 50 plays",
		"Total over 20000",
		"Bonus of 50",
		"Visited Games",
	};

	// The PlayerPrefs key of each level's best score.
	public static string[] GameScore = { "NormalScore", "ExtraScore" };

	// The leaderboard of each level.
	public static string[] RankingId = { "NormalRanking", "ExtraRanking" };
}
