/*
 * Drives the player character. UI button flags or the A and D keys slide it along x and tilt it,
 * and the button or W fires a typhoon prefab behind a shared one-second cooldown. A trigger
 * contact with Ball costs a life through GMSmash2.instance and respawns both after 2 seconds.
 * Contacts with item1, candy1 and item2 are passed to the GMSmash2 on the GM object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Paddle : MonoBehaviour {
	
	public float paddleSpeed = 1f;//自機のスピード
	public GameObject Ball;//自機がアタタタするときボールデータが残ったまんまだとまたぶつかったら自機がやられてしまうので
	public GameObject hoo;//台詞
	private Animator anim;//アニメーション
	private AnimatorStateInfo currentBaseState;//アニメーション
	public GameObject typhoon;//遠距離攻撃のプレハブ
	public GameObject deathParticles;//死んだ時エフェクトが出るプレハブ
	private GameObject director;
	public bool rightFlag;//右ボタンを押した時の表現
	public bool leftFlag;//左ボタンを押した時の表現
	public bool typhoonFlag;//攻撃ボタン
	/// <summary>
	/// Starting at 1 makes the first shot available at once.
	/// </summary>
	private float typhoontimer =1;//タイフーンのクールタイム


 	void Start () {
		director=GameObject.Find("GM");
		anim =GetComponent<Animator>();//Animatorをスクリプトで使えるようにする
	}

	/// <summary>
	/// Each movement path shifts 0.25 units per frame without using Time.deltaTime. At the 30 fps
	/// that GMSmash2 requests, this is about 7.5 units per second, and a held flag plus a held key
	/// moves 0.5 per frame.
	/// </summary>
	void Update () {
		if(rightFlag){//右ボタンを押した時
			Vector3 pos =this.transform.position;//座標時間を作る
			pos.x=this.transform.position.x + 0.25f;//押したときの座標割り出し
			pos.x=Mathf.Clamp(pos.x,-13.5f,13.5f);//座標を固定
			// Rebuilding the vector pins y to -6.5 and z to 0, whatever the current position.
			pos = new Vector3(pos.x,-6.5f,0f);//自機の座標に加える
			this.transform.rotation=Quaternion.Euler(0,-60,0);//自機を横に移動しているように見せかける
			this.transform.position=pos;//自機の場所をもとに戻す
		}
		if(leftFlag){//左ボタンを押した時
			Vector3 pos =this.transform.position;//座標時間を作る
			pos.x=this.transform.position.x - 0.25f;//押したときの座標割り出し
			pos.x=Mathf.Clamp(pos.x,-13.5f,13.5f);//座標を固定
			pos = new Vector3(pos.x,-6.5f,0f);//自機の座標に加える
			this.transform.rotation=Quaternion.Euler(0,60,0);//自機を横に移動しているように見せかける
			this.transform.position=pos;//自機の場所をもとに戻す
		}
		// The button holds typhoonFlag for 0.8 seconds, which is shorter than the 1-second
		// cooldown, so one press fires once.
		if(typhoonFlag && typhoontimer >=1){//攻撃ボタンとクールタイムの重ね技
			Instantiate(typhoon,this.transform.position,Quaternion.identity);//プレハブの生成
			typhoontimer=0;
		}
		if(Input.GetKey(KeyCode.D)){//キーボードのdを押したとき
			Vector3 pos =this.transform.position;//座標時間を作る
			pos.x=this.transform.position.x + 0.25f;//押したときの座標割り出し
			pos.x=Mathf.Clamp(pos.x,-13.5f,13.5f);//座標を固定
			pos = new Vector3(pos.x,-6.5f,0f);//自機の座標に加える
			this.transform.position=pos;//自機の場所をもとに戻す
			this.transform.rotation=Quaternion.Euler(0,-60,0);//自機を横に移動しているように見せかける
			
		}
        if(Input.GetKey(KeyCode.A)){//キーボードのaを押したとき
			Vector3 pos =this.transform.position;//座標時間を作る
			pos.x=this.transform.position.x - 0.25f;//押したときの座標割り出し
			pos.x=Mathf.Clamp(pos.x,-13.5f,13.5f);//座標を固定
			pos = new Vector3(pos.x,-6.5f,0f);//自機の座標に加える
			this.transform.position=pos;//自機の場所をもとに戻す
			this.transform.rotation=Quaternion.Euler(0,60,0);//自機を横に移動しているように見せかける
		}
		if(Input.GetKeyUp(KeyCode.D)){//キーボードのdから離したとき
			this.transform.rotation=Quaternion.Euler(0,0,0);//回転をもとに戻す
		}
        if(Input.GetKeyUp(KeyCode.A)){//キーボードのaから離したとき
			this.transform.rotation=Quaternion.Euler(0,0,0);//回転をもとに戻す
		}
		typhoontimer += Time.deltaTime;//time.deltaTimeで時間を加算させる
		// W shares typhoontimer with the button, so the two together fire at most once per second.
		if(Input.GetKey(KeyCode.W) && typhoontimer >=1){//wのキーを押せたときとクールタイム
			Instantiate(typhoon,this.transform.position,Quaternion.identity);//プレハブの生成
			typhoontimer =0;
		}
	}
	public void right(){//ボタンスクリプト
		if(!leftFlag){//左ボタンを押していなかったら
		rightFlag=true;//右ボタンを押しているか
		anim.SetBool("walk",true);//アニメーション再開
		}
	}
	public void rightUp(){
		rightFlag=false;//追加終わり
		this.transform.rotation=Quaternion.Euler(0,0,0);//左右の傾き最終終わり
		anim.SetBool("walk",false);//アニメーション終了
	}
	public void left(){
		// Unlike right, left also refuses to start while typhoonFlag is set.
		if(!rightFlag && !typhoonFlag){//右ボタンと攻撃ボタンを押していなかったら
		leftFlag=true;//左ボタンフラグ
		anim.SetBool("walk",true);//アニメーション再開
		}
	}
	public void leftUp(){
		leftFlag=false;
		this.transform.rotation=Quaternion.Euler(0,0,0);//左右の傾き最終終わり
		anim.SetBool("walk",false);//アニメーション終了
	}
	public void typhoonbutton(){//攻撃ボタン
		typhoonFlag=true;//typhoonをしているか
		// Each press queues its own reset, so a second press within 0.8 seconds is cut short by
		// the first press's reset.
		Invoke("typhoonUpbutton",0.8f);//0.8秒後一回攻撃終了
	}
	public void typhoonUpbutton(){
		typhoonFlag=false;//終了
	}
	void OnTriggerEnter(Collider col) {
        if (col.gameObject.tag == "Ball") {//ボールと当たったら
            GMSmash2.instance.LoseLife();//マスターのロスライフ計算 ライフ→　ー１
            Instantiate(deathParticles, this.transform.position, Quaternion.identity);//エフェクト生成
            this.Ball.SetActive(false);//ボールを非表示にする
            gameObject.SetActive(false);//自分を非表示にする
			Invoke("ReSpone",2);//２秒後リスポーン
        }
		if(col.gameObject.tag == "item1"){//緑
			director.GetComponent<GMSmash2>().Getitem1();
		}
		if(col.gameObject.tag == "candy1"){//桃
			director.GetComponent<GMSmash2>().GetCandy1();
		}
		if(col.gameObject.tag == "item2"){//青
			director.GetComponent<GMSmash2>().Getitem2();
		}
    }
	private void ReSpone(){//リスポーン
		// Puts the paddle back at x 0 on its fixed row and the ball at (10, 0, 0), then
		// reactivates both.
		transform.position=new Vector3(0,-6.5f,0);//自機
		Ball.transform.position=new Vector3(10,0,0);//ボール 
		gameObject.SetActive(true);
		Ball.SetActive(true);
	}
}
