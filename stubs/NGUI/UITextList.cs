// Stand-in for NGUI 3.0's UITextList: keeps the last maxEntries lines added and shows them in its label.
using System.Collections.Generic;
using UnityEngine;

public class UITextList : MonoBehaviour
{
    public UILabel textLabel;
    public int maxEntries = 50;

    List<string> mLines = new List<string>();

    public void Add(string text)
    {
        mLines.Add(text);
        while (maxEntries > 0 && mLines.Count > maxEntries) mLines.RemoveAt(0);
        if (textLabel == null) textLabel = GetComponentInChildren<UILabel>();
        if (textLabel != null) textLabel.text = string.Join("\n", mLines);
    }
}
