/*
 * Writes JB.CalculateGameTimeInterval(), taken as whole seconds, into the child Text as minutes
 * and two-digit seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartClock : MonoBehaviour
{

    Text text;
    // Use this for initialization
    void Start()
    {
        text = gameObject.transform.Find("Text").GetComponent<Text>();
        int timeInterval = JBApp.JB.CalculateGameTimeInterval();
        // For 125 seconds, m is 2 and s is 5, shown as "2 : 05".
        int m = timeInterval / 60;
        int s = timeInterval - m * 60;
        string ss = s.ToString();
        if (s < 10)
        {
            ss = "0" + ss;
        }
        setValue(m.ToString() + " : " + ss);
    }

    void setValue(string value)
    {
        text.text = value;

    }


}
