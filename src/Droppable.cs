/*
 * Tests, for each target object, whether a dragged object was dropped on it, and re-broadcasts the
 * hit as a drop event. Each instance subscribes in Start to Draggable's drag-end event. When any
 * drag ends, every subscribed target builds a circle shape for itself and for the dragged object
 * from their CircleCollider2D radii and positions, and passes both to MilaDor.Oxy.intersect. On a
 * true result it calls every OnDropObject handler with the dragged object and then the target.
 */
using System;
using UnityEngine;
using JBApp;

public class Droppable : MonoBehaviour 
{
    public delegate void DropOnObjectHandler(GameObject drag, GameObject drop);
    public static event DropOnObjectHandler OnDropObject;

    public void Start()
    {
        Draggable.OnDragObjectEnd += CheckDragObjectEnd;
    }

	public void CheckDragObjectEnd(GameObject obj)
    {
		// These default shapes are what reach intersect when no circle-collider pair is found
		// below.
		MilaDor.Shape srcShape = new MilaDor.Shape();
		MilaDor.Shape dstShape = new MilaDor.Shape();
		Vector2 srcPos = this.gameObject.transform.position;
		Vector2 dstPos = obj.transform.position;
		Collider2D[] dstColliders = obj.GetComponents<Collider2D>();
		Collider2D[] srcColliders = this.gameObject.GetComponents<Collider2D>();

		foreach (Collider2D srcCollider in srcColliders)
		{
			foreach (Collider2D dstCollider in dstColliders) {
				// Shapes are built only when both colliders are CircleCollider2D. GetComponent
				// returns the first circle collider on each object, and a later matching pair
				// overwrites an earlier one.
				if (srcCollider.GetType () == typeof(CircleCollider2D)) {
					CircleCollider2D srcCc = srcCollider.gameObject.GetComponent<CircleCollider2D> ();
					if (dstCollider.GetType () == typeof(CircleCollider2D)) {
						CircleCollider2D dstCc = dstCollider.gameObject.GetComponent<CircleCollider2D> ();
						srcShape = new MilaDor.Shape (MilaDor.Shape.TYPE_CIRCLE, srcPos, new MilaDor.ShapeData (srcCc.radius));
						dstShape = new MilaDor.Shape (MilaDor.Shape.TYPE_CIRCLE, dstPos, new MilaDor.ShapeData (dstCc.radius));
					}
				}
			}
		}

        if (MilaDor.Oxy.intersect(srcShape, dstShape) && OnDropObject != null)
        {
            foreach (Delegate d in OnDropObject.GetInvocationList())
            {
                // Handlers receive the dragged object first and the drop target second.
                d.DynamicInvoke(new object[] { obj, this.gameObject });
            }
        }
    }

    public static void Reset()
    {
        if (OnDropObject != null)
        {
            foreach (DropOnObjectHandler d in OnDropObject.GetInvocationList())
            {
                OnDropObject -= d;
            }
        }
    }
}
