using UnityEngine;
using ChartboostSDK;

/// <summary>
/// Shows the ads and opens the scene's in-app window on one of its panels.
/// </summary>
public class ChartBoostPlug : MonoBehaviour {

	public static ChartBoostPlug instanc = null;

	void Awake () {
		instanc = this;
	}

	/// <summary>
	/// Shows the interstitial at location only while ads are not removed.
	/// </summary>
	public void Reklama (CBLocation location) {
		if (AppStore.AdsAllowed ())
			Chartboost.showInterstitial (location);
	}

	public void MoreGame () {
		Chartboost.showMoreApps (CBLocation.MainMenu);
	}

	/// <summary>
	/// Opens the window (WinDoOpen side 1) with its child panel name shown and the others hidden.
	/// </summary>
	public void SetWindowIsOpen (string name) {
		foreach (Transform panel in WinDoOpen.instOpen.transform)
			panel.gameObject.SetActive (panel.name == name);
		WinDoOpen.instOpen.SideSwitch (1);
	}
}
