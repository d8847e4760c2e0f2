/*
 * Destroys its GameObject destroyTime seconds after Start, one second by default.
 */
using UnityEngine;

public class TimedDestroy : MonoBehaviour {

	public float destroyTime = 1f;//爆弾が生成されてほっといても1秒後に残骸が消える処理

	void Start () {
		Destroy(gameObject,destroyTime);
	}

}
