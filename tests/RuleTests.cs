using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The rules, branches and error paths that the game rests on.
public class RuleTests {
	/// <summary>
	/// Rounds to three places so sums such as 1.2 + 0.15 compare equal to the literals below.
	/// </summary>
	private static List<float> secondsOf(List<TimelineEvent> list, int iEvent) {
		return list.FindAll(e => e.getEvent() == iEvent).ConvertAll(e => (float) System.Math.Round(e.getSeconds(), 3));
	}

	[Fact]
	public void timelineClosesComboRunsAndWarnsBeforeABlock() {
		Timeline timeline = new Timeline();
		timeline.addEvent(new TimelineEvent(1.0f, Events.EVENT_ATTACK_COMBO, 1));
		timeline.addEvent(new TimelineEvent(1.2f, Events.EVENT_ATTACK_COMBO, 1));
		timeline.addEvent(new TimelineEvent(2.0f, Events.EVENT_ATTACK_BLOCK, 1));
		timeline.addEvent(new TimelineEvent(5.0f, Events.EVENT_ATTACK_COMBO, 1));
		timeline.addEvent(new TimelineEvent(5.1f, Events.EVENT_ATTACK_COMBO, 1));
		timeline.finishTimeline();
		List<TimelineEvent> list = Play.events(timeline.getFirst());
		// Combo hits 0.2 s apart form one run, opened 0.15 s before its first hit and closed 0.15
		// s after its last: 1.0/1.2 give 0.85 and 1.35, 5.0/5.1 give 4.85 and 5.35.
		Assert.Equal(new List<float> { 0.85f, 4.85f }, secondsOf(list, Events.EVENT_ATTACK_COMBO_START));
		Assert.Equal(new List<float> { 1.35f, 5.35f }, secondsOf(list, Events.EVENT_ATTACK_COMBO_END));
		// A block gets an enemy warning one second early and a window 0.25 s either side: 2.0
		// gives 1.0, 1.75 and 2.25.
		Assert.Equal(new List<float> { 1.0f }, secondsOf(list, Events.EVENT_ATTACK_BLOCK_ENEMY));
		Assert.Equal(new List<float> { 1.75f }, secondsOf(list, Events.EVENT_ATTACK_BLOCK_START));
		Assert.Equal(new List<float> { 2.25f }, secondsOf(list, Events.EVENT_ATTACK_BLOCK_END));
	}

	[Fact]
	public void timelineAttacksExpandATornadoIntoNotesAndItsEnd() {
		Timeline timeline = new Timeline();
		timeline.addEvent(new TimelineEvent(3, Events.EVENT_ANNOUNCEMENT, 0));
		timeline.addEvent(new TimelineEvent(5, Events.EVENT_ATTACK_SMASH, 1));
		timeline.addEvent(new TimelineEvent(10, Events.EVENT_ATTACK_TORNADO_START, 1));
		timeline.addEvent(new TimelineEvent(11, Events.EVENT_ATTACK_TORNADO_END, 1));
		timeline.addEvent(new TimelineEvent(12, Events.EVENT_ATTACK_BASIC, 1));
		// The announcement is left out. The smash comes first, then the tornado's 20 or 21 notes
		// within 10..11, then TORNADO_OFF at 11, then the basic, so the total is notes + 3.
		List<TimelineEvent> attacks = Play.events(timeline.getAttacks());
		Assert.Equal(Events.EVENT_ATTACK_SMASH, attacks[0].getEvent());
		List<TimelineEvent> notes = attacks.FindAll(e => e.getEvent() == Events.EVENT_ATTACK_TORNADO);
		Assert.InRange(notes.Count, 20, 21);
		Assert.All(notes, e => Assert.InRange(e.getSeconds(), 10, 11));
		Assert.Equal(Events.EVENT_TORNADO_OFF, attacks[notes.Count + 1].getEvent());
		Assert.Equal(11, attacks[notes.Count + 1].getSeconds());
		Assert.Equal(Events.EVENT_ATTACK_BASIC, attacks[attacks.Count - 1].getEvent());
		Assert.Equal(notes.Count + 3, attacks.Count);
	}

