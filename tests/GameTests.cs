using System.Collections.Generic;
using UnityEngine;
using Xunit;

// One test for each thing the game does, each through the scene that the example builds.
public class GameTests {
	[Fact]
	public void mainMenuDriftsAnimatesAndPlayLoadsTheSong() {
		Play.start("menu");
		MainMenu menu = Camera.main.GetComponent<MainMenu>();
		Vector3 start = menu.transform.position;
		Game.run(6);
		Assert.Equal(menu.cameraWP[2], menu.currentCameraWP);
		Assert.Equal(menu.cameraWP[1].transform.position.z, menu.transform.position.z, 0);
		Assert.True(menu.transform.position.x > start.x + 1);
		Assert.Contains(new string[] { "attack", "beat0", "beat1", "beat2", "beat3", "beat4" }, clip => menu.PC.animation.IsPlaying(clip));
		GlobalSettings.currentSong = null;
		Assert.Null(Game.command("press Play game"));
		Play.until(() => Application.loadedLevel == 1, 2);
		Assert.Equal("Prototype", GlobalSettings.currentSong);
		Assert.Equal("Rhythm Blade - Track One Test", GlobalSettings.currentMP3);
	}

	[Fact]
	public void songLevelCountsDownAnnouncesSpawnsAndEndsBackAtTheMenu() {
		Play.start("prototype");
		Play.until(() => Play.conductor.playing, 2);
		Game.run(0.02f);
		Assert.Contains(Host.drawn, d => d.image != null && d.image.name == "countdown3");
		Play.until(() => Play.songTime > 0.52f);
		Assert.Contains("Thanks for trying out the prototype. Here's some quick tips.", Play.texts());
		Play.until(() => Play.songTime > 5.1f);
		Assert.Contains("Move with the keyboard arrows or WASD\nAttack with the left mouse button.", Play.texts());
		Assert.True(Play.enemies.Length >= 5);
		Play.until(() => Play.songTime > 20.3f);
		Assert.Contains(Host.drawn, d => d.image != null && d.image.name == "katana6");
		Play.until(() => Play.songTime > 20.8f);
		Assert.Contains(Host.drawn, d => d.rect.y == 75 && d.rect.height == Screen.height - 75);
		Play.until(() => Play.songTime > 45.1f);
		Assert.Equal("", Play.conductor.announcement);
		Play.until(() => Play.songTime > 90.1f);
		Assert.Equal(States.STATE_IDLE, Play.player.GetComponent<CreatureControl>().getState());
		Vector3 stopped = Play.player.transform.position;
		Game.command("move 1 0 1");
		Assert.Equal(stopped, Play.player.transform.position);
		ScoreBoard board = Play.conductor.GetComponent<ScoreBoard>();
		int shown = Play.score();
		Play.until(() => Application.loadedLevel == 0, 10);
		Assert.Equal(new List<int> { shown }, board.scores);
		Assert.Contains("Score submitted: " + shown, Play.log);
	}

