/*
 * Builds one shop button under this object for each CSV data row, after putting row 0's first
 * field into the title text. CSVReader.NodeLayOutBool chooses the layout: either one column of
 * Node prefabs, or rows of two HorizontalNode buttons inside VerticalNode containers.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnGenerator : MonoBehaviour {

	RectTransform VerticalNode;
    RectTransform HorizontalNode;
    RectTransform item;
	GameObject canvas;
	Button button;
    Image[] ShopImage=new Image[2];
	SceneMaster Transmethod;
	/// <summary>
	/// Because it is static, the last clicked row index outlives this component and survives scene
	/// loads.
	/// </summary>
	public static int BtnNumber;
	static string WhatImagefolda;

		
	void Start () {
		Text TitleText= GameObject.Find("Canvas/Title/TitleText").GetComponent<Text> ();
		TitleText.text=CSVReader.csvDatas[0][0];
		canvas=GameObject.Find("Canvas");

		Transmethod = GetComponent<SceneMaster> ();
		if(!CSVReader.NodeLayOutBool){
			OneLineButtonGenerate();
		}else if(CSVReader.NodeLayOutBool){
			TwoLineButtonGenerate();
		}
	}

	void OneLineButtonGenerate(){
		VerticalNode = Resources.Load("prefab/Node", typeof(RectTransform)) as RectTransform;
		ShopImage = VerticalNode.GetComponentsInChildren<Image>();
		Text SubText= VerticalNode.GetComponentInChildren<Text> ();
		// Row 0 is the title, so data rows start at 1. The prefab itself is given the row's sprite
		// and text before Instantiate, so each clone copies them. The sprite path is ShopImages/
		// plus csvName, the digit 1, a slash and the row's first field.
		for (int fooLoop=1; fooLoop<CSVReader.csvDatas.Count; fooLoop++) { 
			Sprite NextImage = Resources.Load("ShopImages/"+CSVReader.csvName+1+"/"+CSVReader.csvDatas[fooLoop][0], typeof(Sprite)) as Sprite;
			ShopImage[1].sprite=NextImage;
			SubText.text=CSVReader.csvDatas[fooLoop][1];
			item = Instantiate(VerticalNode);
            item.SetParent(transform,false);
			button = item.GetComponent<Button>();
			// This listener is added before the one from AddButtonEvent, so on a click
			// ShopIntroduction runs before BtnNumber changes.
			button.onClick.AddListener(() => {
                    Transmethod.ShopIntroduction(null);
                    });
			AddButtonEvent (button, fooLoop);
		}
	}

	void TwoLineButtonGenerate(){
		VerticalNode = Resources.Load("prefab/VerticalNode", typeof(RectTransform)) as RectTransform;
		HorizontalNode = Resources.Load("prefab/HorizontalNode", typeof(RectTransform)) as RectTransform;
		ShopImage = HorizontalNode.GetComponentsInChildren<Image>();
		Text SubText= HorizontalNode.GetComponentInChildren<Text> ();
		for (int fooLoop=1; fooLoop<CSVReader.csvDatas.Count; fooLoop++) { 
			//ImageChange
			Sprite NextImage = Resources.Load("ShopImages/"+CSVReader.csvName+1+"/"+CSVReader.csvDatas[fooLoop][0], typeof(Sprite)) as Sprite;
			ShopImage[1].sprite=NextImage;
			SubText.text=CSVReader.csvDatas[fooLoop][1];
			// Each odd row opens a new VerticalNode container and the next even row joins it. So
			// rows 1 and 2 share a line, and rows 3 and 4 share the next.
			if(fooLoop%2==1){
			item = Instantiate(VerticalNode);
			item.SetParent(transform,false);
			}
			RectTransform Node=Instantiate(HorizontalNode);
            Node.SetParent(item,false);
			button = Node.GetComponent<Button>();
			button.onClick.AddListener(() => {
                    Transmethod.ShopIntroduction(null);
                    });
			AddButtonEvent (button, fooLoop);
		}
	}
			    
    /// <summary>
    /// Passing fooLoop through this parameter gives each lambda its own copy. A for-loop variable
    /// captured directly would give every button the loop's final value.
    /// </summary>
    void AddButtonEvent(Button button, int num)
    {
        //イベントをボタンに登録します。
        button.onClick.AddListener(() =>
        {
            SetBtnNumber(num);
        });
    }

    void SetBtnNumber(int num)
    {
		BtnNumber=num;
    }
}
