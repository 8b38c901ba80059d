using UnityEngine;

public class Events : MonoBehaviour {
	public static int EVENT_LEVEL;
	public static int EVENT_MODERATE = 2;
	public static int EVENT_SPAWN = 3;
	public static int EVENT_TAG = 4;
	public static int EVENT_DISTANCE = 5;
	public static int EVENT_TAG_TIME = 8;
	public static int EVENT_GOTO_TIME = 9;
	public static int EVENT_ANNOUNCEMENT = 10;
	public static int EVENT_ENEMY_NUMBERS = 11;
	
	public static int EVENT_ATTACK_LIGHTNING = 200;
	public static int EVENT_LIGHTNING_ATTACK_ON = 201;
	public static int EVENT_LIGHTNING_ATTACK_OFF = 202;
	
	public static int EVENT_ATTACK_SLASH = 100;
	public static int EVENT_SLASH_ATTACK_ON = 101;
	public static int EVENT_SLASH_ATTACK_OFF = 102;
	
	public static int EVENT_ATTACK_SMASH = 200;
	public static int EVENT_SMASH_ATTACK_START = 201;
	public static int EVENT_SMASH_ATTACK_END = 202;
	
	public static int EVENT_ATTACK_TORNADO = 300;
	public static int EVENT_ATTACK_TORNADO_START = 301;
	public static int EVENT_TORNADO_ATTACK_ON = 302;
	public static int EVENT_TORNADO_ATTACK_OFF = 303;
	public static int EVENT_TORNADO_OFF = 305;
	public static int EVENT_ATTACK_TORNADO_END = 304;
	
	public static int EVENT_ATTACK_COMBO = 400;
	public static int EVENT_ATTACK_COMBO_START = 401;
	public static int EVENT_ATTACK_COMBO_END = 402;
	
	public static int EVENT_ATTACK_BLOCK = 500;
	public static int EVENT_ATTACK_BLOCK_START = 501;
	public static int EVENT_ATTACK_BLOCK_END = 502;
	public static int EVENT_ATTACK_BLOCK_ENEMY = 503;
	
	public static int EVENT_ATTACK_BASIC = 600;
	public static int EVENT_ATTACK_BASIC_START = 601;
	public static int EVENT_ATTACK_BASIC_END = 602;
	
	public static int EVENT_SONG_END = 999;
	public static int EVENT_GAME_END = 1000;
	
	//Dummy event used as a place-holder
	public static int EVENT_DUMMY = -1;
}
