namespace GooglePlayGames.BasicApi
{
	/// <summary>
	/// Values start at 1, so the default value 0 names no start position.
	/// </summary>
	public enum LeaderboardStart
	{
		/// <summary>
		/// Retrieve results starting from the top of the leaderboard.
		/// </summary>
		TopScores = 1,

		/// <summary>
		/// Retrieve results starting from the player's score.
		/// </summary>
		PlayerCentered = 2
	};

	/// <summary>
	/// Values start at 1, so the default value 0 is none of Daily, Weekly or AllTime.
	/// </summary>
	public enum LeaderboardTimeSpan
	{
		Daily = 1,
		Weekly = 2,
		AllTime = 3
	};

	/// <summary>
	/// Values start at 1, so the default value 0 is neither Public nor Social.
	/// </summary>
	public enum LeaderboardCollection
	{
		/// <summary>
		/// Retrieve scores from the public leaderboard
		/// </summary>
		Public = 1,

		/// <summary>
		/// Retrieve scores from the social leaderboard
		/// </summary>
		Social = 2
	}
}