	[Fact]
	public void noteTrackLaysColouredNotesFollowsTheSongAndGoesOnRestart() {
		Play.start("prototype");
		Play.until(() => Play.conductor.playing, 2);
		TimelineManager manager = Play.conductor.timelinemanager.GetComponent<TimelineManager>();
		List<Light> notes = new List<Light>(manager.timelineParent.GetComponentsInChildren<Light>());
		notes.RemoveAt(0);
		int attacks = 0;
		for (TimelineEvent e = Play.conductor.getTimeline().getAttacks(); e != null; e = e.next) {
			attacks += e.getEvent() == Events.EVENT_DUMMY ? 0 : 1;
		}
		Assert.Equal(attacks, notes.Count);
		Assert.Equal(new Color(0.1f, 0.9f, 0.1f), notes[0].color);
		Assert.Equal(new Color(0.9f, 0.9f, 0.1f), notes[notes.Count - 1].color);
		Play.until(() => Play.songTime > 4);
		Assert.Equal(35, manager.transform.eulerAngles.x, 1);
		Assert.Equal(5 + Play.songTime * 4.5f, manager.transform.position.x, 1);
		Play.until(() => Play.songTime > 20.85f);
		Play.clickOn(Play.enemies[0]);
		Assert.Equal(0, notes[0].intensity);
		Assert.Equal(1, notes[0].GetComponentInChildren<ParticleEmitter>().particleCount);
		Light tornado = notes.Find(n => n.color.Equals(new Color(0.9f, 0.9f, 0.1f)));
		Play.until(() => Play.songTime > 35);
		Assert.Equal(0, tornado.intensity);
		Game.command("press Begin");
		Game.run(0.6f);
		Assert.False(notes[0].gameObject);
		Assert.True(Play.songTime < 0.2f);
		Play.until(() => Play.songTime > 20.85f);
		Light rebuilt = manager.getCurrentAttackEvent(Events.EVENT_ATTACK_BASIC).getGameObject().light;
		Assert.True(manager.timelineParent.active && rebuilt.gameObject.active);
		Play.clickOn(Play.enemies[0]);
		Assert.Equal(0, rebuilt.intensity);
		Assert.Equal(1, rebuilt.GetComponentInChildren<ParticleEmitter>().particleCount);
		Play.conductor.performEvent(new TimelineEvent(0, Events.EVENT_GOTO_TIME));
		Assert.Equal(1, rebuilt.intensity);
		Assert.Equal(0, Play.songTime);
		Assert.True(Play.conductor.isBasicSpecialAttack());
		Game.command("press Restart");
		Assert.Null(manager.timelineParent);
		Assert.False(Play.conductor.playing);
		Assert.False(Play.conductor.isSpecialAttack());
	}

	private static GameObject attacker() {
		return System.Array.Find(Play.enemies, e => e.GetComponent<EnemyControl>().isAttacking());
	}

	[Fact]
	public void playerMovesRelativeToTheCameraAndBlocksAnEnemysHit() {
		Play.start("prototype");
		Play.until(() => Play.conductor.playing, 2);
		GameObject pc = Play.player;
		Vector3 start = pc.transform.position;
		Game.command("move 1 0 1");
		Vector3 moved = pc.transform.position - start;
		Assert.True(moved.magnitude > 5 && moved.normalized.x > 0.9f);
		Assert.True(Vector3.Dot(pc.transform.TransformDirection(Vector3.forward), moved.normalized) > 0.9f);
		start = pc.transform.position;
		Vector3 away = start - Camera.main.transform.position;
		away.y = 0;
		Game.command("move 0 1 1");
		moved = pc.transform.position - start;
		Assert.True(moved.magnitude > 5 && Vector3.Dot(moved.normalized, away.normalized) > 0.9f);
		Play.until(() => attacker() != null, 15);
		CreatureControl attack = attacker().GetComponent<CreatureControl>();
		Host.mouseButtons[1] = true;
		Play.until(() => attack.getState() == States.STATE_SURROUND, 5);
		Host.mouseButtons[1] = false;
		Assert.DoesNotContain("Speler is geraakt!", Play.log);
	}

	[Fact]
	public void threeHitsOnAnEnemyKillItForTwoHundred() {
		Play.start("prototype");
		Play.until(() => Play.songTime > 1);
		GameObject enemy = Play.enemies[0];
		EnemyControl control = enemy.GetComponent<EnemyControl>();
		Play.clickOn(enemy);
		Play.until(() => control.getHP() < 3, 2);
		Assert.Equal(2, control.getHP());
		Assert.True(enemy.animation.IsPlaying("hit"));
		Assert.Equal(0, Play.score());
		Play.clickOn(enemy);
		Play.until(() => control.getHP() < 2, 2);
		Play.clickOn(enemy);
		Play.until(() => control.isDead(), 2);
		Game.run(0.02f);
		Assert.Equal("Untagged", enemy.tag);
		Assert.False(enemy.GetComponent<CreatureAnimation>().animate);
		Assert.Equal(200, Play.score());
		Assert.Contains("200", Play.texts());
		Assert.True(Play.conductor.decreasePower(1));
		Assert.False(Play.conductor.decreasePower(1));
		Game.run(5);
		Assert.False(enemy);
	}

