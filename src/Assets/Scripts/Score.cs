/*
 * Shared point values for hits and kills, with special-attack kills worth more.
 */
using UnityEngine;

public class Score : MonoBehaviour {
	public static int SCORE_HIT = 100;
	public static int SCORE_KILL = 200;
	public static int SCORE_KILL_LIGHTNING = 500;
	public static int SCORE_KILL_SMASH = 400;
	public static int SCORE_KILL_TORNADO = 300;
}
