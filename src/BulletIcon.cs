/*
 * Sizes a bullet icon to 16x32 pixels per 1000 of screen height, rounded down by integer division.
 */
using UnityEngine;

public class BulletIcon : MonoBehaviour {


    private void Awake () {
		guiTexture.pixelInset = new Rect(0, 0, 16*Screen.height/1000, 32*Screen.height/1000);
	}
	

}
