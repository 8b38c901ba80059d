/*
 * Static fields carry the chosen song and its audio file across scene loads.
 */
using UnityEngine;

public class GlobalSettings : MonoBehaviour {
	public static string currentSong;
	public static string currentMP3;
	public static bool playedOnce;
}
