using UnityEngine;
using JBApp;

/// <summary>
/// Scales from ratioFrom to ratioDest over timeAnimate, then removes itself.
/// </summary>
public class Zoom : MonoBehaviour 
{
	// Duration of animate
	public float ratioFrom;
	public float ratioDest = 1;
	public float timeAnimate = 1;

	private float ratioDelta;
	private float ratioCurrent;

	// Use this for initialization
	void Start ()
	{
		ratioCurrent = ratioFrom;
		this.gameObject.transform.localScale = new Vector3 (ratioCurrent, ratioCurrent, ratioCurrent);
		float timeStep = timeAnimate / Time.deltaTime;
		ratioDelta = (ratioDest - ratioFrom) / timeStep;
	}
	
	// Update is called once per frame
	void Update ()
	{
		ratioCurrent += ratioDelta;
		// The step that would pass ratioDest is not applied, so the final scale can stop just
		// short of it.
		if ((ratioCurrent <= ratioDest && ratioDelta > 0) || (ratioCurrent >= ratioDest && ratioDelta <= 0)) 
		{
			this.gameObject.transform.localScale = new Vector3 (ratioCurrent, ratioCurrent, ratioCurrent);
		} 
		else
		{
			Destroy (this.gameObject.GetComponent<Zoom>());
		}
	}
}
