/*
 * Lets a UI item be dragged. OnBeginDrag records its position and parent and stops it blocking
 * raycasts so drop targets beneath still get the pointer. OnDrag follows the mouse, and OnEndDrag
 * snaps the item back unless a drop reparented it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DragHandler : MonoBehaviour, IBeginDragHandler,IDragHandler,IEndDragHandler
{
    /// <summary>
    /// Readable by other classes while a drag is in progress; it is null at other times.
    /// </summary>
    public static GameObject itemBeingDragged;
    Vector3 startPosition;
    Transform startParent;
    public void OnBeginDrag(PointerEventData eventData)
    {
        itemBeingDragged = gameObject;
        startPosition = transform.position;
        startParent = transform.parent;
        GetComponent<CanvasGroup>().blocksRaycasts = false;
    }

    public void OnDrag(PointerEventData eventData)
    {
        transform.position = Input.mousePosition;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        itemBeingDragged = null;
        GetComponent<CanvasGroup>().blocksRaycasts = true;

        if (transform.parent == startParent)
        {
            transform.position = startPosition;
        }
    }
}