	[Fact]
	public void timelineGoesToATimeAndEndsOnASentinel() {
		Timeline timeline = new Timeline();
		for (int i = 1; i <= 3; i++) {
			timeline.addEvent(new TimelineEvent(i, Events.EVENT_ANNOUNCEMENT, i));
		}
		// gotoEvent(1.5) stops on the first event at or after 1.5, and the next getNextEvent
		// returns that same event again.
		Assert.Equal(2, timeline.gotoEvent(1.5f).getSeconds());
		Assert.Equal(2, timeline.getNextEvent().getParameter());
		Assert.Equal(3, timeline.getNextEvent().getParameter());
		TimelineEvent sentinel = timeline.getNextEvent();
		Assert.Equal(-1, sentinel.getEvent());
		Assert.True(sentinel.getSeconds() > 1e13f);
		Assert.Equal(string.Empty, timeline.getAnnouncement(-1));
	}

	[Fact]
	public void scoreIsMultipliedByTheModifierLosesTimingAndNeverGoesBelowZero() {
		Play.start("prototype");
		Play.until(() => Play.songTime > 2);
		ConductorScript conductor = Play.conductor;
		conductor.pauseGame();
		// The modifier tops out at 4. The first checkModifier keeps it, and a second with no raise
		// between drops it to 1.
		conductor.increaseModifier(5);
		Assert.Equal(2, conductor.calculateModifier());
		conductor.increaseModifier(100);
		Assert.Equal(4, conductor.calculateModifier());
		conductor.checkModifier();
		Assert.Equal(4, conductor.calculateModifier());
		conductor.checkModifier();
		Assert.Equal(1, conductor.calculateModifier());
		TimelineEvent next = Play.events(conductor.getTimeline().getFirst()).Find(e => e.getSeconds() >= conductor.getTimelineSeconds());
		int before = Play.score();
		conductor.increaseScore(1000, true);
		// The shown score changes only after a frame has run.
		Game.run(0.02f);
		// Timing costs 100 points per second away from the next event: 0.1 s off turns 1000 into
		// 990.
		Assert.Equal(before + 1000 - (int) (Mathf.Abs(next.getSeconds() - conductor.getTimelineSeconds()) * 100), Play.score());
		conductor.addScore(-5000, Play.player.transform.position);
		Game.run(0.02f);
		// A loss larger than the score leaves it at 0.
		Assert.Equal(0, Play.score());
		conductor.increasePower(60);
		// After a raise of 60, a spend of 50 is allowed and a further spend of 1 is refused.
		Assert.True(conductor.decreasePower(50));
		Assert.False(conductor.decreasePower(1));
	}

	[Fact]
	public void specialAttackWindowsCountUpAndDownAndAGotoReturnsToTheTag() {
		Play.start("prototype");
		Play.until(() => Play.songTime > 1);
		ConductorScript c = Play.conductor;
		// Each pair is {open, close}. Windows count, so a close on a closed window stays closed
		// and two opens need two closes.
		int[,] windows = { { 401, 402 }, { 201, 202 }, { 302, 303 }, { 501, 502 }, { 601, 602 }, { 101, 102 } };
		System.Func<bool>[] open = { c.isComboSpecialAttack, c.isSmashSpecialAttack, c.isTornadoSpecialAttack, c.isBlockSpecialAttack, c.isBasicSpecialAttack, c.isSlashSpecialAttack };
		for (int i = 0; i < open.Length; i++) {
			c.performEvent(new TimelineEvent(0, windows[i, 1]));
			Assert.False(open[i]());
			c.performEvent(new TimelineEvent(0, windows[i, 0]));
			Assert.True(open[i]());
			c.performEvent(new TimelineEvent(0, windows[i, 0]));
			c.performEvent(new TimelineEvent(0, windows[i, 1]));
			Assert.True(open[i]());
			c.performEvent(new TimelineEvent(0, windows[i, 1]));
			Assert.False(open[i]());
		}
		// The tag stores 12 s. The goto jumps the song there and closes the open combo window, and
		// the next event from 12 on is at 15.
		c.performEvent(new TimelineEvent(12, Events.EVENT_TAG_TIME));
		c.performEvent(new TimelineEvent(0, Events.EVENT_ATTACK_COMBO_START));
		c.performEvent(new TimelineEvent(0, Events.EVENT_GOTO_TIME));
		Assert.False(c.isComboSpecialAttack());
		Assert.Equal(12, Play.songTime);
		Game.run(0.02f);
		Assert.Equal(15, Play.events(c.getTimeline().getFirst()).Find(e => e.getSeconds() >= 12).getSeconds());
		Play.until(() => Play.songTime > 15.1f);
		Assert.Contains("The goal of the game is to unleash special attacks by timing your attacks to the song.", Play.texts());
		Play.until(() => Play.songTime > 20.1f);
		// The basic special attack shows as upcoming only between 20.1 and 20.3 s.
		Assert.Equal(-1, c.upcomingSpecialAttack());
		Play.until(() => Play.songTime > 20.3f);
		Assert.Equal(Events.EVENT_ATTACK_BASIC_START, c.upcomingSpecialAttack());
	}

