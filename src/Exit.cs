/*
 * Quits the application when this UI object is clicked.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Exit : MonoBehaviour, IPointerClickHandler {

	public void OnPointerClick(PointerEventData data)
	{
		Application.Quit();
	}

}
