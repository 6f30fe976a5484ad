/*
 * Fast bird that turns toward the point (0,0,-1) once any coordinate passes 100.
 */
using UnityEngine;

public class BirdRed : BirdScript {
	
	protected override void SetSpeed () {
		moveSpeed = 50f;
	}
	
	protected override void MoveType () {
		if (transform.position.x > 100f || transform.position.y > 100f || transform.position.z > 100f) {
			transform.LookAt(Vector3.back);
		}
	}
}
