/*
 * A Unity view that forwards the engine's pause callback and each frame's update to the injected
 * IApplicationEventCommand.
 */
using strange.extensions.mediation.impl;

namespace Assets.Source.ApplicationEventController
{
    public class ApplicationEventManager : View
    {
        [Inject]
        public IApplicationEventCommand ApplicationEventCommand { get; set; }

        void OnApplicationPause(bool paused)
        {
            ApplicationEventCommand.ApplicationPaused(paused);
        }

        void Update()
        {
            ApplicationEventCommand.HandleUpdate();
        }
    }
}
