/*
 * Loads the scene named "main" on click, then switches the screen to portrait.
 */
using UnityEngine;

public class menuback : MonoBehaviour {
	public void OnClick (){
		Application.LoadLevel ("main");
		Screen.orientation = ScreenOrientation.Portrait;
	}
}