	[Fact]
	public void smashInItsWindowKillsTheEnemiesInFront() {
		Play.start("prototype");
		Play.startSongAt(37);
		Play.until(() => Play.songTime > 37.8f);
		GameObject[] placed = Play.enemiesAt(Vector3.forward * 6, Vector3.forward * 12 + Vector3.right * 2, Vector3.forward * -5);
		int before = Play.enemies.Length;
		Game.command("click");
		int killed = before - Play.enemies.Length;
		Assert.True(placed[0].GetComponent<EnemyControl>().isDead());
		Assert.True(placed[1].GetComponent<EnemyControl>().isDead());
		Assert.False(placed[2].GetComponent<EnemyControl>().isDead());
		Assert.Equal(400 * killed, Play.score());
	}

	[Fact]
	public void anEnemyHandedAnAttackRunsInAndCostsTheUnblockedPlayer() {
		Play.start("prototype");
		Play.until(() => attacker() != null, 15);
		GameObject enemy = attacker();
		Game.run(0.02f);
		Assert.Contains("\"", Play.texts());
		Play.until(() => enemy.GetComponent<CreatureControl>().getState() == States.STATE_SURROUND, 5);
		Game.run(0.02f);
		Assert.Contains("Speler is geraakt!", Play.log);
		Assert.Contains("-1000", Play.texts());
		Assert.Equal(0, Play.score());
	}

	[Fact]
	public void directorsSpawnTheirEnemies() {
		Play.start("prototype");
		Play.conductor.spawnEnemies = false;
		Game.run(0.02f);
		GameObject[] points = GameObject.FindGameObjectsWithTag("EnemySpawn");
		Assert.All(points, p => Assert.Equal("EnemyWaiting", p.GetComponent<EnemyArrival>().getEnemy().tag));
		Play.conductor.director.SendMessage("beat");
		Assert.Contains(new string[] { "beat0", "beat1", "beat2", "beat3", "beat4" }, clip => points[0].GetComponent<EnemyArrival>().getEnemy().animation.IsPlaying(clip));
		Play.conductor.director.SendMessage("spawnEnemy");
		EnemyArrival emptied = System.Array.Find(points, p => p.GetComponent<EnemyArrival>().getEnemy() == null).GetComponent<EnemyArrival>();
		Assert.Single(Play.enemies);
		Game.run(5.02f);
		Assert.Equal("EnemyWaiting", emptied.getEnemy().tag);
		Play.conductor.minEnemies = points.Length + 2;
		Play.conductor.spawnEnemies = true;
		System.Threading.Thread spawning = new System.Threading.Thread(() => Game.run(1.1f)) { IsBackground = true };
		spawning.Start();
		Assert.True(spawning.Join(10000), "spawning hangs when every point is empty");

		Play.start("road");
		Game.run(0.02f);
		Play.conductor.director.SendMessage("spawnEnemy");
		Assert.Contains(GameObject.FindGameObjectsWithTag("EnemySpawn"), p => p.transform.position == Play.enemies[0].transform.position);
		Assert.Equal(Camera.main.transform.rotation, Play.find<RoadCamera>().transform.rotation);

		Play.start("default");
		Game.run(0.04f);
		Assert.Single(Play.enemies);

		Play.start("jump");
		Game.run(0.02f);
		Play.conductor.director.SendMessage("spawnEnemy");
		GameObject jumper = Play.enemies[0];
		Game.run(0.02f);
		Assert.True(jumper.transform.position.y > 0);
		Assert.True(jumper.GetComponent<CreatureGravity>().bActive);
		Play.until(() => jumper.transform.position.y == 0, 3);
	}

