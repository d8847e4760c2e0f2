/*
 * Backs the pause and navigation buttons. While poseflag is true, Update forces Time.timeScale to
 * 0 every frame; removepose clears the flag and restores 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Scene : MonoBehaviour {
	public bool poseflag;

	void Update () {
		if(poseflag){
			Time.timeScale=0;
		}	
	}
	public void pose(){
		poseflag=true;
	}
	public void removepose(){
		poseflag=false;
		Time.timeScale=1;
	}
	public void Endless(){
		SceneManager.LoadScene("Endless");
	}
	public void Stage1(){
		SceneManager.LoadScene("Stage1");
	}
	public void Title(){
		SceneManager.LoadScene("GameTitle");
	}
	public void menu(){
		Screen.orientation=ScreenOrientation.Portrait;
		SceneManager.LoadScene("menu");
	}
}
