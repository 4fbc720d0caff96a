/*
 * Debug overlay that writes the current screen width, height and reported dpi into two child Text
 * labels every frame; Start finds the labels by name.
 */
using UnityEngine;
using UnityEngine.UI;

public class Info : MonoBehaviour {

	RectTransform info;
	Text width_height, dpi;

	void Start () {
		info = GetComponent<RectTransform> ();
		width_height = info.transform.Find ("Text_WidthHeight").GetComponent<Text> ();
		dpi = info.transform.Find ("Text_dpi").GetComponent<Text> ();					
	}

	void Update () {
		width_height.text = "wdth: " + Screen.width + " height: " + Screen.height;
		dpi.text = "dpi: " + Screen.dpi;
	}
}
