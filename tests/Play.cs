using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// UserScript, GrUtil and the engine stand-in hold static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the game as its start does, with typed commands, and reads the screen.
public static class Play {

	// A new start: the player data is read again, from new PlayerPrefs unless kept.
	public static void NewStart (bool keepPrefs = false) {
		if (!keepPrefs) {
			PlayerPrefs.path = Path.GetTempFileName();
		}
		typeof(UserScript).GetField("player", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		typeof(UserScript).GetField("initFlag", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
		UserScript.Init();
	}

	public static void NewScene () {
		NewStart();
		Scene.objects.Clear();
		AdMobManager.instance = new AdMobManager();
		UnityPlayer.MakeScene();
		Do("wait 0.1");
	}

	public static void NewGame () {
		NewScene();
		Tap("guiMenuNew");
	}

	public static string Do (string commands) {
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try {
			foreach (string line in commands.Split('\n')) {
				UnityPlayer.Command(line);
			}
		}
		finally {
			Console.SetOut(console);
		}
		return output.ToString();
	}

	// The rect of a texture on screen: x, y, width, height.
	public static int[] Rect (string name) {
		Match m = Regex.Match(Do("screen"), "^" + name + @" (-?\d+),(-?\d+) (\d+)x(\d+)", RegexOptions.Multiline);
		Assert.True(m.Success, name + " is not shown");
		return new int[] { int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value), int.Parse(m.Groups[3].Value), int.Parse(m.Groups[4].Value) };
	}

	public static string Tap (string name) {
		int[] r = Rect(name);
		return Do("tap " + (r[0] + r[2] / 2) + " " + (r[1] + r[3] / 2));
	}

	public static PlayerScript Player () {
		return GameObject.FindGameObjectsWithTag("Player")[0].GetComponent<PlayerScript>();
	}

	// A copy of a prefab on the line ahead of the player, at z, facing the point at z facing.
	public static Transform Place (Transform prefab, float z, float facing) {
		Transform copy = (Transform)UnityEngine.Object.Instantiate(prefab);
		copy.position = new Vector3(0f, 0f, z);
		copy.LookAt(new Vector3(0f, 0f, facing));
		return copy;
	}

	// Places a bird (Black, Green, Red, White, Yellow: 0 to 4) just ahead, facing the player, and
	// taps the middle of the screen, where it shows.
	public static void Shoot (int kind) {
		Place(Player().birds[kind], 10f, 0f);
		Do("tap 480 320\nwait 0.1");
	}
}
