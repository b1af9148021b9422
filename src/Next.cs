/*
 * Draws START, which loads scene save, and Direction, which loads scene direction. Direction sits
 * 95 pixels above START, and both are 300 by 50.
 */
using UnityEngine;
using UnityEngine.UI;

public class Next : MonoBehaviour
{
    public GUISkin scene;
    public GUIStyle buttonStyle;

    void OnGUI()
    {
        GUI.skin = scene;
        if (GUI.Button(new Rect((Screen.width - 100) / 2f, (Screen.height + 300) / 2f, 300, 50), "START"))
        {
            
            Application.LoadLevel("save");
        }
        if (GUI.Button(new Rect((Screen.width - 100) / 2f, (Screen.height + 110) / 2f, 300, 50), "Direction"))
        {
            Application.LoadLevel("direction");
        }
    }
}
