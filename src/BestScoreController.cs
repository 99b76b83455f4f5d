/*
 * Sends the mission's total score to the game center each time the game-finish event fires. It
 * subscribes once at PostConstruct.
 */
using strange.extensions.context.api;

public class BestScoreController : IBestScoreData, IBestScoreListener, IBestScoreCommand {

    [Inject]
    public IGameListener GameListener { get; set; }

    [Inject]
    public IMissionData MissionData { get; set; }

    [Inject]
    public IGameCenterCommand GameCenterCommand { get; set; }

    [PostConstruct]
    public void Init() {
        SubscribeToEvents();
    }

    void SubscribeToEvents() {
        GameListener.onFinish += OnGameFinished;
    }

    void OnGameFinished() {
        GameCenterCommand.ReportScore(MissionData.GetTotalScore());
    }
}
