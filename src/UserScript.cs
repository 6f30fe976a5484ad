/*
 * Keeps game progress in a static Hashtable persisted to PlayerPrefs under "player" as base64
 * BinaryFormatter data, alongside static counters for the current round of which only the point
 * total is written back. Init must run first: it builds defaultPlayer, whose keys are the only
 * ones Set accepts, then loads the saved table and fills missing keys from the defaults. Set
 * changes memory only; SavePlayer stores the whole table, and Win, Lose and the sound toggles call
 * it. PlayerBinder limits the types loading may create.
 */
using System;
using System.IO;
using System.Text;
using System.Reflection;
using System.Collections;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;
using UnityEngine;

public static class UserScript {
	public enum CurrentResult {
		Record,
		Win,
		Lose,
		Playing,
	}

	public const string SOUND_SWITCH = "SOUND_SWITCH";
	/// <summary>
	/// LEVEL_HIGH stops at this value, and the records array has MAX_LEVEL + 1 slots, indexed 0 to
	/// 100.
	/// </summary>
	private const int MAX_LEVEL = 100;
	/// <summary>
	/// Upper bound for bulletNum in GunUp; GunDown keeps the lower bound of 1.
	/// </summary>
	private const int MAX_BULLET = 5;

	public const string LEVEL_HIGH = "LEVEL_HIGH";
	public const string LEVEL_LAST = "LEVEL_LAST";
	public const string BULLET_NUM = "BULLET_NUM";
	public const string ALL_POINT = "ALL_POINT";
	
	public const string CURRENT_LEVEL = "C_LEVEL";
	public const string CURRENT_POINT = "C_POINT";
	public const string CURRENT_HIT = "C_HIT";
	public const string CURRENT_AMOUNT = "C_AMOUNT";
	public const string CURRENT_RESULT = "C_RESULT";
	
	public const string RECORDS_LEVEL = "R_LEVEL";
	public const string RECORDS_RATE = "R_RATE";
	public const string RECORDS_TIME = "R_TIME";

	public const string GAME_CENTER_USED = "GAME_CENTER_USED";

	private const string PLAYER_KEY = "player";

	//////////////////////////////////

	private static bool initFlag = true;

	// PLAYER CURRENT( can edit )
	public static int soundSwitch = 1;

	// CURRENT ( can edit )
	private static int bulletNum = 1;
	private static int hitCount;
	private static int birdCount;
	private static int point;
	/// <summary>
	/// Loaded from ALL_POINT by ResetPoint, raised by AddPoint and written back by SavePlayer.
	/// </summary>
	private static int point_all;
	private static int stageBorder;

	// PLAYER DEFAULT
	private static Hashtable defaultPlayer;
	// PLAYER SAVE
	private static Hashtable player;

	//////////////////////////////////

	public static void SoundOn() {
		UserScript.Set(SOUND_SWITCH, 1);
		SavePlayer();
	}
	public static void SoundOff() {
		UserScript.Set(SOUND_SWITCH, 0);
		UserScript.SavePlayer();
	}
	public static bool SoundSwitch() {
		// Unboxes the stored value as int, so any value other than exactly 1 means off.
		if ((int)UserScript.Get<int>(SOUND_SWITCH) == 1) {
			return true;
		}
		return false;
	}

	public static void ResetHit() {
		hitCount = 0;
	}
	public static void Hit() {
		hitCount++;
	}
	public static int GetHit() {
		return hitCount;
	}




	public static void ResetBird() {
		birdCount = 0;
	}
	public static void AddBird() {
		birdCount += 1;
	}
	public static void DelBird() {
		birdCount -= 1;
	}
	public static int GetBird() {
		return birdCount;
	}





	public static void ResetPoint() {
		point = 0;
		// Starting from the saved total makes point_all cumulative across rounds.
		point_all = (int)UserScript.Get<int>(ALL_POINT);
	}
	public static int GetAllPoint() {
		return point_all;

	}
	public static int GetPoint() {
		return point;
	}
	public static int AddPoint(int p) {
		point += p;
		point_all += p;
		return point;
	}
	public static int UsePoint(int p) {
		point -= p;
		// Only the round points shrink, clamped at 0: with 5 points UsePoint(8) leaves 0, and
		// point_all is untouched.
		if (point < 0) {
			point = 0;
		}
		return point;
	}



