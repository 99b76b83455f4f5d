/*
 * Plays queued effects. A coroutine started after injection polls WowData every frame, and while
 * actions are queued it spawns each action's effect view under the container, 0.6 seconds apart.
 */
using UnityEngine;
using System.Collections;
using strange.extensions.mediation.impl;

public class WowView : View
{
    [SerializeField]
    private Transform wowContainer;

    [Inject]
    public IWowData WowData { get; set; }

    [PostConstruct]
    public void PostConstruct()
    {
        Load();
    }

    private void Load()
    {
        var routine = ActionRoutine();
        StartCoroutine(routine);
    }

    private IEnumerator ActionRoutine()
    {
        while (true)
        {
            var hasAction = WowData.HasAction();

            // Drains the queue with a wait after each action, so three queued actions spawn at
            // about 0, 0.6 and 1.2 seconds.
            while (hasAction)
            {
                WowAction wowAction = WowData.GetAction();

                ExecuteAction(wowAction);

                hasAction = WowData.HasAction();

                yield return new WaitForSeconds(0.6f);
            }

            // With nothing queued, it yields one frame before polling again, so the loop never
            // blocks a frame.
            yield return null;
        }
    }

    private void ExecuteAction(WowAction wowAction)
    {
        var effectID = wowAction.EffectID;

        var effect = WowData.GetEffectView(effectID);

        // Each action creates a new effect under the container; this class never destroys them.
        var view = Instantiate(effect) as EffectView;
        view.transform.SetParent(wowContainer, false);
    }
}
