using UnityEngine;

public class MovingSide : MonoBehaviour {
    
    public float angleLeft_limit = 190f;
    public float angleRight_limit = 170f;

    public int anglespeed = 16;
    //---------
    public static MovingSide inst = null;
    // Use this for initialization
    void Start()
    {
        inst = this;
    }

    // Update is called once per frame
    void Update()
    {

        if (GameManager.instanc.granny_goal == "right")
        {
            if (gameObject.transform.eulerAngles.z < angleLeft_limit)
            {
                // Eases the angle toward the limit by 0.1 plus 1/16 of the remaining distance each
                // frame. From 180 toward 190 the step is 0.725.
                gameObject.transform.eulerAngles = new Vector3(0, 0, (gameObject.transform.eulerAngles.z + (0.1f +  (angleLeft_limit- gameObject.transform.eulerAngles.z) / anglespeed)));
            }
        }

        if (GameManager.instanc.granny_goal == "left")
        {
            if (gameObject.transform.eulerAngles.z > angleRight_limit)
            {
                // The distance is negative here, so from 180 the step is -0.1 - 10/16 = -0.725.
                // eulerAngles reads 0–360, so limits near 180 avoid wraparound.
                gameObject.transform.eulerAngles = new Vector3(0, 0, (gameObject.transform.eulerAngles.z + (-0.1f + (angleRight_limit - gameObject.transform.eulerAngles.z) / anglespeed)));
            }
        }
    }


}
