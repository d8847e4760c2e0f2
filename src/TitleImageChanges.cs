/*
 * Cycles a title image. After 5 seconds it fades out over 2.5 seconds and swaps to a random sprite
 * from Resources. It then fades back in over 2.5 seconds and restarts the 5-second wait.
 */
using UnityEngine;
using UnityEngine.UI;

public class TitleImageChanges : MonoBehaviour {

    float FadeTimer = 0;
    float ColorTimer = 0;
    float red, green, blue;

    private bool FadeIn = false;

    Color before, after;

    Sprite nextImage;
    int RandomImageNumber = 1;
    // Use this for initialization
    void Start () {
        // before is opaque white and after is fully transparent, so ColorTimer from 0 to 1 maps
        // straight onto a fade-out; white leaves the sprite's own colours unchanged.
        before = new Color(1, 1, 1, 1);
        after = new Color(1, 1, 1, 0);
    }
	
	// Update is called once per frame
	void Update () {
        FadeTimer += Time.deltaTime;

        //指定時間立別変更する
        if (!FadeIn && FadeTimer >= 5)
        {
            //画像を変更
            FadeOutImage();
        }
        else if(FadeIn)
        {
            FadeInImage();
        }
    }

    void FadeOutImage()
    {
        //α値
        ColorTimer +=  Time.deltaTime * 0.4f;
        //α値を指定範囲で増減更新する（徐々に薄くする）
        GetComponent<Image>().color = Color.Lerp(before, after, ColorTimer);

        //指定した値に達したら
        if (ColorTimer >= 1)
        {
            //画像を変更
            ChangeImagefunction();
            FadeIn = true;
        }
    }

    void FadeInImage()
    {
        //α値
        ColorTimer -= Time.deltaTime * 0.4f;
        //α値を指定範囲で増減更新する（徐々に濃くする）
        GetComponent<Image>().color = Color.Lerp(before, after, ColorTimer);

        if(ColorTimer <= 0)
        {
            //秒数リセット
            FadeTimer = 0;
            FadeIn = false;
        }
    }
    //ランダムでイメージ変更
    void ChangeImagefunction()
    {
        //乱数
        RandomImageNumber = Random.Range(1, 10);
        //新しい画像を読み込む
        nextImage = Resources.Load("FadeImage/Tfade" + RandomImageNumber, typeof(Sprite)) as Sprite;
        //次に表示する画像を読み込、変更
        gameObject.GetComponent<Image>().sprite = nextImage;
    }
}
