using UnityEngine;

public class UIKickedFromServer : MonoBehaviour {

    public GameObject actualPanel;
    private int timerTimeOut;

    /// <summary>
    /// Shows the panel of the UIKickedFromServer; if is the first time of showing the panel, let the game to initialize fully (still waiting for the game data)
    /// </summary>
    public void ShowKickPanel( bool isKick )
    {
        gameObject.SetActive( true );
        
        //if the user is kicked, it showns so otherwise we are handling this in the UpdateTimer function
        if (isKick) 
        {
            actualPanel.SetActive( true );
        } 
        else 
        {
			timerTimeOut = 0;
			InvokeRepeating ("UpdateTimer", 0.001f, 1f);
        }
        
    }

    public void TryAgain()
    {            
        if (GameManager.Instance.HasInternetConnection() )
        {
            gameObject.SetActive(false);
            GameManager.Instance.InitGame(null, true);
        }
        else
        {
            UINotification.Instance.Show(I2.Loc.ScriptLocalization.NoInternetConnectionTitle, I2.Loc.ScriptLocalization.NoInternetConnectionDescription, "error_icon");
        }
            
    }

	//validations function to verify if the game is initialising try another time or if the game is already initialized again the show state panel
	void UpdateTimer ()
	{
		if(GameManager.isInitialising && timerTimeOut < 10)
		{
			timerTimeOut ++;
		
			if (actualPanel.activeSelf) 
			{
				actualPanel.SetActive( false );
			} 
		}
		else if (GameManager.isGameInit) 
		{
			CancelInvoke ("UpdateTimer");
			gameObject.SetActive (false);	
			
		}
		else
		{
			
			if (!actualPanel.activeSelf) 
			{
				actualPanel.SetActive (true);
				
			}
		}
	}
    
}
