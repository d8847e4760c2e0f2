/*
 * Drives a first-run tutorial while the PlayerPrefs key "Init" is absent. Each NextWindow call
 * slides the ScrollSystem panel 600 units left. EndTutorial shrinks EndNode toward zero, then
 * hides this object and writes "Init" so the tutorial doesn't run again. TutorialStart must run
 * first to find the objects both animations move.
 */
using UnityEngine;

public class NextButton : MonoBehaviour
{
    GameObject Scroll;
    GameObject EndNode;
    Vector3 Beforeposition;
    Vector3 Afterposition;
    /// <summary>
    /// Interpolation factor; it grows by 6 per second, so a slide completes in about a sixth of a
    /// second, and Lerp clamps it once it passes 1.
    /// </summary>
    float poprate;
    bool Min = false;              //ゲーム終了時にサイズを小さくするフラグ
    private const int FirstOn = 0;

    // Use this for initialization
    void Start()
    {
        if (!PlayerPrefs.HasKey("Init"))
        {
            TutorialStart();
        }
    }


    // Update is called once per frame
    void Update()
    {
        if (!PlayerPrefs.HasKey("Init"))
        {

            //関数NextWindowが呼ばれたらポップさせる
            /*--ウィンドウのポップさせる準備-----------*/
            poprate += Time.deltaTime * 6f;

            //最後のチュートリアルボードが閉じるときにサイズを小さくする
            if (!Min)  //通常時
            {
                Scroll.transform.localPosition = Vector3.Lerp(Beforeposition, Afterposition, poprate);
            }
            else      //最後のチュートリアルボードが閉じるとき
            {
                EndNode.transform.localScale = Vector3.Lerp(Beforeposition, Afterposition, poprate);

                // The shrink reaches its target at 1; waiting for 1.5 holds the tiny node for
                // roughly another twelfth of a second before the tutorial is hidden and saved.
                if (poprate >= 1.5f)    //ポップの完了
                {
                    gameObject.SetActive(false);
                    SaveEndTutorial();
                }
            }
        }
    }


    //チュートリアルを終えたことをセーブ
    private void SaveEndTutorial()
    {
        PlayerPrefs.SetInt("Init", 1);
    }


    public void TutorialStart()
    {
        //オブジェクトを所得
        //--ウィンドウ関係-------
        Scroll = GameObject.Find("ScrollSystem");
        EndNode = GameObject.Find("ScrollSystem/EndNode");

        //ポップする位置を一時保存
        Beforeposition = Scroll.transform.localPosition;
        // Equal start and end make the Lerp in Update a no-op until NextWindow sets a real target.
        Afterposition = Beforeposition;

    }


    //次のボタンを押したとき呼ぶ
    //次のウィンドウをポップさせる
    public void NextWindow()
    {
        poprate = 0;
        //ポップする位置を一時保存
        Beforeposition = Scroll.transform.localPosition;
        Afterposition = new Vector3(Scroll.transform.localPosition.x + -600f, 0f, 0f);
    }

    //チュートリアルが終了したことを知らせる
    public void EndTutorial()
    {
        Min = true; //サイズを縮小するフラグをアクティブに
        poprate = 0;
        //ポップする位置を一時保存
        Beforeposition = EndNode.transform.localScale;
        Afterposition = new Vector3(0.01f, 0.01f, 0.01f);
    }
}
