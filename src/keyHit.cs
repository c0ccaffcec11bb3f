/*
 * On click, plays the second click sound and forwards keyName to GameOverButtonsMenager. The name
 * is forwarded when game-over buttons are active, or when the name is "pause".
 */
using UnityEngine;

public class keyHit : MonoBehaviour
{

    public string keyName;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ProcesClick()
    {
        SoundManager.instanc.sfx_mouseclick2.Play();
        if (GameManager.instanc.gameOverButtonIsActive == true)
        {
            GameOverButtonsMenager.instance.ProcesClick(keyName);
        }

        // If both conditions hold, the same click is forwarded twice.
        if (keyName == "pause")
        {
            GameOverButtonsMenager.instance.ProcesClick(keyName);
        }

    }


}
