using UnityEngine;

public class FirstIntro : MonoBehaviour {

	// Use this for initialization
    
    float timeToStart;
    /// <summary>
    /// Serialized so the 3 second default can be changed per scene in the inspector.
    /// </summary>
    [SerializeField]
    float timeToWait = 3.0f;

    public FirstIntro()
    {
        
    }

    void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
        // Uses scaled time, so a lower Time.timeScale lengthens the wait.
        timeToStart = timeToStart + Time.deltaTime;
        if (timeToStart > timeToWait)
        {
            Application.LoadLevel("StartMenu");
        }
	}
}
