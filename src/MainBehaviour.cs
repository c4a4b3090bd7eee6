/*
 * Provides a base scene behaviour: Start records the start time and calls the overridable Init.
 * When a subclass sets isRedirect, every frame checks whether timeRedirect milliseconds have
 * passed and then loads sceneRedirect.
 */
using System;
using UnityEngine;
using JBApp;

public class MainBehaviour: MonoBehaviour
{
	protected bool isRedirect;
	protected int timeRedirect;
	protected String sceneRedirect;
	protected DateTime timeStart;
	
	// Use this for initialization
	public void Start ()
	{
		timeStart = DateTime.UtcNow;
		Init();
    }
	
	// Update is called once per frame
	public void Update ()
	{
		if (isRedirect)
		{
			CheckRedirect();
		}
	}

	private void CheckRedirect()
	{
		// timeRedirect is in milliseconds, so 3000 redirects three seconds after Start.
		if ((DateTime.UtcNow - timeStart).TotalMilliseconds >= timeRedirect) 
		{
			JB.LoadScene(sceneRedirect);
		}
	}

	protected virtual void Init ()
	{
	}
}
