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
            // On Android the Escape key maps to the hardware back button; holding it only returns
            // from this frame, so nothing else happens here.
            if (Input.GetKey(KeyCode.Escape))
            {
                return;
            }
        }
    }
}
