/*
 * Scales the object on Start so that its design size fills a fraction of the screen's shorter
 * axis. The same ratio is applied to the font size and position of its first Text child.
 */
using UnityEngine;
using JBApp;
using JBUtilities;
using UnityEngine.UI;

public class Resize : MonoBehaviour 
{
	public float rootHeight;
	public float rootWidth;

	public bool screenSizeRelative = true;
	public float ratioResizeMinAxis = 0.5f;

	// Use this for initialization
	void Start () 
	{
		float ratio = 1;
		
		// The ratio stays 1 unless the fraction and both design sizes are positive.
		if (ratioResizeMinAxis > 0 && rootHeight > 0 && rootWidth > 0)
		{
			// In portrait the width is the shorter axis: a 1080-wide screen with fraction 0.5 and
			// rootWidth 270 gives a ratio of 2.
			if (JB.screenHeight > JB.screenWidth) 
			{
				ratio = JB.screenWidth * ratioResizeMinAxis / rootWidth;
			} 
			else {
				ratio = JB.screenHeight * ratioResizeMinAxis / rootHeight;
			}
		}
		JBUnity.Resize (this.gameObject, ratio);

		Text textChild = transform.GetComponentInChildren<Text> ();
		if (textChild != null) 
		{
			// The font size is rounded to a whole number, and the text's local position is scaled
			// so its offset stays in proportion.
			textChild.fontSize = Mathf.RoundToInt(ratio * textChild.fontSize);
            textChild.transform.localPosition *= ratio;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
