/*
 * Serves as an abstract base that wraps a GameObject supplied by subclasses. Move sets its local
 * position, Resize gives its RectTransform a square size, and PutOn parents it and then moves it.
 * The center, position and diameter properties are plain stored values that never touch the
 * object.
 */
using UnityEngine;
using JBApp;

namespace JBApp {
    public abstract class Phantom
    {
		protected GameObject gameObject;
        protected GameObject parent;

        public Vector2 center { get; set; }
        public Vector2 position
        {
            get;
            set;
        }
        public float diameter { get; set; }

        protected Phantom() { }

        public void Move(Vector2 pos)
        {
            gameObject.transform.localPosition = pos;
		}

        public void Resize(float newDiameter)
        {
            gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(newDiameter, newDiameter);
        }

        public void PutOn(GameObject parent, Vector2 pos)
        {
            // SetParent keeps local values and activates the object, so the Move that follows
            // places it relative to the new parent.
            JB.SetParent(gameObject, parent);
            Move(pos);
        }
    }
}
