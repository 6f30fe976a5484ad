/*
 * Forwards any object to Unity's console log through Debug.Log.
 */
using UnityEngine;

public class DebugScript {
	public static void Log(object obj) {
		Debug.Log(obj);
	}
}
