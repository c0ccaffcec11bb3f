/*
 * Maps UI button names to game actions. Replay, pause and resume go to GameManager; sharing either
 * posts at once or stores the request while the Facebook SDK initialises; home shows an ad and
 * loads the start menu.
 */
using UnityEngine;

public class GameOverButtonsMenager : MonoBehaviour
{
public static GameOverButtonsMenager instance=null;

	private void Awake()
	{
		instance=this;
	}

	// Use this for initialization
	void Start ()
		{
	
		
		
		}
		
		// Update is called once per frame
		void Update ()
		{
	
		}

		
	public void ProcesClick(string buttonName)
	{
		if(buttonName=="replay")
		{
			Debug.Log("replay");
			GameManager.instanc.Replay();
		
		}
		
		if(buttonName=="sharefacebook")
		{
			Debug.Log("sharefacebook");
			// When the SDK is not ready, the share is parked in GameManager.action for
			// CallFBAction, and CallFBInit starts initialisation.
			if(InteractiveConsole.instance.isInit)
			{
				GameManager.instanc.ShareScore();
			}
			else
			{
			GameManager.instanc.action="share";
				InteractiveConsole.instance.CallFBInit();
			}
		}
		if(buttonName=="home")
		{
			
			
			Debug.Log("home");

			ChartBoostPlug.instanc.Reklama(ChartboostSDK.CBLocation.MainMenu);
			Application.LoadLevel("StartMenu");
			SoundManager.instanc.sfx_wind.volume=0f;
		}		
		if(buttonName=="adremove")
		{
			InGameStore.instance.RemoveAds();
		}	
		if(buttonName=="resume")
		{
			Debug.Log("resume");
			GameManager.instanc.ResumeGame();
		}	
		if(buttonName=="pause")
		{
			Debug.Log("resume");
			GameManager.instanc.PauseGame();

		}
		if(buttonName=="endreadtext")
		{
			Debug.Log("resume");
			ChartBoostPlug.instanc.SetWindowIsOpen("endreadtext");
		}

	}
}
