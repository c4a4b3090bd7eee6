/*
 * Static helpers that resize, compare, hit-test and place Unity GameObjects. PutOn calls
 * JB.SetParent before Move, so the local position it sets is read against whatever parent is in
 * place at that point.
 */
using UnityEngine;
using UnityEngine.UI;
using JBApp;
namespace JBUtilities
{
	public class JBUnity
	{
		public JBUnity ()
		{
		}
		public static void Resize(GameObject gameObject, float ratio){
			RectTransform rectTransform = gameObject.GetComponent<RectTransform> ();

			// Both sizeDelta axes scale by one ratio, e.g. 100x50 at ratio 0.5 becomes 50x25.
			rectTransform.sizeDelta = new Vector2 (rectTransform.sizeDelta.x * ratio, rectTransform.sizeDelta.y * ratio);
		}
		public static bool Equals(GameObject obj1, GameObject obj2){
			return obj1.GetInstanceID () == obj2.GetInstanceID ();
		}
		public static bool PointerOn(GameObject gameObject, Vector2 mousePosition){
			CircleCollider2D collider = gameObject.GetComponent<CircleCollider2D> ();
			return collider.OverlapPoint (mousePosition);
		}
		public static bool PointerOn(GameObject gameObject){
			// Input.mousePosition is in screen pixels and reaches OverlapPoint with no conversion.
			return PointerOn (gameObject, Input.mousePosition);
		}
		public static void Move(GameObject gameObject, Vector2 pos){
			gameObject.transform.localPosition = pos;
		}
		public static void PutOn(GameObject gameObject, GameObject parent, Vector2 pos){
			JB.SetParent (gameObject, parent);
			Move (gameObject, pos);
		}
	}

}
