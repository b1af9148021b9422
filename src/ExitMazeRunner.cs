using UnityEngine;

public class ExitMazeRunner : MonoBehaviour
{

    void Start()
    {

    }

    void Update()
    {
        if (Application.platform
            == RuntimePlatform.Android)
        {
            // On Android the Escape key maps to the hardware back button; holding it quits the
            // game.
            if (Input.GetKey(KeyCode.Escape))
            {
                Application.Quit();
            }
        }
    }
}
