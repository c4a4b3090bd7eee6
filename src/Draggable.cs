/*
 * Moves a UI object with the pointer while keeping its center inside the screen, and announces the
 * object through a static event when a drag that began on its circle collider ends. OnBeginDrag
 * decides whether the drag counts and records the offset between object and pointer. OnDrag adds
 * that offset to each new pointer position and clamps the result to margins set once in Start. The
 * event is static, so handlers added through any instance share one list, which Reset empties.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using JBApp;

using UnityEngine.EventSystems;

public class Draggable : MonoBehaviour , IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public delegate void DragObjectHandler(GameObject obj);
    public static event DragObjectHandler OnDragObjectEnd;
	float marginScreenLeft;
	float marginScreenRight;
	float marginScreenTop;
	float marginScreenBottom;
	Vector2 vectDelta;
	bool dragging = false;

	/// <summary>
	/// The margins are half the rect size in from each screen edge, so the object's center is
	/// clamped and the whole rect stays visible; they are computed only here.
	/// </summary>
	void Start()
	{
		Rect rect = this.gameObject.GetComponent<RectTransform>().rect;
		marginScreenLeft = rect.width / 2;
		marginScreenBottom = rect.height / 2;
		marginScreenRight = Screen.width - rect.width / 2;
		marginScreenTop = Screen.height - rect.height / 2;
	}

	public void OnDrag(PointerEventData evData)
	{
		if (dragging)
		{
			Vector2 mousePos = Input.mousePosition;
			Vector2 newPos = mousePos + vectDelta;

			// Check out of screen
			if (newPos.x < marginScreenLeft) { newPos.x = marginScreenLeft; }
			if (newPos.x > marginScreenRight) { newPos.x = marginScreenRight; }
			if (newPos.y < marginScreenBottom) { newPos.y = marginScreenBottom; }
			if (newPos.y > marginScreenTop) { newPos.y = marginScreenTop; }

			this.transform.position = newPos;
		}
	}

	public void OnBeginDrag(PointerEventData evData)
	{
		CircleCollider2D cc = this.gameObject.GetComponent<CircleCollider2D>();
		Vector2 mousePos = Input.mousePosition;
		// A drag that starts outside the collider leaves dragging false, so OnDrag and OnEndDrag
		// then do nothing.
		dragging = cc.OverlapPoint(mousePos);
		// The offset keeps the grab point under the pointer: object at (100,100) and pointer at
		// (110,90) give (-10,10), so moving the pointer to (210,90) places the object at
		// (200,100).
		vectDelta = (Vector2)this.transform.position - mousePos;
	}

	public void OnEndDrag(PointerEventData evData)
	{
		if (OnDragObjectEnd != null && dragging)
		{
			OnDragObjectEnd (this.gameObject);
		}
	}

    public static void Reset()
    {
        if (OnDragObjectEnd != null)
        {
            // Each handler in the invocation list is removed, so the event is null afterwards.
            foreach (DragObjectHandler d in OnDragObjectEnd.GetInvocationList())
            {
                OnDragObjectEnd -= d;
            }
        }
    }

	public static IEnumerable<DragObjectHandler> GetMyEventHandlers()
	{
		return OnDragObjectEnd.GetInvocationList().Select( d => (DragObjectHandler)d);
	}
}
