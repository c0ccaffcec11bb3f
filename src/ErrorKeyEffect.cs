/*
 * Flashes a key red after a wrong press, then sets it back to green if GameManager marks it as a
 * target and error_count is below 4, otherwise to gray. Each blink shows red for swaptime seconds
 * and then the resting texture, repeated blinktime times, after which the counters reset.
 */
using UnityEngine;

public class ErrorKeyEffect : MonoBehaviour {


    public static ErrorKeyEffect instanc = null;

    public GameObject keyBtn;
    public Texture2D error_red_key;
    public Texture2D regular_gray_key;
    public Texture2D goal_green_key;
    float timeing;
    int blinktime = 1;
    /// <summary>
    /// With blinktime 1, the red texture lasts about 0.125 seconds in total.
    /// </summary>
    float swaptime = 0.125f;
    public int keyPozLocal;
    int i;
    bool startBlink = false;

		
    // Use this for initialization
    void Start () {

        instanc = this;
	
	}
	
	// Update is called once per frame
	void Update () {

        if (startBlink == true)
        {

            timeing += Time.deltaTime;
            if (i < blinktime)
            {
                if (timeing < swaptime)
                {
                    keyBtn.GetComponent<Renderer>().material.mainTexture = error_red_key;
                }
                else
                {
                    // The resting colour is checked at the end of the blink, so it follows the
                    // current error count.
                    if (GameManager.instanc.keys[keyPozLocal].target && GameManager.instanc.error_count < 4)
                    {
                        keyBtn.GetComponent<Renderer>().material.mainTexture = goal_green_key;
                    }
                    else
                    {
                        keyBtn.GetComponent<Renderer>().material.mainTexture = regular_gray_key;
                    }

                    timeing = 0.0f;
                    i++;
                }
            }else{

                // Finishing costs one extra frame and leaves the state ready for the next
                // SetErrorKey(true).
                startBlink = false;
                i = 0;
                timeing = 0.0f;
            }
        }
	}

    public void SetErrorKey(bool blink)
    {
        startBlink = blink;
    }
}
