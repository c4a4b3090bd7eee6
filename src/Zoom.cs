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
		// The change per second, so each frame's step follows that frame's deltaTime.
		ratioDelta = (ratioDest - ratioFrom) / timeAnimate;
	}
	
	// Update is called once per frame
	void Update ()
	{
		ratioCurrent += ratioDelta * Time.deltaTime;
		// The step that would pass ratioDest ends on ratioDest itself; equal ratios end at once.
		if ((ratioCurrent <= ratioDest && ratioDelta > 0) || (ratioCurrent >= ratioDest && ratioDelta < 0)) 
		{
			this.gameObject.transform.localScale = new Vector3 (ratioCurrent, ratioCurrent, ratioCurrent);
		} 
		else
		{
			this.gameObject.transform.localScale = new Vector3 (ratioDest, ratioDest, ratioDest);
			Destroy (this.gameObject.GetComponent<Zoom>());
		}
	}
}
