/*
 * Deactivates gamestop five seconds of scaled time after Start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Setup : MonoBehaviour {
public GameObject gamestop;

	void Start () {
		Invoke("stopgame",5);
}
	public void stopgame(){
			gamestop.SetActive(false);
		}	
}
