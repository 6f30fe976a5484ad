/*
 * Bird that removes itself after 15 seconds and, when hit, sends RequestGunUp to a player.
 */
using UnityEngine;

public class BirdBlack : BirdScript {
	
	protected override void SetSpeed () {
		moveSpeed = 20f;
	}
	
	protected override void MoveType () {
		if (Time.time-startTime > 15f) {
			UserScript.DelBird();
		
			Destroy(gameObject);
		}
	}
	
	protected override void Hit () {
		if (players == null) {
			players = GameObject.FindGameObjectsWithTag("Player");
		}
	
		players[0].gameObject.SendMessage("RequestGunUp");
		// The object lingers two seconds before being destroyed.
		Destroy(gameObject, 2f);
	}
}
