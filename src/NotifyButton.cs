using UnityEngine;

public class NotifyButton : MonoBehaviour {

    public string nameOfKlickButton;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Plays the click sound, then forwards the name; MenuMenager.instance must already be set.
    /// </summary>
    public void ProcesClick()
    {
        SoundManager.instanc.sfx_mouseclick1.Play();
        MenuMenager.instance.KeyAction(nameOfKlickButton);
    }
}
