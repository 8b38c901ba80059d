/*
 * Keeps a song's game events in a singly linked list sorted by time, with first as head and
 * currentEvent as a playback cursor. addEvent inserts in order and, for attacks, also inserts
 * derived events: a pair a threshold before and after (event id plus 1 and plus 2), an enemy block
 * a second before a block, and start and end markers around runs of close combo hits.
 * finishTimeline closes a run still open after the last addEvent. getAttacks builds a separate
 * copied list with tornadoes expanded into ticks; TimelineEvent is the node type.
 */
using UnityEngine;

public class Timeline
{
	public			TimelineEvent[]		events;
	public			string[]			announcements;

	private			TimelineEvent		first;
	private			TimelineEvent		currentEvent;

	// EVENT_ATTACK_COMBO
	private			bool				bPerformingComboAttack;
	private			float				fPreviousComboAttack		= -1;
	
	private			float				threshold					= 0.25f;
	private			float				thresholdCombo				= 0.15f;
	
	public Timeline()
	{
	}

	public void addEvent(TimelineEvent tle)
	{

		// Prepare basic attacks, smash and block
		if (tle.getEvent() == Events.EVENT_ATTACK_BASIC ||
			tle.getEvent() == Events.EVENT_ATTACK_COMBO ||
			tle.getEvent() == Events.EVENT_ATTACK_SMASH||
			tle.getEvent() == Events.EVENT_ATTACK_TORNADO_START ||
			tle.getEvent() == Events.EVENT_ATTACK_SLASH ||
			tle.getEvent() == Events.EVENT_ATTACK_BLOCK)
		{
			int 		iParameter 			= tle.getParameter();
		


			if (tle.getEvent() != Events.EVENT_ATTACK_COMBO ) {
				// e.g. a basic attack at 20.95 s gets its plus-1 event at 20.70 s and its plus-2
				// event at 21.20 s; combo hits get no such pair.
				addEvent(new TimelineEvent(tle.getSeconds() - threshold,
										   tle.getEvent() + 1,
										   iParameter));
				addEvent(new TimelineEvent(tle.getSeconds() + threshold,
										   tle.getEvent() + 2,
										   iParameter));
			}
			
			if (tle.getEvent() == Events.EVENT_ATTACK_BLOCK) {
				addEvent(new TimelineEvent(tle.getSeconds() - 1, Events.EVENT_ATTACK_BLOCK_ENEMY, iParameter));
			}


			// An open run ends when any attack comes at least 0.3 s after the last combo hit, with
			// the end marker 0.15 s after that hit; e.g. combos at 21.35 and 21.55 s stay one run,
			// and a basic at 21.95 s ends it at 21.70 s. A closer attack extends the run instead.
			if (bPerformingComboAttack) {
				if (tle.getSeconds() - fPreviousComboAttack >= thresholdCombo * 2) {
					addEvent(new TimelineEvent(fPreviousComboAttack + thresholdCombo, Events.EVENT_ATTACK_COMBO_END, 0));	
					bPerformingComboAttack = false;
					
					if (tle.getEvent() != Events.EVENT_ATTACK_COMBO)
						fPreviousComboAttack = -0.5f;
				}
				else {
					fPreviousComboAttack = tle.getSeconds();	
				}
			}
			
			// A combo hit with no open run starts one, with a start marker 0.15 s before it.
			if (!bPerformingComboAttack && tle.getEvent() == Events.EVENT_ATTACK_COMBO) {
				fPreviousComboAttack = tle.getSeconds();
				addEvent(new TimelineEvent(fPreviousComboAttack - thresholdCombo, Events.EVENT_ATTACK_COMBO_START, 0));
				bPerformingComboAttack = true;	
			}
		}
		
		// The new event goes after every earlier event and before existing events at the same
		// time, except that an equal-time head stays first.
		if (first != null && first.getSeconds() <= tle.getSeconds()) {
			TimelineEvent 		tleCurrent				= first;
			
			while(tleCurrent.next != null && tleCurrent.next.getSeconds() < tle.getSeconds()) {
				tleCurrent		= tleCurrent.next;	
			}
		
			TimelineEvent 		tleTemp					= tleCurrent.next;
			
			tleCurrent.next = tle;
			tle.next		= tleTemp;
		}
		else  {
			tle.next		= first;
			first			= tle;
			currentEvent	= first;
		}
	}
	

	public string getAnnouncement(int i)
	{
		if (i >= 0)
			return announcements[i];
		else
			return string.Empty;
	}
	
	public void setAnnouncements(string[] announcements)
	{
		this.announcements = announcements;	
	}
	
	public void finishTimeline()
	{
	
		// Check if player was performing combo
		if (bPerformingComboAttack) {
			addEvent(new TimelineEvent(fPreviousComboAttack + threshold, Events.EVENT_ATTACK_COMBO_END, 0));	
			bPerformingComboAttack = false;
		}
	}
	
