/*
 * Shows the Tutorial object only while PlayerPrefs lacks Init. DeleteSavedata removes Init, so the
 * tutorial shows again on the next Start.
 */
using UnityEngine;

public class CheckTutorial : MonoBehaviour {

	void Start () {
		GameObject TutorialOb=GameObject.Find("Tutorial");			
		if (PlayerPrefs.HasKey("Init")){
			TutorialOb.SetActive(false);
		}else{
			TutorialOb.SetActive(true);

		}
	}

	public void DeleteSavedata () {
		PlayerPrefs.DeleteKey("Init");
	}

}
