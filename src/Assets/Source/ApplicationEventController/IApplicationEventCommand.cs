/*
 * Commands for forwarding per-frame updates and pause or resume changes.
 */
namespace Assets.Source.ApplicationEventController
{
    public interface IApplicationEventCommand
    {
        void HandleUpdate();
        void ApplicationPaused(bool paused);
    }
}
