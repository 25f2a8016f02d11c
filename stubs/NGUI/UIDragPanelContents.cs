// Stand-in for NGUI 3.0's UIDragPanelContents: names the draggable panel its object belongs to (the nearest one above it unless set).
using UnityEngine;

public class UIDragPanelContents : MonoBehaviour
{
    public UIDraggablePanel draggablePanel;

    void Awake()
    {
        for (Transform t = transform; t != null && draggablePanel == null; t = t.parent) draggablePanel = t.GetComponent<UIDraggablePanel>();
    }
}
