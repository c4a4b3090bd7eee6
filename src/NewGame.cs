/*
 * Handles a click on this object by resetting the player to a fresh User and loading
 * NotifyStartGame.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using JBUtilities;

public class NewGame : MonoBehaviour, IPointerClickHandler
{

    public void OnPointerClick(PointerEventData data)
    {
        if (JBUnity.PointerOn(this.gameObject))
        {
            App.User.NewGame();
            JBApp.JB.LoadScene("NotifyStartGame");
        }

       
    }

}
