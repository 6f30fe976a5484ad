/*
 * Fills the attached GUIText with a title, a Japanese or English tagline chosen by system language
 * and a credit line, using the height-scaled 24 font.
 */
using UnityEngine;

public class InfoScript : MonoBehaviour {

	void Start () {
		GrUtil.Init();
		string tmp = "Dice Memory" + System.Environment.NewLine;
		if (Application.systemLanguage == SystemLanguage.Japanese) {
			tmp = tmp + "記憶力をちょっと鍛える" + System.Environment.NewLine;
		}
		else {
			tmp = tmp + "a simple memory training game." + System.Environment.NewLine;
		}
		tmp += "(c) Sample Studio";
		guiText.text = tmp;
		guiText.fontSize = GrUtil.font24;
	}
	
	void Update () {
	}

}
