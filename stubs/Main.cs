// Stand-in for the Unity player's part, not the game: it sets the screen, lays out the scene that
// the editor would hold, then runs frames on the engine stand-in with commands from standard input:
// "tap X Y", "wait SECONDS", "screen".
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class UnityPlayer {
	private const float FRAME = 1f / 30f;

	private static List<GameObject> made = new List<GameObject>();
	private static Camera guiCamera;
	private static Camera playerCamera;

	public static void Main () {
		MakeScene();
		string line;
		while ((line = Console.ReadLine()) != null) {
			Command(line);
		}
	}

	public static void Command (string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return;
		}
		switch (words[0]) {
		case "tap":
			// Unity's screen origin is bottom left.
			Vector2 point = new Vector2(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
			Scene.Frame(FRAME, new Touch { phase = TouchPhase.Began, position = point });
			Scene.Frame(FRAME, new Touch { phase = TouchPhase.Ended, position = point });
			break;
		case "wait":
			for (int i = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / FRAME); i > 0; i--) {
				Scene.Frame(FRAME);
			}
			break;
		case "screen":
			PrintScreen();
			break;
		default:
			Console.Error.WriteLine("unknown command: " + line);
			break;
		}
	}

	// What the GUI camera shows, the ad banner, then each bird and its screen point.
	private static void PrintScreen () {
		foreach (GameObject go in Scene.objects) {
			if (!go.activeSelf || (guiCamera.cullingMask & (1 << go.layer)) == 0) {
				continue;
			}
			GUIText text = go.GetComponent<GUIText>();
			if (text != null && text.enabled) {
				Console.WriteLine(go.name + " \"" + text.text.Replace(Environment.NewLine, "\\n") + "\"");
			}
			GUITexture texture = go.GetComponent<GUITexture>();
			if (texture != null && texture.enabled) {
				Rect r = texture.GetScreenRect();
				Console.WriteLine(go.name + " " + r.x.ToString("f0") + "," + r.y.ToString("f0") + " " + r.width.ToString("f0") + "x" + r.height.ToString("f0"));
			}
		}
		Console.WriteLine("banner " + (AdMobManager.instance.shown ? "shown" : "hidden"));
		foreach (GameObject bird in GameObject.FindGameObjectsWithTag("bird")) {
			Vector3 p = playerCamera.WorldToScreenPoint(bird.transform.position);
			Console.WriteLine(bird.GetComponent<BirdScript>().GetType().Name + " " + p.x.ToString("f0") + "," + p.y.ToString("f0"));
		}
	}

	public static void MakeScene () {
		Screen.width = 960;
		Screen.height = 640;
		made.Clear();
		GameObject player = Make("Player", 0, 0f, 0f);
		player.tag = "Player";
		playerCamera = player.AddComponent<Camera>();
		PlayGuiScript gui = player.AddComponent<PlayGuiScript>();
		PlayerScript play = player.AddComponent<PlayerScript>();
		guiCamera = Make("guiCamera", 0, 0f, 0f).AddComponent<Camera>();
		guiCamera.cullingMask = 1 << 8;
		gui.guiCamera = guiCamera;

		gui.guiTitle = Text("guiTitle", 8, 0.5f, 0.95f);
		gui.guiMessage = Text("guiMessage", 8, 0.5f, 0.85f);
		gui.guiDebug = Text("guiDebug", 8, 0f, 0f);
		GUITexture soundOff = Texture("guiSoundOff", 8, 0.05f, 0.95f).guiTexture;
		ButtonSound sound = Texture("guiSound", 8, 0.05f, 0.95f).gameObject.AddComponent<ButtonSound>();
		sound.guiOff = soundOff;
		sound.player = player.transform;

		gui.guiScore = Text("guiScore", 9, 0.05f, 0.8f);
		gui.guiTime = Text("guiTime", 9, 0.5f, 0.1f);
		for (int i = 0; i < 5; i++) {
			gui.guiBulletIcons[i] = Texture("guiBulletIcon" + (i + 1), 9, 0.85f + 0.02f * i, 0.9f);
			gui.guiBulletIcons[i].gameObject.AddComponent<BulletIcon>();
		}

		gui.guiMenu = Texture("guiMenu", 11, 0.5f, 0.5f);
		gui.guiMenuNew = Button("guiMenuNew", 11, 0.5f, 0.4f, "New Game", 1, "StartGame", player);
		gui.guiMenuContinue = Button("guiMenuContinue", 11, 0.5f, 0.6f, "Continue", 1, "ContinueGame", player);
		Text("guiInfo", 11, 0.5f, 0.15f).gameObject.AddComponent<InfoScript>();

		gui.guiResult = Texture("guiResult", 10, 0.5f, 0.5f);
		gui.guiResultMessage = Text("guiResultMessage", 10, 0.5f, 0.75f);
		gui.guiResultMenu = Button("guiResultMenu", 10, 0.25f, 0.2f, "Menu", 2, "RequestShowMenu", player);
		gui.guiResultContinue = Button("guiResultContinue", 10, 0.75f, 0.2f, "Continue", 2, "ContinueGame", player);
		gui.guiTwitter = Texture("guiTwitter", 10, 0.5f, 0.55f);
		gui.guiLine = Texture("guiLine", 10, 0.5f, 0.55f);
		gui.guiGamecenter = Texture("guiGamecenter", 10, 0.5f, 0.4f);

		play.bullet = Prefab("bullet", 0.5f).AddComponent<BulletScript>().transform;
		play.birds = new Transform[] {
			Prefab("bird", 3f).AddComponent<BirdBlack>().transform,
			Prefab("bird", 3f).AddComponent<BirdGreen>().transform,
			Prefab("bird", 3f).AddComponent<BirdRed>().transform,
			Prefab("bird", 3f).AddComponent<BirdWhite>().transform,
			Prefab("bird", 3f).AddComponent<BirdYellow>().transform,
		};
		// As a scene loads: every field is set before the first Awake.
		foreach (GameObject go in made) {
			go.SetActive(true);
		}
	}

	private static GameObject Make (string name, int layer, float x, float y) {
		GameObject go = new GameObject(name);
		go.SetActive(false);
		go.layer = layer;
		go.transform.position = new Vector3(x, y, 0f);
		made.Add(go);
		return go;
	}

	// Textures are blank: there is no art, only their rects matter.
	private static Transform Texture (string name, int layer, float x, float y) {
		return Make(name, layer, x, y).AddComponent<GUITexture>().transform;
	}

	private static Transform Text (string name, int layer, float x, float y) {
		return Make(name, layer, x, y).AddComponent<GUIText>().transform;
	}

	private static Transform Button (string name, int layer, float x, float y, string label, int menuType, string message, GameObject main) {
		MenuButton button = Texture(name, layer, x, y).gameObject.AddComponent<MenuButton>();
		button.menuString = label;
		button.menuType = menuType;
		button.sendMessageString = message;
		button.main = main.transform;
		button.txt = Text(name + "Label", layer, x, y);
		return button.transform;
	}

	// A prefab: an inactive object, out of the scene, that Instantiate copies.
	private static GameObject Prefab (string tag, float radius) {
		GameObject go = new GameObject(tag);
		go.SetActive(false);
		go.tag = tag;
		go.AddComponent<Collider>().radius = radius;
		return go;
	}
}
