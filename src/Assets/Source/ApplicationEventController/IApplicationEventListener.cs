/*
 * Events for the Android escape button, new sessions, and moves between background and foreground.
 */
using System;

namespace Assets.Source.ApplicationEventController
{
    public interface IApplicationEventListener
    {
        event Action AndroidEscapeButtonPressed;
        event Action NewSessionStarted;
        event Action AppWentBackground;
        event Action AppWentForeground;
    }
}