	[Fact]
	public void conductorFreezesRestoresEndsAndDestroysTheEnemies() {
		Play.start("prototype");
		Play.until(() => Play.enemies.Length >= 5, 10);
		ConductorScript c = Play.conductor;
		// No new spawns, so the enemy list changes only through this test.
		c.spawnEnemies = false;
		GameObject[] enemies = Play.enemies;
		enemies[0].SendMessage("attack", false);
		List<int> states = new List<int>();
		foreach (GameObject e in enemies) {
			states.Add(e.GetComponent<EnemyControl>().getState());
		}
		// The special attack idles every enemy and stops handing out states. Its end restores each
		// survivor's saved state in order, so the destroyed first enemy drops out of the list.
		c.setupSpecialAttack();
		Assert.False(c.handOutStates);
		Assert.All(enemies, e => Assert.Equal(States.STATE_IDLE, e.GetComponent<EnemyControl>().getState()));
		Object.Destroy(enemies[0]);
		// Object.Destroy takes effect only after the frame.
		Game.run(0.02f);
		c.endSpecialAttack();
		Assert.True(c.handOutStates);
		enemies = Play.enemies;
		Assert.Equal(states.GetRange(1, enemies.Length), new List<GameObject>(enemies).ConvertAll(e => e.GetComponent<EnemyControl>().getState()));
		c.endAllAttacks();
		Assert.All(enemies, e => Assert.Equal(States.STATE_SURROUND, e.GetComponent<EnemyControl>().getState()));
		Assert.Equal(enemies.Length, c.getNoEnemies());
		c.destroyAllEnemies();
		Game.run(0.02f);
		Assert.Equal(0, c.getNoEnemies());
	}

	[Fact]
	public void attacksGoForAttackersFirstChainAcrossEnemiesAndNeedAnEnemyNearTheClick() {
		Play.start("prototype");
		Play.until(() => Play.songTime > 1);
		PlayerControl control = Play.player.GetComponent<PlayerControl>();
		// One enemy is 2.5 ahead, one 2.5 behind. The first click hits once (3 to 2); the second,
		// chained, hits twice (3 to 1).
		GameObject[] placed = Play.enemiesAt(Vector3.forward * 2.5f, Vector3.forward * -2.5f);
		Play.clickOn(placed[0]);
		Play.until(() => placed[0].GetComponent<EnemyControl>().getHP() == 2, 0.5f);
		Play.clickOn(placed[1]);
		Play.until(() => placed[1].GetComponent<EnemyControl>().getHP() < 3, 0.5f);
		Assert.Equal(1, placed[1].GetComponent<EnemyControl>().getHP());

		Game.run(1);
		placed = Play.enemiesAt(Vector3.forward * 7 + Vector3.right, Vector3.forward * 7 - Vector3.right);
		// The attacking enemy is chosen even though the click lies between the two.
		placed[1].SendMessage("attack", false);
		Host.mousePosition = Camera.main.WorldToScreenPoint(Play.player.transform.position + Play.player.transform.rotation * Vector3.forward * 7);
		Game.command("click");
		Assert.Equal(placed[1], control.currentTarget);
		Play.until(() => control.currentTarget == null, 2);
		// A click near no enemy selects nothing.
		Host.mousePosition = new Vector3(5, 5, 0);
		Game.command("click");
		Assert.Null(control.currentTarget);
	}

	[Fact]
	public void comboJumpsToItsTargetAndKillsItWhenTheWindowCloses() {
		Play.start("prototype");
		// Inside the combo window, a click jumps the player to within 3 units of the target, and
		// the kill when the window closes gives 100 points.
		Play.startSongAt(21);
		Play.until(() => Play.songTime > 21.25f);
		GameObject enemy = Play.enemiesAt(Vector3.forward * 8)[0];
		PlayerControl control = Play.player.GetComponent<PlayerControl>();
		Play.clickOn(enemy);
		Assert.True(control.performingComboAttack);
		Assert.True(Vector3.Distance(Play.player.transform.position, enemy.transform.position) < 3);
		Play.until(() => !control.performingComboAttack, 1);
		Assert.True(enemy.GetComponent<EnemyControl>().isDead());
		Game.run(0.02f);
		Assert.Equal(100, Play.score());
	}

