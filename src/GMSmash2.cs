/*
 * Runs one brick-breaking round. Update drains a countdown, refreshes the HUD texts, and ends the
 * round by time or, in endless mode, by lives. Callers report pickups and hits through GetCandy1,
 * the item methods, DestroyBrick and LoseLife. CheckGameOver swaps in a random brick layout once
 * bricks runs out, and the other public methods back buttons that show windows, pause, or load
 * scenes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GMSmash2 : MonoBehaviour {
	public static GMSmash2 instance=null;//自分自身に保存

	/// <summary>
	/// The first manager becomes instance, and later copies destroy their whole GameObject. Unity's
	/// == treats a destroyed manager as null, so after a scene load the new one takes over.
	/// timeScale is reset here because the slow-motion and pause values set below carry over
	/// between scenes.
	/// </summary>
	void Awake(){
		if(instance == null){
			instance = this;	
		}else if (instance != this){
			Destroy(gameObject);
		}
		Time.timeScale=1;
	}
	public int bricks=50;//ブロック
	public int candy1 = 10;//スタート時の残りアメの数
	public int candy2;//スコア
	public int lives = 3;//自機
	public float countdown = 40;//40秒カウントダウン
	private int candy3;//アメ
	private int penalty;//減点
	public float manpukuscore;//カウントダウン+アメ
	public GameObject[] bricksPrefabs;//ブロック
	public GameObject remaincandy;//残りアメの数
	public GameObject countdowntext;//カウントダウン
	public GameObject manpukutext;//全スコア
	public GameObject nextstagewindow;//ステージクリア画面
	public GameObject timeupwindow;//ゲームオーバー画面
	public GameObject posewindow;//ポーズ画面
	public GameObject Deathwindow;//死んだ画面
	public GameObject livestext;//自分自身のステータス
	public GameObject typhoonbutton;
	public GameObject Paddle;
	public GameObject Ball;
	public GameObject yellowBall;
	public GameObject rightbutton;
	public GameObject leftbutton;
	public GameObject muteki;
	public bool poseflag;
	public bool timeflag;
	public bool ballpeneflag;//ボール貫通
	public bool nomalflag = true;//持ち時間が切れた時エンドレスモードも切れる
	private GameObject clonebricks;//生成したブロック
	private int number;//ブロックの番号
	void Start () {
		Screen.orientation=ScreenOrientation.Landscape;//横に固定
		Application.targetFrameRate = 30;//FPSを30に制限
		Setup();//最初のブロック
		number = UnityEngine.Random.Range(0,bricksPrefabs.Length);//次用のブロックの場所
	}
	
	void Update () {
		// Recomputed every frame from candy2 and countdown, less the 10 points LoseLife takes per life.
		manpukuscore = candy2+countdown-penalty;//マンプクスコアをキャンディーとタイムに設定
		if(timeflag){//ゲームスタートが押されたら
			countdown -= Time.deltaTime;//時間を減らす
		}
		// countdown stays negative, so Timeup is queued again on every later frame. Invoke delays
		// follow scaled time, so 0.1 seconds at timeScale 0.2 is about 0.5 real seconds.
		if(countdown < 0){//カウントダウンがゼロになったら
			timeflag=false;//カウンントダウンを止める
			if(nomalflag){
				Time.timeScale=0.2f;//スローにする
				Invoke("Timeup",0.1f);//タイムアップになる
			}
		}
		// In endless mode the timer running out ends nothing; the round ends only when lives
		// reaches exactly 0.
		if(!nomalflag&&lives == 0){//エンドレスのライフが０になったら
			death();//ゲームオーバー
			Time.timeScale=0.2f;//スローにする
		}
		// The cast truncates toward zero, so 39.7 shows 39 and -0.5 shows 0.
		countdowntext.gameObject.GetComponent<Text>().text = ((int)countdown).ToString();//Updateで常にカウントダウンのタイムを表示させる
		remaincandy.gameObject.GetComponent<Text>().text = ("×"+candy1.ToString());//Updateで常に残りアメの数を表示させる
		manpukutext.gameObject.GetComponent<Text>().text = ("×"+candy2.ToString());//Updateで常にスコアを表示させる
		livestext.gameObject.GetComponent<Text>().text = ("×"+lives.ToString());//Updateで常に自分の情報を表示させる
	}
	/// <summary>
	/// candy1 counts the candies still needed and stops at 0. With the default of 10, the tenth
	/// pickup opens the clear window, and any later pickup schedules it again while candy1 stays 0.
	/// Every 100th candy grants a life.
	/// </summary>
	public void GetCandy1(){
		candy2++;//スコア＋１
		candy3++;//アメ＋１
		if(candy1 >= 1){
			candy1--;//アメ　-１
		}
		if(candy1 == 0){//アメが０になったら
			Time.timeScale=0.2f;//スロー
			Invoke("popCandywindow",0.1f);//0.1秒後ステージクリア
		
		}
		if(candy3 == 100){//アメが100個溜まったら
			lives++;//エンドレス　自分　＋１
			candy3 =0;//アメを０に戻す
			
		}
	}
	
	public void Getitem1(){
		
		GetCandy1();//アイテム１
		Instantiate(yellowBall,transform.position,Quaternion.identity);//黄色いボールを生成
	}
	/// <summary>
	/// muteki is hidden again after 10 seconds of scaled time. Getitem3 leaves it on, and nothing
	/// in this class sets ballpeneflag back to false.
	/// </summary>
	public void Getitem2(){
		GetCandy1();
		muteki.SetActive(true);//自分を１０秒間点滅させる
		Invoke("removeGetitem2",10);//１０秒後に消す
	}
	public void Getitem3(){
		GetCandy1();
		muteki.SetActive(true);//自分を点滅させる
		ballpeneflag=true;//ボール貫通
	}
	public void removeGetitem2(){
		muteki.SetActive(false);//自分の点滅を解く
	}


	/// <summary>
	/// Start calls this while number still has its default of 0, so the first layout is always
	/// bricksPrefabs[0]. The number drawn after that is replaced by CheckGameOver before it is
	/// used.
	/// </summary>
	public void Setup(){
		clonebricks = Instantiate(bricksPrefabs[number],transform.position,Quaternion.identity);//ブロックを生成
	}
	void CheckGameOver(){//ブロックを判断
		if(bricks<1){//減らしていって１まできたら
			Destroy(clonebricks);//プレハブを消す
			// Random.Range with ints excludes the upper bound, so any prefab index can come up. An
			// index above 12 matches no branch and leaves bricks below 1, so the next DestroyBrick
			// or LoseLife call replaces the layout again.
			number = UnityEngine.Random.Range(0,bricksPrefabs.Length);//次のブロックをランダムにきめる
			clonebricks = Instantiate(bricksPrefabs[number],transform.position, Quaternion.identity);//ブロックを生成
			if(number == 0){
				bricks = 25;
			}else if(number == 1){
				bricks = 20;
			}else if(number == 2){
				bricks = 24;
			}else if(number == 3){
				bricks = 24;
			}else if(number == 4){
				bricks = 24;
			}else if(number == 5){
				bricks = 24;
			}else if(number == 6){
				bricks = 35;
			}else if(number == 7){
				bricks = 50;
			}else if(number == 8){
				bricks = 30;
			}else if(number == 9){
				bricks = 30;
			}else if(number == 10){
				bricks = 30;
			}else if(number == 11){
				bricks = 30;
			}else if(number == 12){
				bricks = 15;
			}
		}
	}
	public void Reset(){//ゲームスタートに戻る
		SceneManager.LoadScene("GameTitle");
	}
	public void Retry(){//ゲームを再挑戦
		SceneManager.LoadScene("Endless");
	}
	public void Gamestart(){//ゲームスタートを押したら
		if(countdown > 0){//カウントダウンが生じていれば
			timeflag=true;//カウントダウンを動かす
		}
	}
	public void EndlessCount(){
		nomalflag=false;//false
	}
	/// <summary>
	/// Each lost life takes 10 points off Update's score: with candy2 at 5 and countdown at 30.4,
	/// one lost life gives 25.4. CheckGameOver swaps the layout here only if bricks is already
	/// below 1.
	/// </summary>
	public void LoseLife(){//自機が死んだら
		lives--;//-１
		foreach(cloneBall clone in FindObjectsOfType<cloneBall>()){Destroy(clone.gameObject);}//黄色いボールを消す
		penalty +=10;//10点くらう
		CheckGameOver();
	}
	public void DestroyBrick(){
		bricks--;//-１
		CheckGameOver();
	}
	public void popCandywindow(){//アメ１が０になったら
		nextstagewindow.SetActive(true);//ステージクリアを表示させる
		remaincandy.SetActive(false);//残りアメを非表示にさせる
		countdowntext.SetActive(false);//カウントダウンを非表示にさせる
		typhoonbutton.SetActive(false);//タイフーンを非表示にさせる
		rightbutton.SetActive(false);//右矢印を非表示にさせる
		leftbutton.SetActive(false);//左矢印を非表示にさせる
		Destroy(this.Ball);//ボールを消す
	}
	public void Timeup(){//カウントダウンが０になったら
		timeupwindow.SetActive(true);//タイムアップを表示させる
		remaincandy.SetActive(false);
		countdowntext.SetActive(false);
		typhoonbutton.SetActive(false);
		rightbutton.SetActive(false);
		leftbutton.SetActive(false);
		Destroy(this.Ball);
	}
	public void death(){//エンドレスで自分が死んだら
		Deathwindow.SetActive(true);//デスウィンドウを表示させる
		remaincandy.SetActive(false);
		countdowntext.SetActive(false);
		typhoonbutton.SetActive(false);
		rightbutton.SetActive(false);
		leftbutton.SetActive(false);
		Destroy(this.Ball);//ボールを消す
	}
	
	
	/// <summary>
	/// At timeScale 0, Time.deltaTime is 0, so the countdown stops and pending Invoke calls wait
	/// until removepose restores 1.
	/// </summary>
	public void pose(){//ポーズをしたら
		posewindow.SetActive(true);//ポーズ画面を表示させる
		Time.timeScale=0;//時間を止める
		remaincandy.SetActive(false);
		countdowntext.SetActive(false);
		typhoonbutton.SetActive(false);
		rightbutton.SetActive(false);
		leftbutton.SetActive(false);
	}
	public void removepose(){//ポーズボタンを押した時
		posewindow.SetActive(false);//ポーズ画面を非表示にさせる
		Time.timeScale=1;//Time元に戻す
		remaincandy.SetActive(true);
		countdowntext.SetActive(true);
		typhoonbutton.SetActive(true);
		rightbutton.SetActive(true);
		leftbutton.SetActive(true);
	}
	public void Endless(){//エンドレスモードに移動
		SceneManager.LoadScene("Endless");
	}
	public void Stage1(){//ステージ１にいく
		SceneManager.LoadScene("stage1");
	}
	public void Stage2(){//ステージ2にいく
		SceneManager.LoadScene("stage2");
	}
	public void Stage3(){//ステージ3にいく
		SceneManager.LoadScene("stage3");
	}
	public void Stage4(){//ステージ4にいく
		SceneManager.LoadScene("stage4");
	}
	public void Stage5(){//ステージ5にいく
		SceneManager.LoadScene("stage5");
	}
	public void Title(){//ゲームスタート画面に戻る
		SceneManager.LoadScene("GameTitle");
	}
	/// <summary>
	/// Switches back to portrait because Start locked the game to landscape.
	/// </summary>
	public void menu(){//メニュー画面にいく
		Screen.orientation=ScreenOrientation.Portrait;
		SceneManager.LoadScene("menu");
	}
}
