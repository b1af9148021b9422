/*
 * Draws one NEXT button that loads scene direction2; on a 1920 by 1080 screen its corner sits at
 * (1160, 740).
 */
using UnityEngine;
using UnityEngine.UI;

public class DirectionNext : MonoBehaviour
{

    public GUISkin scene;
    public GUIStyle buttonStyle;

    void OnGUI()
    {
        GUI.skin = scene;
        if (GUI.Button(new Rect((Screen.width +400) / 2f, (Screen.height + 400) / 2f, 300, 50), "NEXT"))
        {
            
            Application.LoadLevel("direction2");
        }
        
    }
}
