/*
 * Fits the camera's field of view to the screen's aspect ratio in the Battle and Event scenes, and
 * sends the Escape key to a handler chosen by the scene. Start looks up that handler's target
 * object, Update checks for Escape each frame, and OnEscape chooses what to do from the scene name
 * again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CameraScale : MonoBehaviour
{
    private CenterGame cenGame;
    private StartMove startMove;
    private bool isEscapeIgnored = true;

    private void Start()
    {
        if (SceneManager.GetActiveScene().name == "Battle"||SceneManager.GetActiveScene().name=="Event")
        {
            SelectCameraScale();
        }
        // Escape is handled only in Battle and Start, because only they clear isEscapeIgnored. Other
        // scenes keep it true, so Update ignores the key there.
        switch (SceneManager.GetActiveScene().name)
        {
            case "Battle":
                cenGame = GameObject.Find("CenGame").GetComponent<CenterGame>();
                isEscapeIgnored = false;
                break;
            case "Start":
                startMove = GameObject.Find("Canvas").GetComponent<StartMove>();
                isEscapeIgnored = false;
                break;
        }
    }

    private void Update()
    {
        if (!isEscapeIgnored)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                OnEscape();
            }
        }
    }

    /// <summary>
    /// In Battle, Escape opens the settings panel, which also blocks taps on the board. In Start,
    /// it acts only while startMove.selectProgress is 1.
    /// </summary>
    private void OnEscape()
    {
        switch (SceneManager.GetActiveScene().name)
        {
            case "Battle":
                cenGame.SetButton(true);
                break;
            case "Start":
                if (startMove.selectProgress == 1)
                {
                    startMove.ClickStartR();
                }
                break;
        }
    }

    /// <summary>
    /// The design ratio is 1080/1920 = 0.5625. On a 1080x2340 screen the real ratio is about
    /// 0.4615, so the field of view is multiplied by about 1.22. A screen taller than the design
    /// widens the view, and a wider one narrows it.
    /// </summary>
    private void SelectCameraScale()
    {
        float width = 1080;
        float height = 1920;
        float screenWidth = 0;
        float screenHeight = 0;
        screenWidth = Screen.width;
        screenHeight = Screen.height;
        float ratioDesign = width / height;
        float ratioReal = screenWidth / screenHeight;
        GetComponent<Camera>().fieldOfView *= ratioDesign / ratioReal;
    }
}
