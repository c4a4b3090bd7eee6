/*
 * Shows the active user's last recorded time, rounded to two decimals and followed by " s". The
 * object is hidden when that time is zero or less.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeCard : MonoBehaviour {

    Text text;
	// Use this for initialization
	void Start () {
        text = gameObject.GetComponent<Text>();
        float timeInterval = App.User.GetTimeIntervalLast();
        // 12.346 becomes 1234.6, rounds to 1235, and ends as 12.35.
        timeInterval = Mathf.Round(timeInterval * 100) / 100;
        if (timeInterval > 0)
        {
            setValue(timeInterval.ToString() +" s");
        }
        else
        {
            gameObject.SetActive(false);
        }
	}

    public void setValue(string value) {
        text.text = value;
    }
	
}
