/*
 * Blinks a renderer's texture: FooTexture1 shows for 3 seconds, then FooTexture2 for 0.2 seconds.
 * The two coroutines start each other, so this 3.2-second cycle keeps repeating.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class FooFaceAnimation : MonoBehaviour {
	public Texture FooTexture1;//通常
	public Texture FooTexture2;//目をつぶった時

	void Start () {
		GetComponent<Renderer>().material.mainTexture=FooTexture1;//最初は通常の顔
		StartCoroutine("Eyeclose");//Eyeclose起動
	}
	
	IEnumerator Eyeclose() {
		yield return new WaitForSeconds(3);//3秒後
		GetComponent<Renderer>().material.mainTexture=FooTexture2;//目をつぶった時に
		StartCoroutine("Eyeopen");//Eyeopen起動
	}
	IEnumerator Eyeopen() {
		yield return new WaitForSeconds(0.2f);//0.2秒後
		GetComponent<Renderer>().material.mainTexture=FooTexture1;
		StartCoroutine("Eyeclose");//Eyecloseに戻る
	}
}
