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
    /// Finds the Text component first when Awake has not run yet, such as on an inactive object.
    /// </summary>
    private string ReadText()
    {
        if (text == null)
            FindText();
        return text.text;
    }

    private void WriteText(string text)
    {
        if (this.text == null)
            FindText();
        // A null value is ignored; this checks the argument, not the cached component.
        if (text != null)
            this.text.text = text;
    }
}
