/*
 * Animates one on-screen key at a time so that it follows the vertical motion of the hand object.
 * KlikButton picks the key and records the hand's starting height. Each frame, Update moves that
 * key by the hand's change in height since the last frame. The key first travels down to -270,
 * where it reports one press to GameManager.KeyCheck, and then travels back up to -248. While no
 * stroke is running, every key's local height is held at 0.
 */
using UnityEngine;

public class Klick : MonoBehaviour
{
    public GameObject[] key;
    public GameObject grannyHand;

    /// <summary>
    /// Index of the single key being animated. downSide and the arrays below are read through it,
    /// so only one stroke can run at a time.
    /// </summary>
    private int indexLocal;

    private int downSide = 1;

    private float[] lastPoz = new float[5];
    private float[] nextPoz = new float[5];
    private float[] startPozOfHand = new float[5];
    private bool[] startMove = new bool[5];
    private bool[] clicks = new bool[5];

    //---------
    public static Klick inst = null;
    // Use this for initialization
    void Start()
    {
        for (int i = 0; i <= 4; i++)
        {
            startMove[i] = false;
        }

        inst = this;
    }

    // Update is called once per frame
    void Update()
    {
        if (startMove[indexLocal])
        {

            lastPoz[indexLocal] = grannyHand.transform.position.y;

            if (downSide == 1)
            {
                // In the down phase a rising hand lowers the key by a quarter of the rise. For
                // example, a hand going from 2 to 10 gives (2 - 10) / 4 = -2 added to y.
                key[indexLocal].transform.position = new Vector3(key[indexLocal].transform.position.x, key[indexLocal].transform.position.y + ((startPozOfHand[indexLocal] - lastPoz[indexLocal])/ 4), key[indexLocal].transform.position.z);
                // Reaching -270 arms the press and switches to the return phase.
                if (key[indexLocal].transform.position.y <= -270)
                {
                   Debug.Log("Start");
                    clicks[indexLocal] = true;
                    downSide = 0;
                }
            }
            else
            {
                // In the return phase the sign is reversed and the rate is halved. The same rise
                // from 2 to 10 gives y - (-8 / 2), so the key goes up by 4.
                key[indexLocal].transform.position = new Vector3(key[indexLocal].transform.position.x, key[indexLocal].transform.position.y - ((startPozOfHand[indexLocal] - lastPoz[indexLocal])/ 2), key[indexLocal].transform.position.z);
                if (key[indexLocal].transform.position.y >= -248)
                {
                    Debug.Log("End");
                    startMove[indexLocal] = false;
                    downSide = 1;
                }
            }

            if ( key[indexLocal].transform.position.y <= -270 && clicks[indexLocal])
            {
                Debug.Log("KL");
                clicks[indexLocal] = false;
                GameManager.instanc.KeyCheck(indexLocal);
            }
          
            
            // Moving the reference point to the current hand height makes the next frame's step a
            // per-frame change, not a total from the start.
            startPozOfHand[indexLocal] = grannyHand.transform.position.y;

        }



        if(!startMove[indexLocal])
        {
            for (int i = 0; i < 5; i++)
            {
                // This sets local y, not world y, and it runs on the same frame a stroke ends. It
                // also covers every key, not only the one that moved.
                key[i].transform.localPosition = new Vector3(key[i].transform.localPosition.x, 0, key[i].transform.localPosition.z);
            }


        }

    }

    /// <summary>
    /// This is ignored while a key is moving, so a repeat call can't reset its hand reference
    /// mid-stroke.
    /// </summary>
    public void KlikButton(int pozkey, float startPozOfHandInput)
    {
        if (!startMove[indexLocal])
        {
            // The gate tests the key being tracked, not pozkey, so a call for a different key
            // during a stroke is dropped as well.
            indexLocal = pozkey;
            startMove[pozkey] = true;
            startPozOfHand[pozkey] = startPozOfHandInput;
        }
    }







}
