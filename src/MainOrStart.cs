/*
 * Draws two buttons with the scene skin: MAIN loads scene start and START loads scene save. START
 * sits 50 pixels above MAIN.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainOrStart : MonoBehaviour
{

    public GUISkin scene;
    public GUIStyle buttonStyle;

    void OnGUI()
    {
        GUI.skin = scene;
        if (GUI.Button(new Rect((Screen.width - 100) / 2f, (Screen.height + 300) / 2f, 200, 50), "MAIN"))
        {
            Application.LoadLevel("start");
        }
        if (GUI.Button(new Rect((Screen.width - 100) / 2f, (Screen.height + 200) / 2f, 200, 50), "START"))
        {
            
            Application.LoadLevel("save");

        }
    }
}
