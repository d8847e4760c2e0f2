/*
 * Shows or hides the shop's Twitter and Facebook buttons and opens web pages: fixed official pages
 * picked by index, or the selected shop's own pages read from the CSV row chosen by
 * BtnGenerator.BtnNumber.
 */
using UnityEngine;
using UnityEngine.UI;

public class LinkPage : MonoBehaviour {


    private string[] BazaruOfficialLink = new string[] {
        "http://market-event.example/", "https://twitter.com/example_mascot", "https://ja-jp.facebook.com/example-market-page/", "https://lab.example/market/"
    };

    GameObject TwitterButton;
    GameObject FBButton;

    // Use this for initialization
    void Start () {
        TwitterButton = GameObject.Find("Twitter");

        FBButton = GameObject.Find("FB");

        // Columns 6 and 7 of the selected row hold the shop's Twitter and Facebook addresses; an
        // empty cell hides the matching button, so that link can't be pressed.
        if (CSVReader.csvDatas[BtnGenerator.BtnNumber][6] == string.Empty)
        {
            TwitterButton.SetActive(false);
        }
        if (CSVReader.csvDatas[BtnGenerator.BtnNumber][7] == string.Empty)
        {
            FBButton.SetActive(false);
        }


    }

    public void OpenLinkWeb(int BtnNum)
    {
        Application.OpenURL(BazaruOfficialLink[BtnNum]);
    }

    public void OpenLinkShopTwitter()
    {
        Application.OpenURL(CSVReader.csvDatas[BtnGenerator.BtnNumber][6]);
    }
    public void OpenLinkShopFB()
    {
        Application.OpenURL(CSVReader.csvDatas[BtnGenerator.BtnNumber][7]);
    }

}
