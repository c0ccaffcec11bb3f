/*
 * Runs a three-page tutorial overlay and keeps the game paused while it is open. Each ChangeImage
 * call shows the next page. Starting from i = 0, the calls show tut_02, then tut_01, then tut_03.
 * The third call also closes the group, shows the pause button and unpauses the game.
 */
using UnityEngine;

public class TutorialMenager : MonoBehaviour
{
    public UISprite image;
    public GameObject TutorialGrup;

    private int i = 0;


    //---------
    public static TutorialMenager instance = null;
    // Use this for initialization
    void Start()
    {
        instance = this;

        TutorialGrup.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// OnEnable runs before Start, so GameManager.instanc must already exist when this object is
    /// enabled.
    /// </summary>
    void OnEnable()
    {
        GameManager.instanc.pausegame = true;
    }

    public void ChangeImage()
    {
        GameManager.instanc.pausegame = true;

        if (i == 0)
        {
            image.spriteName = "granny_tut_02";
        } 
        if (i == 1)
        {
            image.spriteName = "granny_tut_01";
        }
        if (i == 2)
        {
            image.spriteName = "granny_tut_03";
            GameManager.instanc.PauseButton.SetActive(true);
            i = -1;
            TutorialGrup.SetActive(false);
            GameManager.instanc.pausegame = false;
        }

        i++;
    }





    




}
