/*
 * Bird that yaws 30 degrees either way every five seconds.
 */
using UnityEngine;

public class BirdGreen : BirdScript { 
	
	private float checkTime;
	
	protected override void MoveType () {
		if (Time.time-checkTime > 5f) {
			checkTime = Time.time;
			// Range(0,10) yields 0 to 9, so -30 comes 4 times in 10.
			if (Random.Range (0,10) > 5) {
				transform.Rotate(0, -30f, 0);
			}
			else {
				transform.Rotate(0, 30f, 0);
			}
		}		
	}
}
