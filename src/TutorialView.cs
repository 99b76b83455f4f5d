/*
 * A tutorial overlay. With canSkip set it blocks raycasts, and a click completes the current step
 * and starts the next through the tutorial command. With canSkip unset, clicks pass through to
 * what is underneath and do nothing here.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(CanvasGroup))]
public class TutorialView : View, IPointerClickHandler
{

    [SerializeField] private bool canSkip;

    private CanvasGroup canvasGroup;

    [Inject]
    public ITutorialCommand TutorialCommand { get; set; }

    private void Awake()
    {
        canvasGroup = GetComponent<CanvasGroup>();
        canvasGroup.blocksRaycasts = canSkip;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (canSkip)
        {
            TutorialCommand.Complete();
            TutorialCommand.Tutorial();
        }
    }

}
