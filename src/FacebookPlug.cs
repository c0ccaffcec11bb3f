/*
 * Empty MonoBehaviour whose constructor and Unity callbacks do nothing.
 */
using UnityEngine;

public class FacebookPlug : MonoBehaviour {


    public FacebookPlug()
    {

    }

    
    private void Start()
    {
        
    }

    private void Update()
    {
        
    }

}
