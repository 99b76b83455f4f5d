/*
 * An asset holding the background minutes after which a resume counts as a new session.
 */
using UnityEngine;

namespace Assets.Source.ApplicationEventController
{
    [System.Serializable]
    public class ApplicationEventScriptableData : ScriptableObject
    {
        public int NewSessionAfterMinutesBeingInBackground;
    }
}
