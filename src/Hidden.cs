/*
 * Keeps the object invisible, at zero scale and far off screen, until Show applies the configured
 * localScale and localPosition. If Show ran before Start, Start calls it again so the hiding does
 * not undo it.
 */
using UnityEngine;

public class Hidden : MonoBehaviour 
{
	private bool statusShow = false;
    public Vector2 localPosition;
	public float localScale = 1;

	// Use this for initialization
	void Start () 
	{
		this.transform.localScale = new Vector3 (0, 0, 0);

		this.transform.localPosition = new Vector2 (
			- Screen.width * 1000f, 
			- Screen.height * 1000f);

		if (this.statusShow) {
			Show ();
		}
	}

	public void Show ()
	{
		this.statusShow = true;
		this.transform.localScale = new Vector3 (this.localScale, this.localScale, this.localScale);
		this.transform.localPosition = this.localPosition;
	}
}
