/*
 * Initialises JB and sets the inherited redirect fields to move on to the Game scene after 1000.
 */
using JBApp;

public class MainNotifyStart : MainBehaviour
{

   
	public void Start () {
        base.Start();
        JBApp.JB.Init();
        
        
	}

    protected override void Init()
    {
        isRedirect = true;
        // In milliseconds, as MainBehaviour counts it.
        timeRedirect = 1000;
        sceneRedirect = "Game";
    }
}
