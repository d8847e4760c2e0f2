/*
 * Wipes a Panel prefab off the screen at scene start, but only once PlayerPrefs holds Init and
 * SceneMaster.TransBool is set. Kirikae creates the panel under this object, and FadeOut shrinks
 * its fill step by step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BeginSceneTrans : MonoBehaviour
{
	RectTransform prefabitem;
	Image Panel;
	float fadeInTime = 1;

	void Start()
	{
		if (PlayerPrefs.HasKey("Init") && SceneMaster.TransBool){
			Kirikae();
		}
	}

	public void Kirikae(){
		//指定した画像のPrefab読み込んで
		prefabitem = Resources.Load("prefab/Panel", typeof(RectTransform)) as RectTransform;
		//プレハブをインスタンス化して
		prefabitem = Instantiate(prefabitem);
		//子に加える
		prefabitem.SetParent(transform, false);
		Panel = prefabitem.GetComponent<Image>();
		//かける時間を調整して
		fadeInTime = 1 * fadeInTime /10;
		//じんわりきえるめそどよび
		StartCoroutine("FadeOut");
	}

	IEnumerator FadeOut()
	{
		//fillAmountを1から
		float i = 1;
		//fillAmountが0より大きい間、繰り返し
		while (i > 0)
		{
			//fillAmountを小さくする
			i -= 0.07f;
			Panel.fillAmount = i;
			//指定した秒数待機する
			yield return new WaitForSeconds(fadeInTime);
		}
		//フェードしたので自身削除
		Destroy(Panel);
	}
}
