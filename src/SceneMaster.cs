/*
 * Handles button-driven scene changes. Each public handler records the current scene in a ten-slot
 * ring of back history, sets the static NextSceneName and calls TransCheck. TransCheck either
 * loads directly or, when TransBool is set, spawns a loading UI and loads asynchronously with a
 * progress bar. BackScene walks the ring backwards. The history and target name are static, so
 * they outlive any one scene and instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;


    public class SceneMaster : MonoBehaviour
{
    public string IntroductionName;

    //BGM用----
    private static string[] BackSceneName = new string[10];
    private static int BackSceneCount = 0;

    //ローディング用----
    //ローディングUI
    RectTransform LoadUI = null;
    Slider ProgressBar;
    //読込んだデータの保管領域
    ResourceRequest resReq = null;
    AsyncOperation async = null;

    public static string NextSceneName = "";
    /// <summary>
    /// When true, TransCheck goes through the asynchronous loading screen; when false, it calls
    /// LoadScene straight away.
    /// </summary>
    public static bool TransBool = true;

    //--------------------botton-----------------------
    private void TransCheck()
    {
        //ロードUIを有効化
        if (TransBool)
        {
            NextScene();
        }
        else
        {
            //そのまま遷移
            SceneManager.LoadScene(NextSceneName);
        }

    }
    //home
    public void Home()
    {
        BackScenefunction();

        NextSceneName = "main";

        TransCheck();

        //画面を縦に

        Screen.orientation = ScreenOrientation.Portrait;
    }
    //ホーム画面からゲーム開始
    public void FooSmash3()
    {
        BackScenefunction();

        NextSceneName = "F3GameTitle";

        TransCheck();

        Screen.orientation = ScreenOrientation.LandscapeLeft;
    }

    /// <summary>
    /// Loads directly and skips TransCheck, so no loading UI appears even when TransBool is true.
    /// </summary>
    public void FooSmash3Stage1()
    {
        BackScenefunction();

        NextSceneName = "F3Stage1";

        SceneManager.LoadScene(NextSceneName);
    }
    //ホーム画面からゲーム開始
    public void FooSmash2()
    {
        BackScenefunction();

        NextSceneName = "GameTitle";

        TransCheck();

        Screen.orientation = ScreenOrientation.LandscapeLeft;
    }


    public void ChangeCsv()
    {
        BackScenefunction();

        if (CSVReader.NodeLayOutBool)
        {
            NextSceneName = "ShopList2";
        }
        else
        {
            NextSceneName = "ShopList1";

        }

        TransCheck();
    }

    //MAP
    public void Map()
    {
    }

    //Menu
    public void Menu()
    {
        BackScenefunction();
        if (CSVReader.NodeLayOutBool)
        {
            NextSceneName = "ShopList2";
        }
        else
        {
            NextSceneName = "ShopList1";
        }
        TransCheck();
    }

    //ContentSelect
    public void ContentSelect()
    {
        BackScenefunction();

        NextSceneName = "ContentSelect";
        TransCheck();
    }
    //AR
    public void AR()
    {
        BackScenefunction();
        NextSceneName = "AR";
        TransCheck();
    }

    //SNS
    public void SNS()
    {

    }

    //ショップ紹介
    public void ShopIntroduction(GameObject obj)
    {
        BackScenefunction();
        NextSceneName = "ShopIntroduction";
        TransCheck();
    }


    public void BackScene()
    {
        // Reads the scene saved most recently, then steps the index back so the next call returns
        // the one before it; below 0 it wraps to 9, as the ring does. An empty slot leaves Back idle.
        if (BackSceneName[BackSceneCount] == null)
        {
            return;
        }
        NextSceneName = BackSceneName[BackSceneCount];
        TransCheck();
        BackSceneCount--;
        if (BackSceneCount < 0)
        {
            BackSceneCount = 9;
        }
    }

    public void BackScenefunction()
    {
        // Advances before writing, so BackSceneCount always points at the slot just written; after
        // ten pushes it wraps to 0 and overwrites the oldest entry.
        BackSceneCount++;
        if (BackSceneCount >= 10)
        {
            BackSceneCount = 0;
        }

        BackSceneName[BackSceneCount] = SceneManager.GetActiveScene().name;
    }

    //ロードシーン----------------------------------------
    public void NextScene()
    {
        //ロードUIを準備
        LoadUI = Resources.Load("prefab/LoadUI", typeof(RectTransform)) as RectTransform;
        //同じものを作成
        LoadUI = Instantiate(LoadUI);
        //親を設定(Canvasに親子付け)
        LoadUI.SetParent(GameObject.Find("Canvas").transform, false);

        //プログレスバーを取得
        ProgressBar = FindObjectOfType<Slider>();

        //読み込みをスタート
        StartCoroutine("LoadData");
    }


    private IEnumerator LoadData()
    {
        //新しいシーンのローディング
        //シーン名は、各ボタンに振り分けた物を参照するようにする
        async = SceneManager.LoadSceneAsync(NextSceneName);

        //アセットのロードが終わってもフックする
        async.allowSceneActivation = false;

        //アセットのローディング
        //Path to asset must be relative to any Resources folder.
        resReq = Resources.LoadAsync<Sprite>("");

        //ロードUIの準備が終わったらフェードイン開始
        StartCoroutine("FadeInLoadUI");

        //ローディング終了まで待機---------
        while (async.progress < 0.9f)
        {
            //アセットの読込み度合いをプログレスバーに反映
            ProgressBar.value = async.progress;

            //1フレーム飛ばす
            yield return new WaitForEndOfFrame();
        }
        //アセットのロードが０．９までで止まる

        //アセットをロードさせることで、シーンロード完了にする
        ProgressBar.value = 1;

        // Shows the full bar for half a second before the new scene replaces this one.
        yield return new WaitForSeconds(0.5f);

        //フォーカスをシーンロード終了に戻す
        async.allowSceneActivation = true;
    }
    //ロードUIのフェードイン
    private IEnumerator FadeInLoadUI()
    {
        float time = 0f;
        //ロードUIを薄っすら
        while (time < 1)
        {
            // Fill grows 0.07 per step, so it takes 15 steps of at least 0.01 s each; the last
            // step sets about 1.05, which Image clamps to 1.
            time += 0.07f;
            LoadUI.GetComponent<Image>().fillAmount = time;
            yield return new WaitForSeconds(0.01f);
        }
    }
}