	private static void SetDefaultPlayer() {
		if (defaultPlayer == null) {
			defaultPlayer = new Hashtable();
			// Every key added here becomes settable; the values are boxed ints, a bool, an enum
			// and a float array, all types PlayerBinder accepts on load.
			defaultPlayer.Add(SOUND_SWITCH, 1);

			defaultPlayer.Add(LEVEL_HIGH, 0);
			defaultPlayer.Add(LEVEL_LAST, 0);
			defaultPlayer.Add(ALL_POINT, 0);
			defaultPlayer.Add(BULLET_NUM, 1);

			defaultPlayer.Add(CURRENT_LEVEL, 1);
			defaultPlayer.Add(CURRENT_POINT, 0);
			defaultPlayer.Add(CURRENT_HIT, 0);
			defaultPlayer.Add(CURRENT_AMOUNT, 0);
			defaultPlayer.Add(CURRENT_RESULT, CurrentResult.Playing);

			defaultPlayer.Add(GAME_CENTER_USED, false);

			float[] recordsTime = new float[MAX_LEVEL + 1];
			foreach (int level in recordsTime) {
				recordsTime[level] = 0;
			}
			defaultPlayer.Add(RECORDS_TIME, recordsTime);
		}
	}

	public static void Win() {
		UserScript.Set(CURRENT_RESULT, CurrentResult.Win);
		// Copies the level just played into LEVEL_LAST so ContinueGame can resume from it, then
		// raises the high level and saves.
		player[LEVEL_LAST] = player[CURRENT_LEVEL];
		UpLevel();
		SavePlayer();
	}

	public static void Lose() {
		UserScript.Set(CURRENT_RESULT, CurrentResult.Lose);
		player[LEVEL_LAST] = player[CURRENT_LEVEL];
		SavePlayer();
	}

	public static int GetStageBorder() {
		return stageBorder;
	}
	/// <summary>
	/// Marks the round Playing, reloads the point total, zeroes bird and hit counts and restores
	/// the bullet count from BULLET_NUM.
	/// </summary>
	public static void ResetCurrent(int stageBorder) {
		UserScript.Set(CURRENT_RESULT, CurrentResult.Playing);
		ResetPoint();
		ResetBird();
		ResetHit();
		UserScript.stageBorder = stageBorder;
		bulletNum = (int)UserScript.Get<int>(BULLET_NUM);
	}

	public static int GetBulletNum() {
		return bulletNum;
	}
	public static int GunUp() {
		// Keeps bulletNum within 1 to MAX_BULLET and stores it in BULLET_NUM so the next
		// ResetCurrent keeps it; it is persisted only by a later SavePlayer.
		if (bulletNum < MAX_BULLET) {
			bulletNum++;
			UserScript.Set(BULLET_NUM, bulletNum);
		}
		return bulletNum;
	}
	public static int GunDown() {
		if (bulletNum > 1) {
			bulletNum--;
			UserScript.Set(BULLET_NUM, bulletNum);
		}
		return bulletNum;
	}


	public static bool CheckPlaying() {
		return (int)UserScript.CurrentResult.Playing == (int)player[CURRENT_RESULT];
	}

	public static void UpLevel() {
		int maxLevel = (int)player[LEVEL_HIGH];
		int nowLevel = (int)player[CURRENT_LEVEL];
		// Raises the high level by one only when the current level has reached it and it is under
		// 100: high 3 with current 3 gives 4; high 5 with current 3 stays 5.
		if (maxLevel <= nowLevel && maxLevel < MAX_LEVEL) {
			maxLevel++;
			UserScript.Set(LEVEL_HIGH, maxLevel);
		}
	}

