/*
 * Fills the shop introduction screen from the CSV row at BtnGenerator.BtnNumber: title,
 * introduction, menu, address and phone text, plus an image loaded from Resources.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ShopIntroductionOutput : MonoBehaviour {

    public Image ShopImage;
    public Sprite ShopImage2;
    int DaySwitch;

    // Use this for initialization
    void Awake () {

    }
	
	void Start () {

        Text TitleBarText    = GameObject.Find("Canvas/TitleBar/TitleText").GetComponent<Text>();
        Text IntroductionText= GameObject.Find("Canvas/Introduction/Content/IntroductionText/Text").GetComponent<Text>();
        Text MenuText        = GameObject.Find("Canvas/Introduction/Content/MenuText/Text").GetComponent<Text>();
        Text AdressText      = GameObject.Find("Canvas/Introduction/Content/AdressText/Text").GetComponent<Text>();
        Text TELText         = GameObject.Find("Canvas/Introduction/Content/TELText/Text").GetComponent<Text>();

        ShopImage = GameObject.Find("Canvas/ShopImage").GetComponent<Image>();

        // csvType "1" adds no offset to the image number and "2" adds 2, so shop 3 loads
        // ShopImages/Day1/5; any other value leaves DaySwitch at 0.
        if (CSVReader.csvType == "1")
        {
            DaySwitch = 0;
        }
        else if(CSVReader.csvType == "2")
        {
            DaySwitch = 2;
        }

        ShopImage2 = Resources.Load("ShopImages/Day1/" + (BtnGenerator.BtnNumber + DaySwitch), typeof(Sprite)) as Sprite;

        ShopImage.sprite = ShopImage2;

        // Columns used: 1 title, 5 introduction, 8 menu, 9 address, 10 phone, so every row needs
        // at least 11 cells.
        TitleBarText.text = CSVReader.csvDatas[BtnGenerator.BtnNumber][1];
        IntroductionText.text = CSVReader.csvDatas[BtnGenerator.BtnNumber][5];
        MenuText.text = CSVReader.csvDatas[BtnGenerator.BtnNumber][8];
        AdressText.text = CSVReader.csvDatas[BtnGenerator.BtnNumber][9];
        TELText.text = CSVReader.csvDatas[BtnGenerator.BtnNumber][10];
    }

    // Update is called once per frame
    void Update() {
    }

}
