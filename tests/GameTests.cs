using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

public class GameTests {

	[Fact]
	public void TheMenuWithoutASavedLevelStartsANewGame () {
		Play.NewScene();
		string menu = Play.Do("screen");
		Assert.Contains("guiInfo \"Dice Memory\\na simple memory training game.", menu);
		Assert.Contains("banner shown", menu);
		Assert.True(Play.Rect("guiMenuContinue")[1] >= Screen.height);
		Play.Tap("guiMenuNew");
		string play = Play.Do("screen");
		Assert.Contains("guiScore \"<size=25>stage 1 high 0", play);
		Assert.DoesNotContain("guiMenuNew", play);
		Assert.Contains("banner hidden", play);
		Assert.Equal(1, UserScript.Get<int>("LEVEL_LAST"));
	}

	[Fact]
	public void ATapFiresABulletThatHitsTheBirdInItsPath () {
		Play.NewGame();
		Play.Shoot(2);
		Assert.Contains("point 10 total 10\\nhit 1 / 5", Play.Do("screen"));
		Assert.Empty(GameObject.FindGameObjectsWithTag("bullet"));
	}

	[Fact]
	public void ABlackBirdAddsABulletAndAWhiteOneTakesItAway () {
		Play.NewGame();
		Play.Shoot(0);
		Assert.Contains("guiBulletIcon2", Play.Do("screen"));
		Play.Shoot(3);
		Assert.DoesNotContain("guiBulletIcon2", Play.Do("screen"));
		Assert.Equal(2, UserScript.GetHit());
	}

	[Fact]
	public void FiveHitsWinStageOneAndContinueGoesToTheNext () {
		Play.NewGame();
		for (int i = 0; i < 5; i++) {
			Play.Shoot(2);
		}
		string result = Play.Do("wait 0.1\nscreen");
		Assert.Matches(@"Complete !</color>\\n\d+\.\d{3} sec", result);
		Assert.Contains("banner shown", result);
		Play.Tap("guiResultContinue");
		Assert.Contains("stage 2 high 1", Play.Do("screen"));
		Play.NewStart(true);
		Assert.True(UserScript.GetTimeRecord(1) > 0f);
		Assert.Equal(1, UserScript.Get<int>("LEVEL_HIGH"));
	}

	[Fact]
	public void AfterTheLimitTheStageIsMissedSharedAndContinuedFromTheMenu () {
		Play.NewGame();
		string result = Play.Do("wait 61\nscreen");
		Assert.Contains("Missed...", result);
		Assert.DoesNotContain("guiLine", result);
		Assert.Contains("OpenURL twitter://post?message=Bird%20Hunting%20Stage%201%20Missed...%2060.", Play.Tap("guiTwitter"));
		Play.Tap("guiResultMenu");
		Assert.True(Play.Rect("guiMenuContinue")[1] < Screen.height);
		Play.Tap("guiMenuContinue");
		Assert.Contains("stage 1 high 0", Play.Do("screen"));
	}

	[Fact]
	public void InJapaneseTheInfoIsJapaneseAndLineSharesTheResult () {
		CultureInfo culture = CultureInfo.CurrentUICulture;
		CultureInfo.CurrentUICulture = new CultureInfo("ja-JP");
		try {
			Play.NewScene();
			Assert.Contains("記憶力をちょっと鍛える", Play.Do("screen"));
			Play.Tap("guiMenuNew");
			for (int i = 0; i < 5; i++) {
				Play.Shoot(2);
			}
			Play.Do("wait 0.1");
			Assert.Contains("OpenURL line://msg/text/Bird%20Hunting%20Stage%201%20Complete%20!%20", Play.Tap("guiLine"));
		}
		finally {
			CultureInfo.CurrentUICulture = culture;
		}
	}

	[Fact]
	public void TheSoundSwitchTurnsTheSoundOffAndSavesIt () {
		Play.NewScene();
		Play.Tap("guiSound");
		string screen = Play.Do("screen");
		Assert.Contains("guiSoundOff", screen);
		Assert.DoesNotContain("guiSound ", screen);
		Assert.Equal(0f, AudioListener.volume);
		Play.NewStart(true);
		Assert.False(UserScript.SoundSwitch());
	}

	[Fact]
	public void ANewStartOfTheProgramFindsTheSavedLevel () {
		string folder = Directory.CreateTempSubdirectory().FullName;
		Run(folder, "tap 480 320\nwait 61\n");
		Assert.Contains("guiMenuContinue 288,339 384x90", Run(folder, "wait 0.1\nscreen\n"));
	}

	[Fact]
	public void BulletsPastAHundredAndBirdsBehindThePlayerGoAndRedBirdsTurnBack () {
		Play.NewScene();
		int birds = UserScript.GetBird();
		Play.Place(Play.Player().bullet, 98f, 200f);
		Transform red = Play.Place(Play.Player().birds[2], 110f, 200f);
		Play.Place(Play.Player().birds[1], 0.5f, 0f);
		Play.Do("wait 0.2");
		Assert.Empty(GameObject.FindGameObjectsWithTag("bullet"));
		Assert.True(red.position.z < 110f);
		Assert.Single(GameObject.FindGameObjectsWithTag("bird"));
		Assert.Equal(birds + 1, UserScript.GetBird());
	}

	// Runs the built program in a folder, where it keeps its PlayerPrefs.
	private static string Run (string folder, string input) {
		ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Game.dll"));
		start.WorkingDirectory = folder;
		start.RedirectStandardInput = true;
		start.RedirectStandardOutput = true;
		using (Process game = Process.Start(start)) {
			game.StandardInput.Write(input);
			game.StandardInput.Close();
			string output = game.StandardOutput.ReadToEnd();
			game.WaitForExit();
			return output;
		}
	}
}
