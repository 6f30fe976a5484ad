/*
 * Bullet that flies along its local up axis at 90 units per second and disappears on hitting a
 * bird or passing z 100.
 */
using UnityEngine;

public class BulletScript : MonoBehaviour {
	
	private const float BULLET_SPEED = 90f;
	
	private int dist;
	
	
	// Use this for initialization
	void Start () {
		// Rotating 90 degrees about x turns the local y axis to face the original forward
		// direction.
		transform.Rotate (90f, 0, 0);
	}
	
	private void OnTriggerEnter (Collider collision) {
		if (collision.transform.tag=="bird") {
			gameObject.collider.enabled = false; 
			Destroy(gameObject);
		}
	}		
	
	
	// Update is called once per frame
	void Update () {
		transform.Translate (0, BULLET_SPEED*Time.deltaTime, 0);
		if (transform.position.z >100f) {
			gameObject.collider.enabled = false; 
			Destroy(gameObject);
		}
	}
	
}
