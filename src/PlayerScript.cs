using UnityEngine;

public class PlayerScript : MonoBehaviour {

	private const float LIMIT = 60f;

	public Transform bullet;
	public Transform[] birds;

	private bool playing;
	private int stage;
	private float startTime;

	void Awake () {
		UserScript.Init();
	}

	void Start () {
		SoundSwitch();
	}

	private void StartGame (int stage) {
		foreach (GameObject bird in GameObject.FindGameObjectsWithTag("bird")) {
			Destroy(bird);
		}
		this.stage = stage;
		// The stage border is the number of hits needed.
		UserScript.InitCurrent(stage, stage + 4);
		startTime = Time.time;
		playing = true;
		SendMessage("RequestSetCurrent");
		SendMessage("RequestSetBulletIcon", UserScript.GetBulletNum());
		SendMessage("RequestSetMessage", "hit " + UserScript.GetStageBorder() + " birds");
	}

	void Update () {
		if (!playing) {
			return;
		}
		for (int i = UserScript.GetBird(); i < 5; i++) {
			Transform bird = (Transform)Instantiate(birds[Random.Range(0, birds.Length)]);
			bird.position = new Vector3(Random.Range(-40f, 40f), Random.Range(5f, 40f), Random.Range(60f, 90f));
			bird.LookAt(transform.position);
		}
		if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) {
			Ray ray = camera.ScreenPointToRay(Input.GetTouch(0).position);
			int num = UserScript.GetBulletNum();
			// Bullets fly side by side, 2 degrees apart, toward the touched point.
			for (int i = 0; i < num; i++) {
				Transform shot = (Transform)Instantiate(bullet);
				shot.position = transform.position;
				shot.LookAt(transform.position + ray.direction);
				shot.Rotate(0, 2f * i - (num - 1), 0);
			}
			UserScript.UsePoint(1);
		}
		float time = Time.time - startTime;
		SendMessage("RequestSetTime", new object[] { time, LIMIT });
		if (UserScript.GetHit() >= UserScript.GetStageBorder()) {
			float record = UserScript.GetTimeRecord(stage);
			if (record == 0 || time < record) {
				UserScript.SetRecord(stage, time, UserScript.GetPoint());
			}
			UserScript.Win();
			EndGame(true, time);
		}
		else if (time > LIMIT) {
			UserScript.Lose();
			EndGame(false, time);
		}
	}

	private void EndGame (bool win, float time) {
		playing = false;
		SendMessage("RequestShowResult", new object[] { win, stage, time });
	}

	private void RequestGunUp () {
		SendMessage("RequestSetBulletIcon", UserScript.GunUp());
	}

	private void RequestGunDown () {
		SendMessage("RequestSetBulletIcon", UserScript.GunDown());
	}

	private void SoundSwitch () {
		// There is no audio device in the stand-in; it keeps the volume.
		AudioListener.volume = UserScript.SoundSwitch() ? 1f : 0f;
	}
}
