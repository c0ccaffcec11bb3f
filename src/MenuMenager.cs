/*
 * Handles the menu scene. Buttons pass a name to KeyAction, which runs the matching store,
 * leaderboard, ad, window or scene action. Update raises the ambient volume by 0.01 per frame
 * until it passes 0.99, so a silent track reaches full volume in about 100 frames.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuMenager : MonoBehaviour {
    public UILabel textfield;
    public UISprite logoutDialog;
    public static MenuMenager instance = null;

    static Dictionary<string, int> df;

    void Awake()
    {
        // This is done in Awake, so the dialog is hidden before any Start or input can reach
        // KeyAction.
        logoutDialog.gameObject.SetActive(false);
    }

    void Start() {
        instance = this;
    }

    void Update () {
        if (SoundManager.instanc.sfx_ambient.volume <= 0.99f)
        {
            SoundManager.instanc.sfx_ambient.volume += 0.01f;
        }
	}


    /// <summary>
    /// Names must match exactly and are case-sensitive. An unknown name falls through to default
    /// and does nothing.
    /// </summary>
    public void KeyAction(string name)
    {
        switch (name)
        {
            case "Facebook":
                Debug.Log("  -- FB");
                AppStore.OpenFB("fb://profile/000000000000000", "https://www.facebook.com/norvinorgames");
                break;
            case "AdRemove":
                InGameStore.instance.RemoveAds();
                break;
            case "Leaderboard":
                iOSGameCenter.DisplayLeaderboard();
                break;
            case "MoreGame":
                ChartBoostPlug.instanc.MoreGame();
                break;
            case "StartGame":
                SceneLoad("mainScene");
                break;
            case "exitInapp":
                WinDoOpen.instOpen.SideSwitch(2);
                break;
            case "Restorepurchases":
                InGameStore.instance.RestorePurchases();
                break;
            case "logout":
                // The dialog is shown and the sign-out starts in the same call. Only "logoutOK"
                // hides the dialog again.
                logoutDialog.gameObject.SetActive(true);
                iOSGameCenter.LogOutGameCentar();
                break;
            case "misc":
                ChartBoostPlug.instanc.SetWindowIsOpen("misc");
                break;
            case "credits":
                ChartBoostPlug.instanc.SetWindowIsOpen("credits");
                break;
            case "logoutOK":
                logoutDialog.gameObject.SetActive(false);
                break;
			case "besttext":
					Debug.Log("best text");
                    ChartBoostPlug.instanc.SetWindowIsOpen("besttext");
					string longestStringis = PlayerPrefs.GetString("longesttext", string.Empty);
					// An empty string is the default when no longest text is stored. In that case
					// the label gets a placeholder wrapped in NGUI colour markup, where [000000]
					// sets black and [-] ends it.
					if(longestStringis.Length > 0)
					{
					textfield.text = longestStringis;
					}
					else
					{
					textfield.text = "[000000]No score yet.[-]";
					}

                break;

            default:
                break;
        }
    }

    public void SceneLoad(string name)
    {
        // This replaces the current scene. SoundManager keeps itself across the load through
        // DontDestroyOnLoad.
        Application.LoadLevel(name);
    }
    
}
