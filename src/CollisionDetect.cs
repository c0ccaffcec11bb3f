/*
 * Moves a piano key with the hand object that enters its trigger and reports one key press to
 * GameManager per contact. While the hand is inside, the key tracks 30 units below it, and
 * crossing one unit below the key's starting height calls KeyCheck once. After the hand leaves,
 * the key climbs back to local y -0.28 in steps of equal size.
 */
using UnityEngine;

public class CollisionDetect : MonoBehaviour {


    public static CollisionDetect colDet = null;

    public int keyPosition;
    public GameObject grannyHand;
    float lastPoz;
    float startPozOfHand;
	bool startMove;
	float keyStartPoz;
    int downSide = 1;
    bool clicks = true;
    float clickthreshold;
    float localdown;
    float speedup;




    // Use this for initialization
    void Start () {

        colDet = this;
		startMove = false;
        clicks = true;
	}
    void OnTriggerEnter (Collider col){

		startMove = true;
		startPozOfHand = col.gameObject.transform.position.y;
		keyStartPoz = gameObject.transform.position.y;
        // The press counts once the hand drops below one unit under the key's height at contact.
        clickthreshold = keyStartPoz-1;

	}

    void OnTriggerExit(Collider col)
    {
        localdown = gameObject.transform.localPosition.y;
        // Splits the distance back to rest into 8 per-frame steps; for example, from local y -1.0
        // each step is 0.09. The steps do not use deltaTime.
        speedup = ((-0.28f + 0.0f) - localdown) / 8 ;
        startMove = false;
        // Resetting clicks allows the next contact to register a new press.
        clicks = true;
    }

    void OnTriggerStay (Collider col){
       
    }


    void Update() {

        if (startMove == true)
        {
            if (grannyHand.transform.position.y <= gameObject.transform.position.y + 30)
            {
                gameObject.transform.position = new Vector3(gameObject.transform.position.x, grannyHand.transform.position.y - 30, gameObject.transform.position.z);
                // clicks stays false until OnTriggerExit, so holding the key down reports one
                // press.
                if (grannyHand.transform.position.y < clickthreshold && clicks == true)
                {
                    clicks = false;

                    GameManager.instanc.KeyCheck(keyPosition);


                }
            }
        }
       if(startMove == false){
            if (gameObject.transform.localPosition.y < -0.28f)
            {
                gameObject.transform.localPosition = gameObject.transform.localPosition + new Vector3(0, speedup, 0);
            }
            else{

                gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x , -0.28f, gameObject.transform.localPosition.z);
            }
        }
    }
}
