/*
 * Shows one task as an icon and a progress/target label, and plays its Complete animation once
 * when the progress reaches a positive target.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Animation))]
public class TaskView : MonoBehaviour
{
    [SerializeField]
    private Image icon;

    [SerializeField]
    private Text label;

    private int progress;
    private int target;
    private bool complete;

    private Animation animation;

    public void SetProgress(int progress)
    {
        this.progress = progress;

        label.text = string.Format("{0}/{1}",progress, target);

        // Both values must be positive: 3/3 and 4/3 complete, while 0/0 and 4/0 do not.
        if (progress > 0 && target > 0 && progress >= target)
        {
            Complete();
        }
    }

    public void SetTarget(int target)
    {
        this.target = target;

        // Only the label changes here; completion is checked only when SetProgress is called.
        label.text = string.Format("{0}/{1}", progress, target);
    }

    public void SetIcon(Sprite icon)
    {
        this.icon.sprite = icon;
    }

    void Awake()
    {
        // RequireComponent ensures an Animation exists on the object, so the lookup has something
        // to find.
        animation = GetComponent<Animation>();
    }

    private void Complete()
    {
        // The flag never resets, so the animation plays at most once per view.
        if (!complete)
        {
            complete = true;
            animation.Play("Complete");
        }
    }
}
