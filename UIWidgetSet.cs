/*
 * Gathers every UIWidget under this object once at wake, inactive ones included, and sets a single
 * alpha on all of them; widgets added later are not included.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIWidgetSet : MonoBehaviour {

    public UIWidgetSet()
    { 
    }

    List<UIWidget> mWidgets = new List<UIWidget>();

    void Awake()
    {
        mWidgets.Clear();
        UIWidget[] widgets = this.GetComponentsInChildren<UIWidget>(true);
        foreach (UIWidget w in widgets)
        {
            mWidgets.Add(w);
        }
    }

    public void SetAlpha(float alpha)
    {
        foreach (UIWidget w in mWidgets)
        {
            w.alpha = alpha;
        }
    }
}
