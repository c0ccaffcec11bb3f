using UnityEngine;
using Facebook;

/// <summary>
/// Calls to Facebook: init, the feed and the app request.
/// </summary>
public class InteractiveConsole : MonoBehaviour {

	public static InteractiveConsole instance = null;
	public bool isInit = false;

	void Awake () {
		instance = this;
	}

	/// <summary>
	/// Once init completes, runs the share or invite GameManager stored while it ran.
	/// </summary>
	public void CallFBInit () {
		FB.Init (OnInitComplete);
	}

	void OnInitComplete () {
		isInit = true;
		GameManager.instanc.CallFBAction ();
	}

	public void CallFBFeed (string message) {
		FB.Feed (message);
	}

	public void CallAppRequestAsFriendSelector () {
		FB.AppRequest ("Help Granny type her letter!");
	}
}
