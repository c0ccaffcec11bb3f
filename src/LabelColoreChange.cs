/*
 * Blinks a UILabel once startBlink is set from outside. The label is red for the first 0.2 seconds
 * of each cycle. On the frame the timer passes 0.2 it switches to newColor, the timer restarts and
 * the cycle count goes up. After blinktime cycles it stops, resets its counters and leaves the
 * label in newColor.
 */
using UnityEngine;

public class LabelColoreChange : MonoBehaviour {

    public  UILabel uilabelcolore;
    public Color newColor;
    private float timeing = 0;
    public int blinktime;
    private int i = 0;

    public bool startBlink = false;
    private float swaptime = 0.2f;

    public static LabelColoreChange instance = null;
	// Use this for initialization
	void Start () {
        instance = this;
	}
	
	// Update is called once per frame
	void Update () {
        if (startBlink)
        {
            timeing = timeing + Time.deltaTime;

            if (i < blinktime)
            {
                // Because the timer goes back to 0 right after newColor is applied, newColor lasts
                // only about one frame per cycle until the final cycle.
                if (timeing < swaptime )
                {
                    uilabelcolore.color = new Color(1, 0, 0, 1);
                }
                else
                {
                    uilabelcolore.color = newColor;
                    timeing = 0;
                    i++;
                }
            }
            else
            {
                startBlink = false;
                i = 0;
                timeing = 0;
            }
        }
    }









}
