using UnityEngine;

public abstract class BirdScript : MonoBehaviour {

	protected float moveSpeed = 30f;
	protected float startTime;
	protected GameObject[] players;

	protected virtual void SetSpeed () {
	}

	protected abstract void MoveType ();

	protected virtual void Hit () {
		Destroy(gameObject);
	}

	void Start () {
		startTime = Time.time;
		SetSpeed();
		UserScript.AddBird();
	}

	void Update () {
		// A hit bird (its collider disabled) no longer moves or leaves, so nothing counts it twice.
		if (!collider.enabled) {
			return;
		}
		transform.Translate(0, 0, moveSpeed * Time.deltaTime);
		// Behind the player or too far away, it leaves as Black and White do.
		if (transform.position.z < 0 || transform.position.magnitude > 150f) {
			UserScript.DelBird();
			Destroy(gameObject);
		}
		else {
			MoveType();
		}
	}

	private void OnTriggerEnter (Collider other) {
		if (other.tag == "bullet" && collider.enabled) {
			collider.enabled = false;
			UserScript.Hit();
			UserScript.AddPoint(10);
			UserScript.DelBird();
			if (players == null) {
				players = GameObject.FindGameObjectsWithTag("Player");
			}
			// PlayGuiScript, on the Player object, redraws the score.
			players[0].gameObject.SendMessage("RequestHit");
			Hit();
		}
	}
}
