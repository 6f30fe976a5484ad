/*
 * Bird that removes itself after 10 seconds and, when hit, sends RequestGunDown to the first
 * Player-tagged object.
 */
using UnityEngine;

public class BirdWhite : BirdScript {
	
	protected override void SetSpeed () {
		moveSpeed = 20f;
	}
	
	protected override void MoveType () {
		if (Time.time-startTime > 10f) {
			UserScript.DelBird();
		
			Destroy(gameObject);
		}
	}
	
	protected override void Hit () {
		// The tagged objects are searched only while players is still null.
		if (players == null) {
			players = GameObject.FindGameObjectsWithTag("Player");
		}
		players[0].gameObject.SendMessage("RequestGunDown");
		Destroy(gameObject);
		Destroy(gameObject, 2f);
	}
}