	[Fact]
	public void tornadoHeldKillsThoseWithinReachAndItsEffectFollowsThePlayer() {
		Play.start("prototype");
		Play.startSongAt(34);
		Play.until(() => Play.songTime > 34.3f);
		GameObject[] placed = Play.enemiesAt(Vector3.forward * 5, Vector3.forward * 15);
		int before = Play.enemies.Length;
		// A held tornado kills the enemy 5 ahead but not the one 15 ahead, at 300 points a kill.
		Host.mouseButtons[0] = true;
		Game.run(0.04f);
		Assert.True(placed[0].GetComponent<EnemyControl>().isDead());
		Assert.False(placed[1].GetComponent<EnemyControl>().isDead());
		Game.run(0.02f);
		Assert.Equal(300 * (before - Play.enemies.Length), Play.score());
		NinjaTornadoAttack effect = Play.find<NinjaTornadoAttack>();
		Game.command("move 1 0 0.5");
		Assert.Equal(Play.player.transform.position, effect.transform.position);
		Host.mouseButtons[0] = false;
		Game.run(0.04f);
		Assert.True(effect.endTornado);
	}

	[Fact]
	public void slashFollowsTheDragOnATenPixelGridAndKillsAlongIt() {
		Play.start("prototype");
		Play.until(() => Play.songTime > 1);
		Play.conductor.performEvent(new TimelineEvent(0, Events.EVENT_SLASH_ATTACK_ON));
		GameObject enemy = Play.enemiesAt(Vector3.forward * 8)[0];
		Vector3 at = enemy.transform.position;
		Vector3 screen = Camera.main.WorldToScreenPoint(at);
		// The drag spans 50 px in each axis, not starting on the grid. Points snap to 10 px from
		// the bottom, since GUI y runs down, and are no more than one step apart, so five steps
		// give at least six points.
		Host.mousePosition = screen - new Vector3(27, 33, 0);
		Host.mouseButtons[0] = true;
		Game.run(0.02f);
		Host.mousePosition = screen + new Vector3(23, 17, 0);
		Game.run(0.1f);
		List<Drawn> path = Host.drawn.FindAll(d => d.image == Play.player.GetComponent<PlayerControl>().slashAttackGUI);
		Assert.True(path.Count >= 6);
		for (int i = 0; i < path.Count; i++) {
			Assert.Equal(0, path[i].rect.x % 10);
			Assert.Equal(0, (Screen.height - path[i].rect.y) % 10);
			Assert.True(i == 0 || Mathf.Abs(path[i].rect.x - path[i - 1].rect.x) <= 10 && Mathf.Abs(path[i].rect.y - path[i - 1].rect.y) <= 10);
		}
		// Puts the enemy back on the drawn path before release.
		enemy.transform.position = at;
		Host.mouseButtons[0] = false;
		Game.run(0.02f);
		Assert.True(enemy.GetComponent<EnemyControl>().isDead());
		Assert.False(Play.player.GetComponent<PlayerControl>().performingSlashAttack);
	}

	[Fact]
	public void creaturesArriveIdleWithoutACallerAndSurroundAtADistance() {
		Play.start("tutorial");
		Game.run(4);
		GameObject[] arrivals = Play.find<directorTutorial>().spawnWP;
		// Skips index 0 and every sixth index (6, 12, ...).
		for (int i = 1; i < arrivals.Length; i += i % 6 == 5 ? 2 : 1) {
			GameObject waiting = arrivals[i].GetComponent<EnemyArrival>().getEnemy();
			Assert.Equal(States.STATE_IDLE, waiting.GetComponent<CreatureControl>().getState());
			Assert.True(Vector3.Distance(waiting.transform.position, arrivals[i].transform.position) < 1);
		}

		Play.start("prototype");
		// With no states handed out, every enemy keeps surrounding, between 3 and 12 units away.
		Play.conductor.handOutStates = false;
		Play.until(() => Play.songTime > 15);
		foreach (GameObject enemy in Play.enemies) {
			Assert.Equal(States.STATE_SURROUND, enemy.GetComponent<CreatureControl>().getState());
			Assert.InRange(Vector3.Distance(enemy.transform.position, Play.player.transform.position), 3, 12);
		}
	}
}
