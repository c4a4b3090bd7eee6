using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using JBApp;
using JBUtilities;

/// <summary>
/// Continues with the stored user in play status.
/// </summary>
public class Play : MonoBehaviour, IPointerClickHandler
{

    public void OnPointerClick(PointerEventData data)
    {
        if (JBUnity.PointerOn(this.gameObject))
        {
            App.User.Play();
            JBApp.JB.LoadScene("NotifyStartGame");
        }


    }

}
