/*
 * Runs the splash animation. After an initial delay the image grows from zero scale to full size,
 * then fades out, and then the start scene loads. Step sizes are fixed in Start from that frame's
 * deltaTime, so the timing holds only while the frame rate stays near its first value. The splash
 * root object is kept across the scene load until LoadStartScreen destroys it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using JBApp;

public class Splash : MonoBehaviour 
{
	// Duration of animate
	public float timeDelayOnStart = 2f;
	public float timeScale = 2f;
	public float timeFadeOut = 2f;

	private DateTime timeStart;
	private bool statusAnimateStarted = false;
	
	float scaleX;
	float scaleY;
	float deltaRatioX;
	float deltaRatioY;
	Color color = new Color(1.0f, 1.0f, 1.0f);
	float alpha = 1.0f;
	float deltaAlpha;
	GameObject ScreenSplash;
	Image img;
	int n;
	
	// Use this for initialization
	void Start () 
	{
		timeStart = DateTime.UtcNow;
		img = this.gameObject.GetComponent<Image>();
		ScreenSplash = GameObject.Find("ScreenSplash");
		// Keeping the root alive lets the splash remain on screen while the start scene loads.
		DontDestroyOnLoad(ScreenSplash);

		scaleX = 0.0f;
		scaleY = 0.0f;
		color.a = alpha;
		float absNumberStep = timeScale / Time.deltaTime;
		// Since step k adds deltaRatio * sqrt(k), and the sum of sqrt(k) up to N is about (2/3) *
		// N^1.5, scale reaches 1 after about N = timeScale / deltaTime steps. At timeScale 2 and
		// deltaTime 0.02, N = 100 and deltaRatio = 1.5 / 1000 = 0.0015.
		deltaRatioX = 1.5f * (1 - scaleX) / Mathf.Pow (absNumberStep, 1.5f);
		deltaRatioY = 1.5f * (1 - scaleY) / Mathf.Pow (absNumberStep, 1.5f);
		// At timeFadeOut 2 and deltaTime 0.02, alpha drops by 0.01 per frame, reaching 0 after
		// about 100 frames.
		deltaAlpha = (0.0f - alpha) / (timeFadeOut / Time.deltaTime);
		// This first call applies n = 1 before the delay starts.
		Scale ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if ((DateTime.UtcNow - timeStart).TotalSeconds < timeDelayOnStart) 
		{
			return;
		}

		if (scaleX < 1) 
		{
			Scale();
		} 
		else
		{
			FadeOut();
			// The scene loads only once alpha has gone below zero.
			if (alpha < 0)
			{
				LoadStartScreen();
			}
		}

		// The sound plays on the first frame after the delay.
		if (!statusAnimateStarted)
		{
			statusAnimateStarted = true;
			JBSound.Play ("MIR");
		}
	}

	private void LoadStartScreen()
	{
		Destroy (ScreenSplash);
        JB.LoadScene ("Start");
    }
	
	private void FadeOut ()
	{
		alpha += deltaAlpha;
		color.a = alpha;
		this.img.color = color;
	}

	void Scale ()
	{
		// n rises by one on each call, and X and Y use the same square-root factor.
		this.transform.localScale = new Vector3 (
			scaleX += deltaRatioX * Mathf.Sqrt (n += 1), 
			scaleY += deltaRatioY * Mathf.Sqrt (n), 
			1);
	}
}
