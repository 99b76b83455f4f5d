/// <summary>
/// Parameterless events for auth and for showing leaderboards or achievements.
/// </summary>
public interface IGameCenterListener
{
    event GameDelegate onAuth;
    event GameDelegate onShowLeaderboards;
    event GameDelegate onShowAchievements;
}
