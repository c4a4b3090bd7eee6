using UnityEngine;
using JBApp;

/// <summary>
/// Orbits centerPoint at speed turns per second, with the angle step fixed from the first frame's
/// deltaTime.
/// </summary>
public class Rotating : MonoBehaviour 
{
	public Vector2 centerPoint = new Vector2(0, 0);
	// Rotate number times temp per second
	public float speed = 1;
	private float angleDelta;
	private Vector2 positionCurrent;

	// Use this for initialization
	void Start ()
	{
		angleDelta = speed * 2 * Mathf.PI * Time.deltaTime;
		positionCurrent = this.gameObject.transform.localPosition;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The rotation is fixed per frame, so the real speed follows the frame rate.
		positionCurrent = MilaDor.Oxy.rotate(centerPoint, positionCurrent, angleDelta);
		this.gameObject.transform.localPosition = positionCurrent;
	}
}
