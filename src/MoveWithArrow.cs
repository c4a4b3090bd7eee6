/*
 * Shifts the object each frame by the input axes times speed, but only while an arrow key is held.
 */
using UnityEngine;

public class MoveWithArrow : MonoBehaviour {

    public float speed = 1;

    void Update() {
        if ( Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.DownArrow)) {
            var h = Input.GetAxis("Horizontal");
            var v = Input.GetAxis("Vertical");
            var direction = new Vector3(h,v,0);
             // The step is added once per frame.
             transform.position += direction*speed;
        }
    }
}
