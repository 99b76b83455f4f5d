using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class LocalizedText : MonoBehaviour
{
    private Text text;

    public string Text
    {
        get { return ReadText(); }
        set { WriteText(value); }
    }

    private void Awake()
    {
        FindText();
    }

    private void FindText()
    {
        text = GetComponent<Text>();
    }

    /// <summary>
    /// Returns an empty string when the Text component has not been found yet, such as before
    /// Awake.
    /// </summary>
    private string ReadText()
    {
        if (text != null)
            return text.text;
        return string.Empty;
    }

    private void WriteText(string text)
    {
        // A null value is ignored; this checks the argument, not the cached component.
        if (text != null)
            this.text.text = text;
    }
}
