/*
 * While the left mouse button is held, the object heads each frame toward the mouse's screen-space
 * position through MilaDor.Oxy.move; with moveToDes set, it keeps moving after release.
 */
using UnityEngine;

public class MoveToMouse : MonoBehaviour {

	public bool moveToDes;
	bool statusMoving;

	bool mouseDown;
	Vector2 destination;

	public float speed = 1;
	
	void Update () {
		bool inputUp = false;
		Vector2 positionNow = gameObject.transform.position;

		if (Input.GetMouseButtonUp(0)) {
			inputUp = true;
			mouseDown = false;
		}
 
		if (Input.GetMouseButtonDown(0)) {
			mouseDown = true;
		}
 		
		// On the release frame inputUp blocks retargeting, so the last held position stays the
		// destination.
		if (mouseDown && !inputUp) {
			destination = Input.mousePosition;
			statusMoving = true;
		}
		else if (moveToDes) {
			// Vector2.Equals compares exactly, so the object stops only on an exact match.
			if ( positionNow.Equals(destination) ) {
				statusMoving = false;
			}
		}
		else {
			statusMoving = false;
		}

		if (statusMoving) {
			gameObject.transform.position = MilaDor.Oxy.move(positionNow, destination, speed);
		}
	}
}