	[Fact]
	public void tutorialMenuRunsTheBasicMovementTutorialAndStartsTheOthers() {
		Play.start("tutorial");
		directorTutorial tutorial = Play.find<directorTutorial>();
		Game.run(1);
		Assert.Null(Game.command("press Basic movement"));
		Game.run(4);
		Assert.Contains("You have selected the 'basic movement' tutorial. Welcome.", Play.texts());
		Game.command("press Next >>");
		Game.command("move 1 0 3");
		Assert.Equal(3, tutorial.iCurrentStep);
		Game.command("move -1 0 3");
		List<GameObject> waiting = new List<GameObject>();
		foreach (GameObject point in tutorial.spawnWP) {
			GameObject w = point.GetComponent<EnemyArrival>().getEnemy();
			if (w) {
				waiting.Add(w);
				w.transform.position += Vector3.right * 2;
			}
		}
		Game.command("press Next >>");
		Game.run(0.1f);
		Assert.Equal(4, tutorial.iCurrentStep);
		Assert.Empty(Play.enemies);
		waiting.ForEach(w => w.transform.position -= Vector3.right * 2);
		Game.run(2);
		GameObject enemy = Play.enemies[0];
		for (int step = 5; step <= 6; step++) {
			while (tutorial.iCurrentStep < step) {
				Play.clickOn(enemy);
				Game.run(0.8f);
			}
		}
		Assert.Equal(200, Play.score());
		Game.run(5);
		Assert.Equal(7, tutorial.iCurrentStep);
		Game.command("press Done");
		Assert.Equal(-1, tutorial.iCurrentTutorial);
		Assert.Contains("Special Attacks", Play.texts());

		Game.command("press Timing");
		Game.command("press Next >>");
		Game.command("press Next >>");
		Assert.True(Play.conductor.playing);
		Play.until(() => tutorial.iCurrentStep == 4, 25);
		Assert.True(Play.conductor.isComboSpecialAttack());
		Assert.Equal(0, Time.timeScale);
		Game.command("press Next >>");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(5, tutorial.iCurrentStep);

		Play.start("tutorial");
		tutorial = Play.find<directorTutorial>();
		Game.run(1);
		Game.command("press Special Attacks");
		Game.command("press Next >>");
		Game.run(1);
		Game.command("press Next >>");
		Game.run(1);
		Play.conductor.destroyAllEnemies();
		Play.until(() => tutorial.iCurrentStep == 4, 1);
		Game.command("press Next >>");
		Game.run(2.1f);
		Play.conductor.destroyAllEnemies();
		Play.until(() => tutorial.iCurrentStep == 7, 1);
		Game.command("press Next >>");
		Game.command("press Next >>");
		CreatureControl player = Play.player.GetComponent<CreatureControl>();
		Play.until(() => Play.songTime > 56.02f, 10);
		Play.until(() => {
			Assert.False(System.Array.Exists(tutorial.spawnWP, w => player.currentTarget && w.GetComponent<EnemyArrival>().getEnemy() == player.currentTarget));
			return tutorial.iCurrentStep == 11;
		}, 5);
	}

	[Fact]
	public void songBuilderWritesEachClickAtTheSongTime() {
		Play.start("songbuilder");
		Game.run(0.1f);
		Game.command("press Play");
		Game.command("mouse 512 300");
		Drawn button = Host.drawn.Find(d => d.kind == "button");
		float shown = float.Parse(button.text.Substring(6), System.Globalization.CultureInfo.InvariantCulture);
		Game.command("click");
		Game.command("block 0");
		Drawn text = Host.drawn.Find(d => d.kind == "textarea");
		Assert.Equal(";" + (shown + 0.02f).ToString("0.###", System.Globalization.CultureInfo.InvariantCulture) + "-COMBO:;" + (shown + 0.06f).ToString("0.###", System.Globalization.CultureInfo.InvariantCulture) + "-TORNADO:", text.text);
		Game.command("press " + Host.drawn.Find(d => d.kind == "button").text);
		Assert.Equal("Play", Host.drawn.Find(d => d.kind == "button").text);
	}

