/*
 * Quest milestone states numbered from 1, and quest accept results in which 0 means success.
 */
namespace GooglePlayGames.BasicApi.Quests
{
	public enum MilestoneState
	{
		NotStarted = 1,
		NotCompleted = 2,
		CompletedNotClaimed = 3,
		Claimed = 4,
	}

	public enum QuestAcceptStatus
	{
		Success = 0,
		BadInput = 1,
		InternalError = 2,
		NotAuthorized = 3,
		Timeout = 4,
		QuestNoLongerAvailable = 5,
		QuestNotStarted = 6
	}

}
