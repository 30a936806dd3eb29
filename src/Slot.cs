using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// An inventory slot: item is the object in it, its first child. A drop on an empty slot takes the
/// dragged item and tells the inventory above it that it has changed.
/// </summary>
public class Slot : MonoBehaviour, IDropHandler
{
    public GameObject item
    {
        get
        {
            if (transform.childCount > 0)
            {
                return transform.GetChild(0).gameObject;
            }
            return null;
        }
    }

    public void OnDrop(PointerEventData eventData)
    {
        if (!item)
        {
            DragHandler.itemBeingDragged.transform.SetParent(transform);
            ExecuteEvents.ExecuteHierarchy<IHasChanged>(gameObject, null, (x, y) => x.HasChanged());
        }
    }
}