	public static void InitCurrent(int level, int stageBorder) {
		UserScript.Set(CURRENT_LEVEL, level);
		UserScript.Set(CURRENT_POINT, 0);
		UserScript.Set(CURRENT_HIT, 0);
		UserScript.Set(CURRENT_AMOUNT, 0);
		UserScript.ResetCurrent(stageBorder);
	}


	public static void Init() {
		// Defaults must exist before LoadPlayer, because SetPlayerKeys copies from them.
		if (initFlag) {
			initFlag = false;
			SetDefaultPlayer();
			LoadPlayer();
		}
	}
	public static void SetRecord(int level, float time, int coin) {
		float[] levels = (float[])player[RECORDS_TIME];
		// level must lie in 0 to MAX_LEVEL or the index throws; the time stays in memory until
		// SavePlayer.
		levels[level] = time;
		player[RECORDS_TIME] = levels;
	}
	public static float GetTimeRecord(int level) {
		float[] levels = (float[])player[RECORDS_TIME];
		return levels[level];
	}

	public static object Get<T>(string key) 
	{
		// Returns the stored object, or default(T) boxed when the key is missing; throws if Init
		// has not created player.
		if (player.ContainsKey(key)) 
		{
			return player[key];
		}
		return default(T);
	}
	public static bool Set(string key, object value) 
	{
		// Keys outside defaultPlayer return false and leave player unchanged.
		if (!defaultPlayer.ContainsKey(key)) 
		{
			return false;
		}
		player[key] = value;
		return true;
	}
	private static void SetPlayerKeys() {
		foreach (string key in defaultPlayer.Keys) {
			// Only missing keys are filled, so stored values win and a saved table lacking a key
			// gains its default.
			if (!player.ContainsKey(key)) {
				player[key] = defaultPlayer[key];
			}
		}		
	}
	public static void LoadPlayer() {
		if (player == null) {
			player = (Hashtable)Load<Hashtable>(PLAYER_KEY);
			// With no saved entry Load returns null, giving an empty table that SetPlayerKeys
			// fills.
			if (player == null) {
				player = new Hashtable();
			}
		}
		SetPlayerKeys();
	}
	public static void SavePlayer() {
		// Syncs the running total into the table before serializing, so the saved ALL_POINT
		// includes AddPoint's additions.
		UserScript.Set(ALL_POINT, point_all);
		Save(PLAYER_KEY, player);
	}


	private static void Save(string prefKey, object serializableObject)
	{
		BinaryFormatter bf = new BinaryFormatter();
		MemoryStream ms = new MemoryStream();
		bf.Serialize(ms, serializableObject);
		// PlayerPrefs stores strings, so the binary stream is base64-encoded.
		string base64 = Convert.ToBase64String(ms.ToArray());
		PlayerPrefs.SetString(prefKey, base64);
	}
	private static object Load<T>(string prefKey)
	{
		if (!PlayerPrefs.HasKey(prefKey))
		{
			return default(T);
		}
		BinaryFormatter bf = new BinaryFormatter();
		bf.Binder = new PlayerBinder();
		string base64 = PlayerPrefs.GetString(prefKey);
		MemoryStream ms = new MemoryStream(Convert.FromBase64String(base64));
		return (T)bf.Deserialize(ms);
	}

	// only the types stored in the player data may be read back
	private sealed class PlayerBinder : SerializationBinder
	{
		/// <summary>
		/// Accepts the CurrentResult enum, and from the core library primitives, string, Hashtable
		/// and arrays of primitives or objects; any other type, or one that does not resolve,
		/// throws SerializationException, which passes out through LoadPlayer.
		/// </summary>
		public override Type BindToType(string assemblyName, string typeName)
		{
			Type type = Type.GetType(typeName + ", " + assemblyName);
			if (type == typeof(CurrentResult)) {
				return type;
			}
			if (type != null && type.Assembly == typeof(object).Assembly) {
				if (type.IsPrimitive || type == typeof(string) || type == typeof(Hashtable)) {
					return type;
				}
				if (type.IsArray && (type.GetElementType().IsPrimitive || type.GetElementType() == typeof(object))) {
					return type;
				}
			}
			throw new SerializationException("Unexpected type in player data: " + typeName);
		}
	}
}
