/*
 * Sizes a touch button to the screen and labels it, then forwards menuParam to the main object
 * through SendMessage on a released touch inside its texture, but only while the GrUtil flag for
 * its menuType is set.
 */
using UnityEngine;

public class MenuButton : MonoBehaviour {
	public Transform main;
	public int menuParam = 1;
	public string menuString;
	public int menuType = 1;
	public string sendMessageString;

	public Transform txt;

	void Awake () {
		GrUtil.Init();
	}
	void Start () {
		// A box centred on the texture, 40% of width by 14% of height; at 1080x1920 that is 432 by
		// 268.8 pixels.
		guiTexture.pixelInset = new Rect(-0.2f * Screen.width, -0.07f * Screen.height, 0.4f * Screen.width, 0.14f * Screen.height);
		txt.guiText.text = menuString;
		txt.guiText.fontSize = GrUtil.font24;
	}
	
	// Update is called once per frame
	void Update () {
		if ((GrUtil.statusMenuButton && menuType == 1)
		  ||(GrUtil.statusResultButton && menuType == 2)) {
			if (Input.touchCount > 0)
			{
				Touch touch = Input.GetTouch(0);
	            if (touch.phase == TouchPhase.Ended)
	            {
					if (guiTexture.HitTest(Input.GetTouch(0).position)) {
						Debug.Log("touch menu" + menuParam.ToString());
	            		GrUtil.statusMenuButton = false;
						main.gameObject.SendMessage(sendMessageString, menuParam);
	            	}
	            }
			}
		}
	}
}
