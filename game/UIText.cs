/*
 * Keeps a main Text and an optional shadow Text showing the same string. Setting Text updates both
 * only when the value changes, and Awake pushes the serialized value once.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIText : MonoBehaviour
{
    [SerializeField]
    private string text = string.Empty;
    public Text Normal;
    public Text Shadow;

    public string Text
    {
        get
        {
            return text;
        }
        set
        {
            if (text == value)
            {
                return;
            }

            text = value;
            UpdateGraphics();
        }
    }

    private void UpdateGraphics()
    {
        Normal.text = text;
        if (Shadow != null)
        {
            Shadow.text = text;
        }
    }

    private void Awake()
    {
        UpdateGraphics();
    }
}
