using UnityEngine;
using JBApp;

public class Rotate : MonoBehaviour
{
	public float speed;
	public Vector2 rootPos;
	public GameObject rootObj; 
    private float angleGap;

	// Use this for initialization
	void Start () 
	{
		// This is speed/(20π) radians per frame, so the speed is tied to the frame rate.
		angleGap = 1 / (2 * Mathf.PI) * speed / 10;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (rootObj) 
		{
			// The centre follows rootObj each frame when it is set.
			rootPos = rootObj.transform.position;
		}
		this.gameObject.transform.position = MilaDor.Oxy.rotate (
			rootPos, 
			this.gameObject.transform.position, 
			angleGap);
	}
}
