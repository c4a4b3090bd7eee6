using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// On/off button: a click asks for the other status through OnToggle, and enable or disable shows
/// the status that is kept.
/// </summary>
public class Toggle : MonoBehaviour, IPointerClickHandler
{
    public delegate void ToggleHandler(GameObject obj, int status);
    public static event ToggleHandler OnToggle;
    public Sprite spriteOff;
    private int status;

    public void OnPointerClick(PointerEventData data)
    {
        if (OnToggle != null)
        {
            OnToggle(this.gameObject, 1 - status);
        }
    }

    public void enable()
    {
        status = 1;
        this.gameObject.GetComponent<Image>().overrideSprite = null;
    }

    public void disable()
    {
        status = 0;
        this.gameObject.GetComponent<Image>().overrideSprite = spriteOff;
    }

    public static void Reset()
    {
        if (OnToggle != null)
        {
            foreach (ToggleHandler d in OnToggle.GetInvocationList())
            {
                OnToggle -= d;
            }
        }
    }
}
