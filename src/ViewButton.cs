/*
 * Draws two on-screen buttons that switch which of three scene cameras, looked up by object name
 * on each click, renders the view. Each flag records whether its button's next press shows its own
 * camera or returns to the main camera, and switching to one view sets the other button's flag so
 * that button shows its own camera next.
 */
using UnityEngine;

public class ViewButton : MonoBehaviour {
	public GUISkin scene;
	public bool MapChoice;
	public bool ViewChoice;
	
	// Use this for initialization
	void Start () {
		MapChoice = true;
		ViewChoice = true;
	}
	
	void OnGUI () {
		GUI.skin = scene; 

		// On a 1920x1080 screen this button sits at x 1060, y 290, and the Person button sits
		// directly below it at y 340.
		if(GUI.Button(new Rect((Screen.width+200)/2f,(Screen.height-500)/2f, 200, 50), "Top")){
			if(MapChoice) {
				GameObject.Find("Main Camera").GetComponent<Camera>().enabled = false;
				GameObject.Find("TopCamera").GetComponent<Camera>().enabled = true;
				GameObject.Find("PersonCamera").GetComponent<Camera>().enabled = false;
				MapChoice = false;
				ViewChoice = true;
			}
			else{
				GameObject.Find("Main Camera").GetComponent<Camera>().enabled = true;
				GameObject.Find("TopCamera").GetComponent<Camera>().enabled = false;
				MapChoice = true;
			}
		}
		if(GUI.Button(new Rect((Screen.width+200)/2f,(Screen.height-400)/2f, 200, 50), "Person")){
			if(ViewChoice) {
				GameObject.Find("Main Camera").GetComponent<Camera>().enabled = false;
				GameObject.Find("PersonCamera").GetComponent<Camera>().enabled = true;
				GameObject.Find("TopCamera").GetComponent<Camera>().enabled = false;
				ViewChoice = false;
				MapChoice = true;
			}
			else{
				GameObject.Find("Main Camera").GetComponent<Camera>().enabled = true;
				GameObject.Find("PersonCamera").GetComponent<Camera>().enabled = false;
				ViewChoice = true;
			}
		}
	}
}
