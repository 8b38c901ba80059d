using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TimelineTests {
	private static List<TimelineEvent> events(TimelineEvent first) {
		List<TimelineEvent> list = new List<TimelineEvent>();
		for (TimelineEvent e = first; e != null; e = e.next) {
			list.Add(e);
		}
		return list;
	}

	[Fact]
	public void conductorAddsTheSongsTimelineAndBuildsItInTimeOrder() {
		Game.start("prototype");
		Game.run(1.2f);
		ConductorScript conductor = GameObject.FindWithTag("Conductor").GetComponent<ConductorScript>();
		Assert.NotNull(conductor.GetComponent("tlPrototype"));
		List<TimelineEvent> list = events(conductor.getTimeline().getFirst());
		for (int i = 1; i < list.Count; i++) {
			Assert.True(list[i - 1].getSeconds() <= list[i].getSeconds());
		}
		TimelineEvent smash = list.Find(e => e.getEvent() == Events.EVENT_ATTACK_SMASH);
		Assert.Contains(list, e => e.getEvent() == Events.EVENT_SMASH_ATTACK_START && Mathf.Abs(e.getSeconds() - (smash.getSeconds() - 0.25f)) < 0.001f);
		Assert.Contains(list, e => e.getEvent() == Events.EVENT_SMASH_ATTACK_END && Mathf.Abs(e.getSeconds() - (smash.getSeconds() + 0.25f)) < 0.001f);
	}
}
