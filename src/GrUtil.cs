/*
 * Shared UI state: font sizes scaled once to screen height, a Japanese-or-English string picker,
 * and two flags that choose which group of menu buttons reacts to touches.
 */
using UnityEngine;

public static class GrUtil {

	public static int font100 = 100;
	public static int font60 = 60;
	public static int font40 = 40;
	public static int font32 = 32;
	public static int font24 = 24;
	public static int font16 = 16;

	private static bool yetFont = true;

	public static bool statusMenuButton = false;

	public static bool statusResultButton = false;

	public static string SelectMessage(string ja, string en) {
		if (Application.systemLanguage == SystemLanguage.Japanese) {
			return ja;
		}
		else {
			return en;
		}
	}

	public static void  Init() {
		SetFont();
	}

	public static void SetFont() {
		if (yetFont) {
			// Each size is its base value per 1000 pixels of height, truncated; at 1920 pixels
			// font24 becomes 46.
			font100 = (int)(100f * Screen.height / 1000.0f);
			font60 = (int)(60f * Screen.height / 1000.0f);
			font40 = (int)(40f * Screen.height / 1000.0f);
			font32 = (int)(32f * Screen.height / 1000.0f);
			font24 = (int)(24f * Screen.height / 1000.0f);
			font16 = (int)(16f * Screen.height / 1000.0f);
			yetFont = false;
		}
	}
}
