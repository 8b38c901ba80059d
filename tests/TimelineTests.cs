/*
 * Starts the prototype level, runs it 1.2 seconds, then checks that the conductor has a
 * tlPrototype component and a time-sorted event list whose 42 attacks each have paired events a
 * quarter second around them.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TimelineTests {
	[Fact]
	public void conductorAddsTheSongsTimelineAndBuildsItInTimeOrder() {
		Game.start("prototype");
		Game.run(1.2f);
		ConductorScript conductor = GameObject.FindWithTag("Conductor").GetComponent<ConductorScript>();
		Assert.NotNull(conductor.GetComponent("tlPrototype"));
		List<TimelineEvent> list = Play.events(conductor.getTimeline().getFirst());
		// Neighbouring events may share a time, but none may precede its predecessor.
		for (int i = 1; i < list.Count; i++) {
			Assert.True(list[i - 1].getSeconds() <= list[i].getSeconds());
		}
		List<TimelineEvent> attacks = list.FindAll(e => e.getEvent() == Events.EVENT_ATTACK_BASIC || e.getEvent() == Events.EVENT_ATTACK_SMASH || e.getEvent() == Events.EVENT_ATTACK_TORNADO_START);
		Assert.Equal(42, attacks.Count);
		foreach (TimelineEvent attack in attacks) {
			// The attack's code plus one must sit 0.25 s earlier, and plus two 0.25 s later,
			// within 0.001 s to absorb float error.
			Assert.Contains(list, e => e.getEvent() == attack.getEvent() + 1 && Mathf.Abs(e.getSeconds() - (attack.getSeconds() - 0.25f)) < 0.001f);
			Assert.Contains(list, e => e.getEvent() == attack.getEvent() + 2 && Mathf.Abs(e.getSeconds() - (attack.getSeconds() + 0.25f)) < 0.001f);
		}
	}
}