	public TimelineEvent gotoEvent(float fSeconds)
	{
		Debug.Log ("Seconds: " + fSeconds);
	
		currentEvent = first;
	
		int			iCancel	= 0;
		
		// Walks from the head to the first event at or after fSeconds, stopping after at most 249
		// steps.
		while (currentEvent != null && currentEvent.getSeconds() < fSeconds && ++iCancel < 250) {
			currentEvent = currentEvent.next;
		}		
		
		if (currentEvent == null)
			return getNextEvent();
		
		return currentEvent;
	}
	
	public TimelineEvent getNextEvent()
	{
		TimelineEvent		te = currentEvent;
		
		if (te == null)
			te = new TimelineEvent(100000000000000f, Events.EVENT_DUMMY);
		else
			currentEvent	= currentEvent.next;
		
		return te;
	}
	
	public TimelineEvent getAttacks()
	{
		TimelineEvent		tleCurrent		= first;
		TimelineEvent		timeline	= null;
		TimelineEvent		timelineEnd	= null;
		
		
		while (tleCurrent != null) {
			// Copy timeline
			if (tleCurrent.getEvent() == Events.EVENT_DUMMY ||tleCurrent.getEvent() == Events.EVENT_ATTACK_COMBO || tleCurrent.getEvent() == Events.EVENT_ATTACK_SMASH || tleCurrent.getEvent() == Events.EVENT_ATTACK_SLASH ||tleCurrent.getEvent() == Events.EVENT_ATTACK_BLOCK ||tleCurrent.getEvent() == Events.EVENT_ATTACK_BASIC){
				// Copies nodes rather than linking them, so the new list can be walked and cut
				// without touching this timeline.
				TimelineEvent ev	= tleCurrent.copy();
				
				if (timeline != null) {
					timelineEnd.next	= ev;
				}
				else  {
					timeline			= ev;
				}
				
				timelineEnd	= ev;
			}
			else if (tleCurrent.getEvent() == Events.EVENT_ATTACK_TORNADO_START) {
				float		fStart		= tleCurrent.getSeconds();
				TimelineEvent	tornadoEnd	= tleCurrent;
				
				while (tornadoEnd.getEvent() != Events.EVENT_ATTACK_TORNADO_END) {
					tornadoEnd = tornadoEnd.next;
				}
				
				float		fEnd		= tornadoEnd.getSeconds();
				
				for (float i = fStart; i < fEnd; i += 0.05f) {
					TimelineEvent		temp = new TimelineEvent(i, Events.EVENT_ATTACK_TORNADO, 1);
					
					if (timeline != null) {
						timelineEnd.next	= temp;
					}
					else  {
						timeline			= temp;
					}
					
					timelineEnd = temp;
				}
				
				TimelineEvent	tornadoEndEvent = new TimelineEvent(fEnd, Events.EVENT_TORNADO_OFF, 1);
				timelineEnd.next = tornadoEndEvent;
				timelineEnd = timelineEnd.next;
			}
						
			tleCurrent = tleCurrent.next;
		}
		
		return timeline;
	}
	
	public TimelineEvent getFirst()
	{
		return first;
	}
	
	public void removeEventAfterSeconds(int iEvent, float seconds)
	{
		TimelineEvent		tle = first;
		
		// Stops at the last node before seconds, then unlinks the first later node with id iEvent;
		// the head is never the one removed.
		while (tle.next.getSeconds() < seconds) {
			tle 	= tle.next;
		}
		
		while (tle.next.getEvent() != iEvent) {
			tle		= tle.next;			
		}
		
		tle.next	= tle.next.next;
	}
	
	public void clearTimeline()
	{
		first	= null;
	}
	
	public void debugOutput()
	{
		TimelineEvent		tle		= first;
		
		while (tle != null) {
			Debug.Log (tle.getSeconds() + ": " + tle.getEvent());
			tle		= tle.next;
		}
	}
	
}

public class TimelineEvent
{
	private		float			seconds;
	private		int				iEvent;
	private		int				parameter;

	private		GameObject		goEvent;
	public		TimelineEvent	prev;
	public		TimelineEvent	next;
	
	public TimelineEvent(float newSeconds, int newEvent, int newParameter)
	{
		seconds		= newSeconds;
		iEvent		= newEvent;
		parameter	= newParameter;
	}
	
	public TimelineEvent(float newSeconds, int newEvent)
	{
		seconds		= newSeconds;
		iEvent		= newEvent;
		parameter	= -1;
	}
	
	public TimelineEvent(GameObject goEvent)
	{
		this.goEvent	= goEvent;
	}
	
	public void setParameter(int newParameter)
	{
		parameter	= newParameter;
	}

	public void setSeconds(float newSeconds)
	{
		seconds		= newSeconds;
	}
	
	public float getSeconds()
	{
		return seconds;
	}
	
	public int getEvent()
	{
		return iEvent;
	}
	
	public int getParameter()
	{
		return parameter;
	}
	
	public GameObject getGameObject()
	{
		return goEvent;
	}
	
	public void setGameObject(GameObject newGo)
	{
		goEvent		= newGo;
	}
	
	public TimelineEvent copy()
	{
		return new TimelineEvent(seconds, iEvent, parameter);
		
	}
	
	public string toString()
	{
		return iEvent + " - " + seconds;
	}

}
