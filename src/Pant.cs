using UnityEngine;
using JBApp;

public class Pant : MonoBehaviour 
{
	// Duration of double circle period
	public float timePeriod = 1;
	/// <summary>
	/// The scale oscillates around ratioBalance within ±ratioDeltaLimit; one full cycle covers
	/// 4×limit, hence the factor 4.
	/// </summary>
	private int directionRatio = 1;
	// Range of changing ~ [0, 4]
	public float ratioDeltaLimit;
	public bool scaleDownOnly; // shrink only

	private float ratioDelta;
	private float ratioCurrent;
	private float ratioBalance = 1;

	// Use this for initialization
	void Start () 
	{
		if (scaleDownOnly) {
			// In shrink-only mode the range is halved and the centre moved down, so the peak is
			// exactly 1. For example, a limit of 0.2 becomes 0.1 around 0.9.
			ratioDeltaLimit *= 0.5f;
			ratioBalance = 1 - ratioDeltaLimit;
		}
		ratioCurrent = ratioBalance;
		// The change per second, so each frame's step follows that frame's deltaTime.
		ratioDelta = 4 * ratioDeltaLimit / timePeriod;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The direction flips only after overshooting the bound, so the scale goes about one step
		// past it.
		if (ratioCurrent > ratioBalance + ratioDeltaLimit || ratioCurrent < ratioBalance - ratioDeltaLimit) 
		{
			directionRatio *= -1;
		}
		ratioCurrent += ratioDelta * directionRatio * Time.deltaTime;
		this.gameObject.transform.localScale = new Vector3 (ratioCurrent, ratioCurrent, ratioCurrent);
	}
}
