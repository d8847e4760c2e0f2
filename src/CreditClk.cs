/*
 * Loads the scene named credit when OnClick is invoked.
 */
using UnityEngine;


public class CreditClk : MonoBehaviour {

	public void OnClick(){
		Application.LoadLevel ("credit");
}
}
