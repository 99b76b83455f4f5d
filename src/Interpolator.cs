/*
 * Context-menu tool that logs, for each level from min to max, a value eased along the curve from
 * 'from' to 'to' and floored.
 */
using UnityEngine;

public class Interpolator : MonoBehaviour
{
    public int from;
    public int to;
    public int min;
    public int max;

    public AnimationCurve function;

    [ContextMenu("INTERPOLATE")]
    public void Interpolate()
    {
        int length = max - min;

        for (int i = 0; i <= length; i++)
        {
            // Example: min 1 and max 3 give steps 0, 0.5 and 1.
            float step = (float)i / (float)length;
            float lerp = function.Evaluate(step);

            float value = Mathf.Lerp(from, to, lerp);

            int level = min + i;
            int coins = Mathf.FloorToInt(value);

            Debug.Log(level + " : " + coins);
        }
    }
}
