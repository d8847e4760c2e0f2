/*
 * Slides this window 350 units left into view on PopWindow and back on HideWindow, and shows the
 * ReturnButton only while the window is out.
 */
using UnityEngine;

public class SearchWindow : MonoBehaviour {

    GameObject ReturnBtn;

    Vector3 hideposition;    //隠れている位置
    Vector3 popposition;     //出現している位置


    bool Play;              //ポップさせるフラグ
    bool Hide;              //隠すフラグ
    float poprate;            //ポップのレート

    void Awake()
    {
        // The button is found before it is hidden, because GameObject.Find doesn't return inactive
        // objects.
        ReturnBtn = GameObject.Find("ReturnButton");
        ReturnBtn.SetActive(false);
    }
    // Use this for initialization
    void Start () {
        // The placement at Start counts as the hidden position; the shown position also sets Y and
        // Z to 0.
        hideposition = transform.localPosition;
        popposition = new Vector3(transform.localPosition.x + -350, 0f, 0f);
    }
	
	// Update is called once per frame
	void Update () {
        //レートを足す
        poprate += Time.deltaTime * 6;

        //ポップ
        if (Play)
        {
            transform.localPosition = Vector3.Lerp(hideposition, popposition, poprate);
        }
        else if(Hide)
        {
            transform.localPosition = Vector3.Lerp(popposition, hideposition, poprate); 
        }
    }

    public void PopWindow()
    {
        //レート初期化
        poprate = 0;
        //ポップさせるフラグオン
        Play = true;
        //隠すフラグオフ
        Hide = false;

        ReturnBtn.SetActive(true);
    }

    public void HideWindow()
    {
        //レート初期化
        poprate = 0;
        //隠すフラグオン
        Hide = true;
        //ポップさせるフラグオフ
        Play = false;

        ReturnBtn.SetActive(false);
    }
}
