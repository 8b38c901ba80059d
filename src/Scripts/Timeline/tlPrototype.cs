/*
 * Scripts the prototype level's events: setupTimeline sends addEvent messages on this object for
 * announcements, enemy numbers, attacks, tornadoes and the song and game end, then sends the
 * announcement texts with setAnnouncements. The chorus helpers add a fixed attack pattern offset
 * by fStart, so each chorus is placed by its start time.
 */
using UnityEngine;

public class tlPrototype : MonoBehaviour
{

	private				string[]		announcements;
	
	private void setupChorusOne(float fStart)
	{
		// Attacks at 0, 0.4, 0.6, 1, 1.62, 1.812 and 2.025 s after fStart, then two combo hits
		// 0.15 s apart at 6 s.
		SendMessage ("addEvent", new TimelineEvent(fStart, Events.EVENT_ATTACK_BASIC, 1));
		SendMessage ("addEvent", new TimelineEvent(fStart + 0.4f, Events.EVENT_ATTACK_COMBO, 1));
		SendMessage ("addEvent", new TimelineEvent(fStart + 0.6f, Events.EVENT_ATTACK_COMBO, 1));
		SendMessage ("addEvent", new TimelineEvent(fStart + 1, Events.EVENT_ATTACK_BASIC, 1));
		SendMessage ("addEvent", new TimelineEvent(fStart + 1.62f, Events.EVENT_ATTACK_COMBO, 1));
		SendMessage ("addEvent", new TimelineEvent(fStart + 1.812f, Events.EVENT_ATTACK_COMBO, 1));
		SendMessage ("addEvent", new TimelineEvent(fStart + 2.025f, Events.EVENT_ATTACK_COMBO, 1));
		
		SendMessage ("addEvent", new TimelineEvent(fStart + 6, Events.EVENT_ATTACK_COMBO, 1));
		SendMessage ("addEvent", new TimelineEvent(fStart + 6.15f, Events.EVENT_ATTACK_COMBO, 1)); 
		}
	
	private void setupChorusTwo(float fStart)
	{
		// Four basic attacks 0.65 s apart from 0 to 1.95 s, then three 0.55 s apart from 3.5 to
		// 4.6 s, then a smash at 5.7 s.
		for (int i = 0; i < 4; i++) {
			SendMessage ("addEvent", new TimelineEvent(fStart + i * 0.65f, Events.EVENT_ATTACK_BASIC, 1));	
		}
		
		for (int i = 0; i < 3; i++) {
			SendMessage ("addEvent", new TimelineEvent(fStart + 3.5f + i * 0.55f, Events.EVENT_ATTACK_BASIC, 1));	
		}
		
		SendMessage ("addEvent", new TimelineEvent(fStart + 3.5f + 2.2f, Events.EVENT_ATTACK_SMASH, 1));	
	}
	
	private void setupTimeline()
	{
		// These indices are the parameters of the announcement events below.
		announcements						= new string[10];
		announcements[0]					= "Thanks for trying out the prototype. Here's some quick tips.";
		announcements[1]					= "Move with the keyboard arrows or WASD\nAttack with the left mouse button.";
		announcements[2]					= "To perform a special attack, attack when the note has reached the end of the line."; 
		announcements[3]					= "Now time your attacks to the tune of this song.";
		announcements[4]					= "Hold down the left mouse button to perform this attack.";
		announcements[5]					= "The goal of the game is to unleash special attacks by timing your attacks to the song.";
		
		SendMessage ("addEvent", new TimelineEvent(0.1f, Events.EVENT_ENEMY_NUMBERS, 5));
		
		// For announcements the parameter indexes the array above; the -1 at 45 s gets an empty
		// string from getAnnouncement.
		SendMessage ("addEvent", new TimelineEvent(0.5f, Events.EVENT_ANNOUNCEMENT, 0));
		SendMessage ("addEvent", new TimelineEvent(5, Events.EVENT_ANNOUNCEMENT, 1));
		
		SendMessage ("addEvent", new TimelineEvent(15, Events.EVENT_ANNOUNCEMENT, 5));
		SendMessage ("addEvent", new TimelineEvent(15, Events.EVENT_ANNOUNCEMENT, 2));
		SendMessage ("addEvent", new TimelineEvent(20, Events.EVENT_ANNOUNCEMENT, 3));
		
		SendMessage ("addEvent", new TimelineEvent(20, Events.EVENT_ENEMY_NUMBERS, 8));

		// The two choruses span 20.95 to 27.1 s and 27.9 to 34.05 s, ending before the first
		// tornado at 34.5 s.
		setupChorusOne(20.95f);
		setupChorusOne(27.9f);
		
		SendMessage ("addEvent", new TimelineEvent(32, Events.EVENT_ANNOUNCEMENT, 4));
		
		// Tornado
		SendMessage ("addEvent", new TimelineEvent(34.5f, Events.EVENT_ATTACK_TORNADO_START, 1));
		SendMessage ("addEvent", new TimelineEvent(37.5f, Events.EVENT_ATTACK_TORNADO_END, 1)); 
		SendMessage ("addEvent", new TimelineEvent(38.0f, Events.EVENT_ATTACK_SMASH, 1));
		
		SendMessage ("addEvent", new TimelineEvent(41.2f, Events.EVENT_ATTACK_TORNADO_START, 1));
		SendMessage ("addEvent", new TimelineEvent(44.2f, Events.EVENT_ATTACK_TORNADO_END, 1)); 
		SendMessage ("addEvent", new TimelineEvent(44.7f, Events.EVENT_ATTACK_SMASH, 1));

		SendMessage ("addEvent", new TimelineEvent(45, Events.EVENT_ANNOUNCEMENT, -1));
		
		// Chorus two lasts 5.7 s and repeats every 6.9 s, from 48.5 to 74.9 s.
		setupChorusTwo (48.5f);
		setupChorusTwo (55.4f);
		setupChorusTwo (62.3f);
		setupChorusTwo (69.2f);
		
		SendMessage ("addEvent", new TimelineEvent(75f, Events.EVENT_ENEMY_NUMBERS, 3));
		SendMessage ("addEvent", new TimelineEvent(76f, Events.EVENT_ATTACK_TORNADO_START, 1));
		SendMessage ("addEvent", new TimelineEvent(79f, Events.EVENT_ATTACK_TORNADO_END, 1)); 
		SendMessage ("addEvent", new TimelineEvent(80f, Events.EVENT_ENEMY_NUMBERS, 0));
		
		
		SendMessage ("addEvent", new TimelineEvent(82.7f, Events.EVENT_ATTACK_TORNADO_START, 1));
		SendMessage ("addEvent", new TimelineEvent(85.7f, Events.EVENT_ATTACK_TORNADO_END, 1)); 
		SendMessage ("addEvent", new TimelineEvent(90f, Events.EVENT_SONG_END, 1));
		SendMessage ("addEvent", new TimelineEvent(92f, Events.EVENT_GAME_END, 1));

		// getAttacks keeps dummy events, and buildTimeline extends the track to their time without
		// drawing a marker.
		SendMessage ("addEvent", new TimelineEvent(120, Events.EVENT_DUMMY, 1));
	
		SendMessage ("setAnnouncements", announcements);
	}
}
