/*
 * Loads the text asset CSV/ plus csvName plus csvType (CSV/Day1 by default) into the static
 * csvDatas, as one comma-split array per line. Its public methods switch the file or the layout,
 * then reload through SceneMaster.ChangeCsv.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class CSVReader : MonoBehaviour {

TextAsset csvFile; 
	int height;
	public static string csvName = "Day";
	public static string csvType = "1";
	public static List<string[]> csvDatas = new List<string[]>(); 
	public static bool read=false;
	public static bool NodeLayOutBool=true;
	SceneMaster Transmethod;
	void Awake(){
		Transmethod = GetComponent<SceneMaster>();
		CsvRead();
	}
	
	 void CsvRead()//CSVreaderがアタッチされたヒエラルキー上のオブジェクトが生成された際に呼ばれる処理
	 {
		// The static read flag stops later Awake calls from appending the same file again.
		// CsvRelease clears the flag together with the list.
		if(read==false){
			//ResourcesにあるCSVを読み込む
			csvFile = Resources.Load("CSV/"+csvName+csvType) as TextAsset;

			StringReader reader = new StringReader(csvFile.text);

			//文字に終わりがなくなるまで繰り返す
			while(reader.Peek() > -1) {

			string line = reader.ReadLine();
			
			//分解したものをリストに追加する
			csvDatas.Add(line.Split(','));
			height++;

			}
		}
		read=true;
	 }
		public void ChangeLayOut1(){
		NodeLayOutBool=!NodeLayOutBool;
		CsvRelease();
		}
		public void ChangeCsv1(){
			csvType="1";
			CsvRelease();
		}
		public void ChangeCsv2(){
			csvType="2";
			CsvRelease();

		}
	    public void CsvRelease(){
			read=false;
			csvDatas=new List<string[]>();
			Transmethod.ChangeCsv();
		}

}
