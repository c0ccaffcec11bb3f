using UnityEngine;

public class Button : MonoBehaviour {

	public static Button instance = null;
	// Use this for initialization
	void Awake () {
	  instance = this;
	
	}
	
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Only the click state is forwarded. Other input states are ignored.
	/// </summary>
	public void Action ( StateInput.State state  )
	{
		if (state == StateInput.State.click) {
			GameManager.instanc.TapClick();
		}
	}
}
