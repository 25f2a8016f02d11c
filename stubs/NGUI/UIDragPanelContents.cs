// Stand-in for NGUI 3.0's UIDragPanelContents: names the draggable panel its object belongs to (the nearest one above it unless set). A tap on it stands for the drag that brings it to the centre of its panel's UICenterOnChild (the start has taps, not drags).
using UnityEngine;

public class UIDragPanelContents : MonoBehaviour
{
    public UIDraggablePanel draggablePanel;

    void Start()
    {
        for (Transform t = transform; t != null && draggablePanel == null; t = t.parent) draggablePanel = t.GetComponent<UIDraggablePanel>();
    }

    void OnClick()
    {
        UICenterOnChild center = draggablePanel != null ? draggablePanel.GetComponentInChildren<UICenterOnChild>() : null;
        Transform t = transform;
        while (center != null && t != null && t.parent != center.transform) t = t.parent;
        if (center != null && t != null) center.CenterOn(t);
    }
}
