using JBApp;

/// <summary>
/// Short notice scene that redirects to Game.
/// </summary>
public class MainNotifyStart : MainBehaviour
{

   
	public void Start () {
        base.Start();
        JBApp.JB.Init();
        
        
	}

    protected override void Init()
    {
        isRedirect = true;
        // Presumably in milliseconds, given the value 1000.
        timeRedirect = 1000;
        sceneRedirect = "Game";
    }
}
