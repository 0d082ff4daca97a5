// Plain stand-in for NGUI's label widget (a renderer, not rebuilt): it keeps its text and draws
// nothing.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text;

    public void UpdateNGUIText()
    {
    }
}
