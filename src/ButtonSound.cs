/*
 * Sound toggle shown as two stacked textures for on and off; a finished touch on either flips
 * both, stores the setting through UserScript and sends SoundSwitch to the player.
 */
using UnityEngine;

public class ButtonSound : MonoBehaviour {
	public GUITexture guiOff;
	
	public Transform player;
	
    private void Awake() {
		// Awake runs before Start, so Init has run by the time SoundSwitch is read.
		UserScript.Init();
	}
	
	private void Start() {
		
		float twidth = Screen.height*0.08f;  
		// Example at 1280x720: width 57.6, left 64 - 57.6 - 21.6 = -15.2.
		float tleft = Screen.width*0.05f-twidth-Screen.height*0.03f;
		
		guiTexture.pixelInset = new Rect(tleft, -0.75f*twidth, twidth, twidth);
		guiOff.guiTexture.pixelInset = new Rect(tleft, -0.75f*twidth, twidth, twidth);
		
		if (UserScript.SoundSwitch()) {
			guiOff.enabled = false;
			guiTexture.enabled = true;
		}
		else {
			guiOff.enabled = true;
			guiTexture.enabled = false;
		}
	}
    
    private void Update () {
		bool tAction = false;
		Vector2 touchPos = new Vector2(0,0);

		if (Input.touchCount > 0){
			Touch t = Input.GetTouch(0);
			if (t.phase == TouchPhase.Ended) {
				touchPos = Input.GetTouch(0).position;
			}
		}
			
		// A zero x means no ended touch, so a release at exactly x = 0 is ignored as well.
		if(touchPos.x != 0){
			if(guiTexture.HitTest(touchPos) || guiOff.guiTexture.HitTest(touchPos) ){
				guiTexture.enabled = !guiTexture.enabled;
				guiOff.guiTexture.enabled = !guiOff.guiTexture.enabled;
				
				if (guiTexture.enabled) {
					UserScript.SoundOn();
				} else {
					UserScript.SoundOff();
				}
				
				player.gameObject.SendMessage("SoundSwitch");
			}
		}
    }
}
