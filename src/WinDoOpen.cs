/*
 * Animates a window opening or closing through a mode set by SideSwitch: 1 opens, 2 closes and 0
 * idles. Each frame in a mode, position and scale each move by 5000 units per second. Opening
 * grows the scale towards 480 by 800 and ends once the x scale passes 800. Closing shrinks the
 * scale and ends once the x scale drops below 0. At 60 frames per second, each step is about 83
 * units, so a full open takes about 10 frames.
 */
using UnityEngine;

public class WinDoOpen : MonoBehaviour
{
    public bool winStart;

    /// <summary>
    /// This is the current mode. MenuMenager sets it to 2 for the "exitInapp" button.
    /// </summary>
    private int side = 0;

    private float openSpid  = 5000f;


    //---------
    public static WinDoOpen instOpen = null;
    // Use this for initialization
    void Start()
    {
        instOpen = this;
    }

    public void SideSwitch(int turn)
    {
        side = turn;
    }


    // Update is called once per frame
    void Update()
    {
        if (side == 1)
        {

            // Each check moves the value by one whole step, so a value can overshoot its limit by
            // up to one frame's step.
            if (transform.localPosition.x >= 0)
            {
                transform.localPosition = new Vector3(transform.localPosition.x - Time.deltaTime * openSpid, transform.localPosition.y, transform.localPosition.z);
            }

            if (transform.localPosition.y <= 0)
            {
                transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + Time.deltaTime * openSpid, transform.localPosition.z);
            }

            if (transform.localScale.y <= 480)
            {
                transform.localScale = new Vector3(transform.localScale.x, (transform.localScale.y + Time.deltaTime * openSpid), transform.localScale.z);
            }

            if (transform.localScale.x <= 800)
            {
                transform.localScale = new Vector3((transform.localScale.x + Time.deltaTime * openSpid), transform.localScale.y, transform.localScale.z);
            }
            else
            {
                // Only the x-scale check ends the mode. The y and position steps keep running
                // until then.
                side = 0;
            }


        }
        else if (side == 2)
        {

            if (transform.localPosition.x >= 0)
            {
                transform.localPosition = new Vector3(transform.localPosition.x + Time.deltaTime * openSpid, transform.localPosition.y, transform.localPosition.z);
            }

            if (transform.localPosition.y <= 0)
            {
                transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - Time.deltaTime * openSpid, transform.localPosition.z);
            }

            if (transform.localScale.y >= 0)
            {
                transform.localScale = new Vector3(transform.localScale.x, (transform.localScale.y - Time.deltaTime * openSpid), transform.localScale.z);
            }

            // Closing ends with the x scale one step below 0. For example, 40 minus 83 gives -43.
            if (transform.localScale.x >= 0)
            {
                transform.localScale = new Vector3((transform.localScale.x - Time.deltaTime * openSpid), transform.localScale.y, transform.localScale.z);
            }
            else
            {
                side = 0;
            }
        }


    }










}
