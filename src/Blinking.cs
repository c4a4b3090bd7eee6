using UnityEngine;
using System;
using JBApp;

/// <summary>
/// Toggles the scale between 0 and 1 every timePeriod seconds; the first toggle shows the object at
/// once.
/// </summary>
public class Blinking : MonoBehaviour {

	// Duration of half circle period
	public float timePeriod = 0.5f;
	private int currentScale;
	private DateTime timeStart;

	// Use this for initialization
	void Start () 
	{
		ToggleShow ();
		timeStart = DateTime.UtcNow;
	}
	
	// Update is called once per frame
	void Update () 
	{
		
		if ((DateTime.UtcNow - timeStart).TotalSeconds >= timePeriod)
		{
			ToggleShow();
			timeStart = DateTime.UtcNow;
		}
	}

	private void ToggleShow()
	{
		currentScale = 1 - currentScale;
		this.gameObject.transform.localScale = new Vector3 (currentScale, currentScale, currentScale);
	}
}
