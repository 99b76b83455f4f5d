/// <summary>
/// Seven parameterless game events: start, finish, exit, win, lose, complete and revive.
/// </summary>
public interface IGameListener
{
    event GameDelegate onStart;
    event GameDelegate onFinish;
    event GameDelegate onExit;
    event GameDelegate onWin;
    event GameDelegate onLose;
    event GameDelegate onComplete;
    event GameDelegate onRevive;
}
