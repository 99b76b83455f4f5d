/// <summary>
/// Events raised when a tutorial begins and when it completes.
/// </summary>
public interface ITutorialListener
{
	event GameDelegate onBegin;
	event GameDelegate onComplete;
}
