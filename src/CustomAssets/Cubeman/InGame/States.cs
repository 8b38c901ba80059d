/*
 * Integer codes for actor states, with STATE_IDLE left at 0. They are static fields, not
 * constants, so an assignment changes the value everywhere.
 */
using UnityEngine;

public class States : MonoBehaviour {
	public static int STATE_IDLE;
	public static int STATE_SURROUND = 1;
	public static int STATE_PREPARE_ATTACK = 2;
	public static int STATE_ATTACK = 3;
	public static int STATE_HIT = 4;
	public static int STATE_RETREAT = 5;
	public static int STATE_PERFORM_ATTACK = 6;
	public static int STATE_SPAWNING = 7;
	public static int STATE_MOVETO = 8;
	public static int STATE_BLOCK = 9;
	public static int STATE_DEAD = 999;
}
