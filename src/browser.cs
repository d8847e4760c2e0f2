/*
 * Opens whatever URL string OnClick receives, through Application.OpenURL.
 */
using UnityEngine;
using UnityEngine.UI;

public class browser : MonoBehaviour {
 
  public void OnClick(string url){
        Application.OpenURL(url);
    }
}
