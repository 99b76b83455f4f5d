/*
 * Read-only access to the current session number, as an integer.
 */
namespace Assets.Source.ApplicationEventController
{
    public interface IApplicationEventData
    {
        int SessionNumber { get; }
    }
}
