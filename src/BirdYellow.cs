/*
 * Bird that pitches 30 degrees either way every five seconds.
 */
using UnityEngine;

public class BirdYellow : BirdScript {
	
	private float checkTime;
	
	protected override void MoveType () {
		if (Time.time-checkTime > 5f) {
			checkTime = Time.time;
			if (Random.Range (0,10) > 5) {
				transform.Rotate(30f, 0, 0);
			}
			else {
				transform.Rotate(-30f, 0, 0);
			}
			// eulerAngles.x runs 0 to 360, so a -30 pitch reads 330 and also triggers this roll.
			if (transform.eulerAngles.x > 45f) {
				transform.Rotate(0,0,-40f);
			}
		}		
	}
}
