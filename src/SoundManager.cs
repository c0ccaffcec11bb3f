/*
 * Holds the game's audio sources and exposes them through the static instanc, which is set in
 * Start. It survives scene changes, so the ambient track and sound effects stay reachable from
 * every scene.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

    public AudioSource sfx_ambient;
    public AudioSource sfx_wind;
    public AudioSource[] sfx_successes;
    public AudioSource[] sfx_fails;
    public AudioSource sfx_mouseclick1;
    public AudioSource sfx_mouseclick2;

    public static SoundManager instanc = null;
    // Use this for initialization
    void Start () {
        instanc = this;
        DontDestroyOnLoad(this);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void PlaySfx_successes(int index)
    {
        // The index must be within sfx_successes. An index outside it throws
        // IndexOutOfRangeException, and the same holds for sfx_fails below.
        sfx_successes[index].Play();

    }

    public void PlaySfx_failss(int index)
    {
        sfx_fails[index].Play();
    }



}
