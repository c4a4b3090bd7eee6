/*
 * Drives a sound on/off toggle. Start subscribes to the static OnToggle event, reads the saved
 * state (on by default) and applies it to the toggle and this component. Toggle events for this
 * object then switch it and save the state under KEY_STATUS.
 */
using UnityEngine;
using UnityEngine.UI;
using JBApp;
using JBData;
using JBUtilities;

public class Sound : MonoBehaviour {

    public const string KEY_STATUS = "SOUND_ENABLED";

    private Toggle toggle;

    public void Start()
    {
        Toggle.OnToggle += WhenToggle;

        toggle = gameObject.GetComponent<Toggle>();

        if (getStatus() > 0)
        {
            enable();
        }
        else
        {
            disable();
        }

    }

    // The event is static, so the handler must go with the object.
    void OnDestroy()
    {
        Toggle.OnToggle -= WhenToggle;
    }

    public int getStatus()
    {
        // -1 means never saved, so the result is 1 (on); a saved 0 stays 0.
        int status = LocalData.Get(KEY_STATUS, -1);
        return status < 0 ? 1 : status;
    }

    void setStatus(int status)
    {   
        // The component's enabled flag follows the saved state.
        this.enabled = status==1?true:false;
        LocalData.Set(Sound.KEY_STATUS, status);

    }

    public void enable()
    {   
        toggle.enable();
        setStatus(1);
    }

    public void disable()
    {
        toggle.disable();
        setStatus(0);
    }


    public void WhenToggle(GameObject obj, int status)
    {

        // The event is shared by every toggle, so events from other objects are ignored.
        if (!JBUnity.Equals(obj, this.gameObject))
        {
            return;
        }

        if (status == 1)
        {
            enable();
        }
        else
        {
            disable();
        }

    }
}
