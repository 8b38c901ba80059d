/*
 * Integer ids for timeline events, which ConductorScript.performEvent switches on and its Update
 * compares against. Control events sit below 100; each attack family takes a block of hundreds,
 * with the beat at N00, a start at N01 and an end at N02, such as 600, 601 and 602 for basic
 * attacks. Tornado adds on and off ids.
 */
using UnityEngine;

public class Events : MonoBehaviour {
	public const int EVENT_LEVEL = 0;
	public const int EVENT_MODERATE = 2;
	public const int EVENT_SPAWN = 3;
	public const int EVENT_TAG = 4;
	public const int EVENT_DISTANCE = 5;
	public const int EVENT_TAG_TIME = 8;
	public const int EVENT_GOTO_TIME = 9;
	public const int EVENT_ANNOUNCEMENT = 10;
	public const int EVENT_ENEMY_NUMBERS = 11;
	
	public const int EVENT_ATTACK_LIGHTNING = 200;
	public const int EVENT_LIGHTNING_ATTACK_ON = 201;
	public const int EVENT_LIGHTNING_ATTACK_OFF = 202;
	
	public const int EVENT_ATTACK_SLASH = 100;
	public const int EVENT_SLASH_ATTACK_ON = 101;
	public const int EVENT_SLASH_ATTACK_OFF = 102;
	
	public const int EVENT_ATTACK_SMASH = 200;
	public const int EVENT_SMASH_ATTACK_START = 201;
	public const int EVENT_SMASH_ATTACK_END = 202;
	
	public const int EVENT_ATTACK_TORNADO = 300;
	public const int EVENT_ATTACK_TORNADO_START = 301;
	public const int EVENT_TORNADO_ATTACK_ON = 302;
	public const int EVENT_TORNADO_ATTACK_OFF = 303;
	public const int EVENT_TORNADO_OFF = 305;
	public const int EVENT_ATTACK_TORNADO_END = 304;
	
	public const int EVENT_ATTACK_COMBO = 400;
	public const int EVENT_ATTACK_COMBO_START = 401;
	public const int EVENT_ATTACK_COMBO_END = 402;
	
	public const int EVENT_ATTACK_BLOCK = 500;
	public const int EVENT_ATTACK_BLOCK_START = 501;
	public const int EVENT_ATTACK_BLOCK_END = 502;
	/// <summary>
	/// Makes the conductor send a timed attack from the enemy nearest the player on its next frame.
	/// </summary>
	public const int EVENT_ATTACK_BLOCK_ENEMY = 503;
	
	public const int EVENT_ATTACK_BASIC = 600;
	public const int EVENT_ATTACK_BASIC_START = 601;
	public const int EVENT_ATTACK_BASIC_END = 602;
	
	public const int EVENT_SONG_END = 999;
	public const int EVENT_GAME_END = 1000;
	
	//Dummy event used as a place-holder
	public const int EVENT_DUMMY = -1;
}
