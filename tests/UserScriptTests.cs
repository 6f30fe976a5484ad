using System;
using System.Runtime.Serialization;
using Xunit;

public class UserScriptTests {

	[Fact]
	public void PlayerDataComesBackAfterANewStart () {
		Play.NewStart();
		UserScript.InitCurrent(2, 6);
		UserScript.SetRecord(2, 12.5f, 0);
		UserScript.Win();
		Play.NewStart(true);
		Assert.Equal(UserScript.CurrentResult.Win, UserScript.Get<UserScript.CurrentResult>("C_RESULT"));
		Assert.Equal(12.5f, UserScript.GetTimeRecord(2));
		Assert.Equal(2, UserScript.Get<int>("LEVEL_LAST"));
	}

	[Fact]
	public void LoadRefusesATypeThePlayerDataDoesNotList () {
		Play.NewStart();
		UserScript.Set("LEVEL_LAST", new Version(1, 0));
		UserScript.SavePlayer();
		Assert.Throws<SerializationException>(() => Play.NewStart(true));
	}

	[Fact]
	public void SetRefusesAKeyTheDefaultsDoNotHold () {
		Play.NewStart();
		Assert.False(UserScript.Set("LEVEL", 3));
		Assert.Null(UserScript.Get<object>("LEVEL"));
	}

	[Fact]
	public void BulletsStayWithinOneToFive () {
		Play.NewStart();
		UserScript.InitCurrent(1, 5);
		Assert.Equal(1, UserScript.GunDown());
		for (int i = 0; i < 5; i++) {
			UserScript.GunUp();
		}
		Assert.Equal(5, UserScript.GunUp());
		Assert.Equal(5, UserScript.Get<int>("BULLET_NUM"));
	}

	[Fact]
	public void UsePointStopsAtZeroAndKeepsTheTotal () {
		Play.NewStart();
		UserScript.InitCurrent(1, 5);
		UserScript.AddPoint(10);
		Assert.Equal(0, UserScript.UsePoint(15));
		Assert.Equal(10, UserScript.GetAllPoint());
	}

	[Fact]
	public void WinRaisesTheHighLevelOnlyWhenTheStageReachesItUpToAHundred () {
		Play.NewStart();
		UserScript.InitCurrent(3, 7);
		UserScript.Win();
		Assert.Equal(1, UserScript.Get<int>("LEVEL_HIGH"));
		UserScript.Set("LEVEL_HIGH", 5);
		UserScript.Win();
		Assert.Equal(5, UserScript.Get<int>("LEVEL_HIGH"));
		UserScript.Set("LEVEL_HIGH", 100);
		UserScript.InitCurrent(100, 104);
		UserScript.Win();
		Assert.Equal(100, UserScript.Get<int>("LEVEL_HIGH"));
	}
}
