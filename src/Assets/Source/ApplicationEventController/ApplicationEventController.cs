/*
 * Counts sessions and relays application lifecycle events. Init creates the config wrapper, treats
 * launch as the last turn-off and starts a session. ApplicationPaused, driven by the engine,
 * records when the app goes to the background. On resume, it starts a new session if the time away
 * exceeds the configured minutes. The session number is saved and rises by one per session.
 */
using System;
using Assets.Source.SaveController;
using strange.extensions.mediation.impl;
using UnityEngine;
using Assets.Source.ScriptableObjectWrapper;

namespace Assets.Source.ApplicationEventController
{
    public class ApplicationEventController : IApplicationEventCommand, IApplicationEventData, IApplicationEventListener
    {
        private ScriptableObjectWrapper<ApplicationEventScriptableData> scriptableData;

        /// <summary>
        /// The default of 0 means the first NewSession on a fresh install makes it 1.
        /// </summary>
        private readonly SavedValue<int> sessionNumber = new SavedValue<int>(0, "ApplicationEventController.SessionNumber");
        private DateTime dateTurnOff;

        [Inject]
        public ISaveCommand SaveCommand { get; set; }

        event Action androidEscapeButtonPressed = delegate { };
        public event Action AndroidEscapeButtonPressed
        {
            add { androidEscapeButtonPressed += value; }
            remove { androidEscapeButtonPressed -= value; }
        }

        event Action newSessionStarted = delegate { };
        public event Action NewSessionStarted
        {
            add { newSessionStarted += value; }
            remove { newSessionStarted -= value; }
        }

        event Action appWentBackground = delegate { };
        public event Action AppWentBackground
        {
            add { appWentBackground += value; }
            remove { appWentBackground -= value; }
        }

        event Action appWentForeground = delegate { };
        public event Action AppWentForeground
        {
            add { appWentForeground += value; }
            remove { appWentForeground -= value; }
        }

        public int SessionNumber
        {
            get{ return sessionNumber.Value; }
        }

        [PostConstruct]
        public void Init()
        {
            scriptableData = new ScriptableObjectWrapper<ApplicationEventScriptableData>();
            // The launch counts as the last time the app went on, so a resume that the engine
            // sends at the start, with no pause before it, starts no second session.
            dateTurnOff = DateTime.UtcNow;
            NewSession();
        }

        public void HandleUpdate()
        {
            // Only Android checks the escape key; on other platforms the update does nothing.
            if (Application.platform == RuntimePlatform.Android)
            {
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    androidEscapeButtonPressed();
                }
            }
        }

        public void ApplicationPaused(bool paused)
        {
            if (paused)
            {
                dateTurnOff = DateTime.UtcNow;
                appWentBackground();
            }
            else
            {
                // Foreground listeners run before the session check, so they still see the old
                // session number. Example: with 30 configured minutes, 45 minutes in the
                // background starts a new session, while 20 minutes does not.
                appWentForeground();
                if ((DateTime.UtcNow - dateTurnOff).TotalMinutes > scriptableData.Data.NewSessionAfterMinutesBeingInBackground)
                {
                    NewSession();
                }
            }
        }

        private void NewSession()
        {
            sessionNumber.Value += 1;
            newSessionStarted();
        }
    }
}