	[Fact]
	public void camerasLookBackAwayAndEaseAsTheyShould() {
		Play.start("prototype");
		Camera.main.SendMessage("playAudio");
		Assert.True(Camera.main.audio.isPlaying);
		Game.command("move 1 0 1");
		Vector3 toPlayer = (Play.player.transform.position - Camera.main.transform.position).normalized;
		Assert.True(Vector3.Dot(Camera.main.transform.TransformDirection(Vector3.forward), toPlayer) > 0.9999f);

		Play.start("default");
		Game.run(0.04f);
		GameObject enemy = Play.enemies[0];
		Vector3 start = Camera.main.transform.position;
		enemy.transform.position = Play.player.transform.position + new Vector3(40, 0, 0);
		Game.run(0.5f);
		Vector3 backed = Camera.main.transform.position - start;
		Assert.True(Vector3.Dot(backed, Camera.main.transform.TransformDirection(Vector3.forward)) < -2);
		enemy.transform.position = Play.player.transform.position;
		start = Camera.main.transform.position;
		Game.run(0.5f);
		Assert.Equal(start, Camera.main.transform.position);

		Play.start("tutorial");
		CameraFocus focus = Play.find<CameraFocus>();
		Game.run(0.1f);
		Play.player.transform.position += new Vector3(10, 0, 0);
		start = focus.transform.position;
		Game.run(0.5f);
		Assert.Equal(start + new Vector3(focus.fSpeed * 0.5f, 0, 0), focus.transform.position);
		Game.run(2);
		Assert.Equal(Play.player.transform.position, focus.transform.position);
	}

	[Fact]
	public void effectsPlayOutAndAreRemovedAndSoundPitchAlternates() {
		Play.start("prototype");
		Game.run(0.1f);
		PlayerControl control = Play.player.GetComponent<PlayerControl>();
		GameObject timed = (GameObject) Object.Instantiate(control.timedAttackSFX, Play.player.transform.position, Quaternion.identity);
		Game.run(0.02f);
		Assert.Equal(0, timed.animation["attack"].speed);
		Assert.Equal(0.1f, timed.animation["attack"].normalizedTime);
		Game.run(0.46f);
		Assert.True(timed);
		Game.run(0.06f);
		Assert.False(timed);

		GameObject tornado = (GameObject) Object.Instantiate(control.tornadoAttackSFX, Play.player.transform.position, Quaternion.identity);
		Game.run(0.5f);
		Assert.True(tornado.transform.localScale.x > 1.2f);
		Assert.NotEqual(0, tornado.transform.eulerAngles.y);
		tornado.SendMessage("endTornadoVFX");
		float size = tornado.transform.localScale.x;
		Game.run(0.1f);
		Assert.True(tornado.transform.localScale.x < size);
		Play.until(() => !tornado, 5);

		AudioSource audio = Play.player.audio;
		PlayerSound sound = Play.player.GetComponent<PlayerSound>();
		List<float> pitches = new List<float> { audio.pitch };
		for (int i = 0; i < 6; i++) {
			Play.player.SendMessage(i % 2 == 0 ? "playAttackSound" : "playComboSound");
			pitches.Add(audio.pitch);
			Assert.Contains(audio.clip, i % 2 == 0 ? sound.soundAttack : sound.soundCombo);
		}
		for (int i = 1; i < pitches.Count; i++) {
			Assert.InRange(pitches[i], 0.8f, 1.2f);
			Assert.True(i % 2 == 1 ? pitches[i] >= pitches[i - 1] : pitches[i] <= pitches[i - 1]);
		}
	}
}
