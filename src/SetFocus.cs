/*
 * Shows a focus sprite and plays the Click sound while the pointer is pressed on this image, and
 * restores the starting sprite on release. Whether the press counts is decided by
 * JBUnity.PointerOn.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using JBApp;
using JBUtilities;

public class SetFocus : MonoBehaviour, IPointerDownHandler, IPointerUpHandler 
{
	public Sprite spriteFocus;
	private Sprite spriteDefault;
	private Image img;

	void Start()
	{
		this.img = this.gameObject.GetComponent<Image>();
		spriteDefault = this.img.sprite;
	}

	public void OnPointerDown(PointerEventData data)
	{
		if (JBUnity.PointerOn(this.gameObject, Input.mousePosition)) 
		{
			JBSound.Play("Click");
			// overrideSprite replaces what is drawn while the base sprite field stays unchanged.
			this.img.overrideSprite = spriteFocus;
		}
	}

	public void OnPointerUp(PointerEventData data)
	{
		// The default is restored on every release, even when the press did not count.
		this.img.overrideSprite = spriteDefault;
	}
}
