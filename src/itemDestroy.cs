/*
 * Destroys its GameObject destroyTime seconds after Start, fifteen seconds by default.
 */
using UnityEngine;

public class itemDestroy : MonoBehaviour {

	public float destroyTime = 15f;//プレハブを消す時間

	void Start () {
		Destroy(gameObject,destroyTime);
	}

}
