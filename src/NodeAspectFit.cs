/*
 * On Awake, sets this RectTransform's width from the screen's width-to-height ratio, with narrower
 * widths for taller screens; the height is always 120.
 */
using UnityEngine;

public class NodeAspectFit : MonoBehaviour {

	// Use this for initialization
	void Awake () {
        float aspect = (float)Screen.width / Screen.height;

        RectTransform node = gameObject.GetComponent<RectTransform>();

        if (aspect > 0.7f)
        {
            node.sizeDelta = new Vector2(640, 120);
        }
        else if (aspect > 0.65f)
        {
            node.sizeDelta = new Vector2(567, 120);
        }
        else if (aspect > 0.6f)
        {
            node.sizeDelta = new Vector2(534, 120);
        }
        else if (aspect > 0.55f)
        {
            node.sizeDelta = new Vector2(480, 120);
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
