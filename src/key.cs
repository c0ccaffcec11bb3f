/*
 * Plain serializable record of a key's name, coordinates, target flag and pressY.
 */
using UnityEngine;

[System.Serializable]
public class key {

    public string name = null;

    public float x = 0f;
    public float y = 0f;

    public bool target = false;

    public float pressY = 0f;
}
