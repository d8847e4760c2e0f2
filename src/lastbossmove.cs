/*
 * Drives the boss: Update drops a bombprefab at this object's position on a timer. Each Ball
 * collision hides LastBossObject and counts a hit. A second later, ReDevilfoo restores positions
 * and shows one chest object chosen by the hit count.
 */
using UnityEngine;

public class lastbossmove : MonoBehaviour {
	
	public GameObject bombprefab;//爆弾
	public GameObject LastBossObject;//デビルフー
	public GameObject devilfoochest1;//デビルフーの胸のオブジェクト
	public GameObject devilfoochest2;//胸のオブジェクトを変えるため
	public GameObject devilfoochest3;
	public GameObject devilfoochest4;
	public GameObject devilfoochest5;
	public GameObject devilfoochest6;
	private int devilfoodamage;//ダメージ判断
	public bool battlestart;//ボス戦が一回動いたら爆弾投げ用
	/// <summary>
	/// Starting at -4 delays the first bomb until just over 9 seconds; after that, bombs come every
	/// 5 seconds.
	/// </summary>
	private float attack=-4;

	void Update () {
		attack += Time.deltaTime;//時間を加算
		if(attack > 5){//5秒ごとに実行
			Instantiate(bombprefab,transform.position,Quaternion.identity);//爆弾をデビルフー召喚
			attack =0;//attackを０に戻す
		}
	}
	void OnCollisionEnter(Collision col){//自分に当たり判定
		if(col.gameObject.tag == "Ball"){//自機が攻撃したら
			LastBossObject.SetActive(false);//デビルフーを一時的に消す
			Invoke("ReDevilfoo",1);//1秒後リスポーン
			// The count rises before ReDevilfoo runs, so it reads 1 after the first hit.
			devilfoodamage++;
		}

	}
	void ReDevilfoo(){
		transform.localPosition=new Vector3(0,2.5f,0);//自分の位置を初期位置に戻す
		LastBossObject.SetActive(true);//デビルフーを見えるようにする
		LastBossObject.transform.position=new Vector3(0,0,0);//初期位置戻す
		devilfoochest1.SetActive(false);//インスタンス化したオブジェクトを非表示にさせる
		devilfoochest1.transform.position=new Vector3(0,0,0);//初期位置に戻す
		devilfoochest2.SetActive(false);//非表示にさせる
		devilfoochest2.transform.position=new Vector3(0,0,0);//初期位置に戻す
		devilfoochest3.SetActive(false);//非表示にさせる
		devilfoochest3.transform.position=new Vector3(0,0,0);//初期位置に戻す
		devilfoochest4.SetActive(false);//非表示にさせる
		devilfoochest4.transform.position=new Vector3(0,0,0);//初期位置に戻す
		devilfoochest4.SetActive(false);//非表示にさせる
		devilfoochest4.transform.position=new Vector3(0,0,0);//初期位置に戻す
		devilfoochest4.SetActive(false);//非表示にさせる
		devilfoochest4.transform.position=new Vector3(0,0,0);//初期位置に戻す
		// Hits 1 to 5 show devilfoochest3, then devilfoochest4, then devilfoochest1 three times.
		// The fifth hit sets the count to -1, so the sixth reads 0 and shows devilfoochest2, and
		// the cycle repeats from there.
		if(devilfoodamage == 0 ){//ダメージ判断
			devilfoochest2.SetActive(true);//胸のオブジェクトを変化させる
		}else if(devilfoodamage == 1){
			devilfoochest3.SetActive(true);//胸のオブジェクトを変化させる
		}else if(devilfoodamage == 2){
			devilfoochest4.SetActive(true);//胸のオブジェクトを変化させる
		}else if(devilfoodamage == 3){
			devilfoochest1.SetActive(true);//胸のオブジェクトを変化させる
		}else if(devilfoodamage == 4){
			devilfoochest1.SetActive(true);
		}else if(devilfoodamage == 5){
			devilfoochest1.SetActive(true);
			devilfoodamage =-1;
		}
	}
}
