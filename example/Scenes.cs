/*
 * Builds each scene's objects in code when the level builder set in Game.start calls build. build
 * picks the menu, a lone SongBuilder, or buildSong. buildSong makes the player, camera, timeline,
 * conductor, twelve enemy spawns and a director whose script depends on the scene, and it hands
 * the tutorial on to buildTutorial. Most objects come from make, which tags and places them round
 * centre, and components are wired by setting their public fields after AddComponent, with blank
 * assets from blanks and blank standing in for art and sound.
 */
using UnityEngine;

// The game's scenes, built in code as Unity would load them: the objects that the scripts look up or bind,
// with the scripts' components, inspector values and blank placeholder art. Level 0 is the menu, level 1 the song.
public static class Scenes {
	/// <summary>
	/// The index of a name is its level number, since Game.start looks it up with Array.IndexOf and
	/// build reads it back; reordering changes which level each number loads.
	/// </summary>
	public static readonly string[] names = { "menu", "prototype", "road", "default", "jump", "tutorial", "songbuilder" };
	public static readonly Vector3 centre = new Vector3(50, 0, 50);

	/// <summary>
	/// Besides menu and songbuilder, every name goes to buildSong, and tutorial is told apart only
	/// inside it.
	/// </summary>
	public static void build(int level) {
		string scene = names[level];
		if (scene == "menu") {
			buildMenu();
		} else if (scene == "songbuilder") {
			SongBuilder builder = make("SongBuilder", "Untagged", Vector3.zero).AddComponent<SongBuilder>();
			builder.gameObject.AddComponent<AudioSource>().clip = new AudioClip();
		} else {
			buildSong(scene);
		}
	}

	/// <summary>
	/// The GameObject constructor registers the object with Host, so it is part of the scene from
	/// here on.
	/// </summary>
	private static GameObject make(string name, string tag, Vector3 position) {
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.transform.position = position;
		return go;
	}

	/// <summary>
	/// Names each asset by prefix and index: blanks&lt;AudioClip&gt;("attack", 3) gives attack0,
	/// attack1 and attack2.
	/// </summary>
	private static T[] blanks<T>(string name, int count) where T : Object, new() {
		T[] array = new T[count];
		for (int i = 0; i < count; i++) {
			array[i] = new T();
			array[i].name = name + i;
		}
		return array;
	}

	private static Texture2D blank(string name) {
		return blanks<Texture2D>(name, 1)[0];
	}

	private static GameObject camera(Vector3 position, Vector3 target) {
		// The MainCamera tag is what Camera.main searches for. LookAt runs after make has set the
		// position because it aims from the current one.
		GameObject go = make("Main Camera", "MainCamera", position);
		go.AddComponent<Camera>();
		go.AddComponent<AudioSource>().clip = new AudioClip();
		go.transform.LookAt(target);
		return go;
	}

	private static void buildMenu() {
		GameObject character = make("Character", "Untagged", centre);
		character.AddComponent<Animation>();
		character.AddComponent<MainMenuAnimation>();
		GameObject cam = camera(centre + new Vector3(-5, 4, 5), centre);
		cam.AddComponent<Fader>().fadeTexture = blank("black");
		MainMenu menu = cam.AddComponent<MainMenu>();
		menu.song = new string[] { "Prototype" };
		menu.songName = new string[] { "Prototype" };
		menu.songMP3 = new string[] { "Rhythm Blade - Track One Test" };
		menu.cameraSpeed = 2;
		menu.PC = character;
		menu.textureLogo = blank("logo");
		menu.textureButton = blank("button");
		menu.ui = new GUIStyle();
		menu.cameraWP = new GameObject[4];
		// The four waypoints mark a square 10 wide and 4 above centre, and the first equals the
		// camera's own start offset.
		Vector3[] corners = { new Vector3(-5, 4, 5), new Vector3(-5, 4, -5), new Vector3(5, 4, -5), new Vector3(5, 4, 5) };
		for (int i = 0; i < 4; i++) {
			menu.cameraWP[i] = make("CameraWP" + i, "Untagged", centre + corners[i]);
		}
	}

	/// <summary>
	/// Each AddComponent wakes its component at once, so the order decides which components already
	/// exist when a later one wakes.
	/// </summary>
	private static GameObject enemyPrefab(bool platformer) {
		GameObject enemy = Host.Prefab(platformer ? "EnemyPlatformer" : "Enemy");
		// Clones made by Instantiate take over the tag, so every copy of this enemy is tagged
		// Enemy.
		enemy.tag = "Enemy";
		GameObject marker = Host.Prefab("Marker", enemy);
		marker.transform.localPosition = new Vector3(0, 2, 0);
		marker.AddComponent<EnemyMarker>().markerFont = new Font();
		enemy.AddComponent<CharacterController>();
		enemy.AddComponent<CreatureControl>();
		enemy.AddComponent<CreatureAnimation>();
		enemy.AddComponent<Animation>();
		enemy.AddComponent<CreatureRagdoll>().jointNames = new string[0];
		enemy.GetComponent<CreatureRagdoll>().joints = new GameObject[0];
		// The platformer enemy returns here, without the highlight light or EnemyAnimation that
		// the other kind gets.
		if (platformer) {
			enemy.AddComponent<CreatureGravity>();
			EnemyControlPlatformer control = enemy.AddComponent<EnemyControlPlatformer>();
			control.marker = marker;
			control.indicatorAttack = blank("indicatorAttack");
			return enemy;
		}
		GameObject highlight = Host.Prefab("Highlight", enemy);
		Light light = highlight.AddComponent<Light>();
		light.intensity = 0;
		enemy.AddComponent<EnemyAnimation>();
		EnemyControl enemyControl = enemy.AddComponent<EnemyControl>();
		enemyControl.marker = marker;
		enemyControl.highLight = light;
		enemyControl.indicatorAttack = blank("indicatorAttack");
		return enemy;
	}

	private static GameObject player() {
		GameObject pc = make("Player", "Player", centre);
		pc.AddComponent<CharacterController>();
		pc.AddComponent<CreatureControl>();
		pc.AddComponent<CreatureAnimation>();
		pc.AddComponent<Animation>();
		pc.AddComponent<PlayerAnimation>();
		pc.AddComponent<AudioSource>();
		PlayerSound sound = pc.AddComponent<PlayerSound>();
		sound.soundAttack = blanks<AudioClip>("attack", 3);
		sound.soundCombo = blanks<AudioClip>("combo", 3);
		sound.soundTornado = new AudioClip();
		sound.soundSmash = new AudioClip();
		PlayerControl control = pc.AddComponent<PlayerControl>();
		control.timedAttackSFX = Host.Prefab("NinjaTimedAttack");
		control.timedAttackSFX.AddComponent<Animation>();
		control.timedAttackSFX.AddComponent<NinjaTimedAttack>();
		control.smashAttackSFX = Host.Prefab("SmashAttack");
		control.tornadoAttackSFX = Host.Prefab("NinjaTornadoAttack");
		control.tornadoAttackSFX.AddComponent<NinjaTornadoAttack>();
		control.slashAttackGUI = blank("slash");
		return pc;
	}

	private static void buildSong(string scene) {
		GameObject pc = player();
		// From 14 up and 14 back, the camera looks at centre at a 45 degree downward angle.
		GameObject cam = camera(centre + new Vector3(0, 14, -14), centre);
		
		GameObject track = make("TimelineManager", "Untagged", Vector3.zero);
		TimelineManager manager = track.AddComponent<TimelineManager>();
		manager.timeline = Host.Prefab("Segment");
		manager.timeline.transform.position = new Vector3(0, 0, -200);
		manager.timelineEvent = Host.Prefab("Note");
		manager.timelineEvent.AddComponent<Light>();
		Host.Prefab("Emitter", manager.timelineEvent).AddComponent<ParticleEmitter>();
		manager.timelineIndicator = make("Indicator", "Untagged", Vector3.zero);

		GameObject conductorObject = make("Conductor", "Conductor", centre);
		conductorObject.AddComponent<Fader>().fadeTexture = blank("black");
		conductorObject.AddComponent<ScoreBoard>();
		ConductorScript conductor = conductorObject.AddComponent<ConductorScript>();
		conductor.timelinemanager = track;
		conductor.scoreAddObject = Host.Prefab("ScoreAdd");
		conductor.scoreAddObject.AddComponent<ScoreAdd>();
		conductor.autoStartGame = scene != "tutorial";
		conductor.spawnEnemies = true;
		conductor.handOutStates = true;
		conductor.UIFont = new Font();
		conductor.UIHeaderFooter = blank("headerFooter");
		conductor.UIHeader = blank("header");
		conductor.UIBox = blank("box");
		conductor.UISuperAttackIndicator = blank("superAttack");
		conductor.textureCountdown = blanks<Texture>("countdown", 4);
		conductor.iconKatana = blanks<Texture2D>("katana", 8);

		for (int i = 0; i < 12; i++) {
			// Twelve points 30 degrees apart on a circle of radius 18 round centre: Spawn0 at
			// angle 0 lands at (50, 0, 68) and Spawn3 at 90 degrees at (68, 0, 50).
			float a = i * Mathf.Deg2Rad * 30;
			GameObject spawn = make("Spawn" + i, "EnemySpawn", centre + new Vector3((float) System.Math.Sin(a), 0, (float) System.Math.Cos(a)) * 18);
			spawn.AddComponent<EnemyArrival>();
			spawn.AddComponent<EnemySpawn>();
		}

		// Twelve ahead of centre for most scenes; buildTutorial moves it back to centre.
		GameObject director = make("Director", "Untagged", centre + new Vector3(0, 0, 12));
		conductor.director = director;
		// Only the jump scene uses the platformer enemy.
		GameObject enemy = enemyPrefab(scene == "jump");
		if (scene == "prototype") {
			director.AddComponent<directorPrototype>().spawnObject = enemy;
		} else if (scene == "road") {
			director.AddComponent<directorRoad>().spawnObject = enemy;
			GameObject roadCamera = make("Road Camera", "Untagged", centre + new Vector3(0, 14, 300));
			roadCamera.AddComponent<Camera>();
			roadCamera.AddComponent<RoadCamera>().mainCamera = cam;
			make("Beat Sign", "Untagged", centre + new Vector3(0, 0, 30)).AddComponent<beatSign>();
		} else if (scene == "default") {
			directorDefault defaultDirector = director.AddComponent<directorDefault>();
			defaultDirector.spawnObject = enemy;
			defaultDirector.spawnAnEnemy = true;
			// The default scene's camera also gets StationaryCamera below, next to its
			// CharacterController and MovingCamera.
			cam.AddComponent<CharacterController>();
			cam.AddComponent<MovingCamera>();
		} else if (scene == "jump") {
			director.AddComponent<JumpSpawn>().spawnObject = enemy;
			// Both scripts on the jump director get the same platformer enemy.
			director.AddComponent<directorDefault>().spawnObject = enemy;
		} else {
			// Only tutorial reaches this branch. The return skips the StationaryCamera below
			// because buildTutorial gives the camera one aimed at a focus object instead of the
			// player.
			buildTutorial(conductor, director, enemy, pc, cam);
			return;
		}
		cam.AddComponent<StationaryCamera>().target = pc;
	}

	private static void buildTutorial(ConductorScript conductor, GameObject director, GameObject enemy, GameObject pc, GameObject cam) {
		director.transform.position = centre;
		GameObject focus = make("CameraFocus", "Untagged", centre);
		CameraFocus cameraFocus = focus.AddComponent<CameraFocus>();
		cameraFocus.focusTarget = pc;
		cameraFocus.fSpeed = 8;
		cam.AddComponent<StationaryCamera>().target = focus;

		directorTutorial tutorial = director.AddComponent<directorTutorial>();
		tutorial.spawnObject = enemy;
		tutorial.style = new GUIStyle();
		tutorial.imageTutorial = blank("tutorial");
		tutorial.startingPosition = centre;
		tutorial.cameraMenu = centre + new Vector3(0, 30, -20);
		tutorial.cameraFocus = focus;
		tutorial.smashWP = make("SmashWP", "Untagged", centre + new Vector3(0, 0, -6));
		// Four sides with six arrival points each, indexed group * 6 + i.
		tutorial.spawnWP = new GameObject[24];
		tutorial.wall = new GameObject[4];
		Vector3[] sides = { Vector3.forward, Vector3.right, -Vector3.forward, -Vector3.right };
		for (int group = 0; group < 4; group++) {
			Vector3 side = sides[group];
			// The direction along each side: for forward (0, 0, 1), Cross(up, forward) is right
			// (1, 0, 0).
			Vector3 along = Vector3.Cross(Vector3.up, side);
			// Each wall stands 26 out from centre, between the inner points at 20 and the outer
			// one at 30.
			tutorial.wall[group] = make("Wall" + group, "Untagged", centre + side * 26);
			tutorial.wall[group].AddComponent<Collider>();
			for (int i = 0; i < 6; i++) {
				// Point 0 of a side lies 30 out, beyond its wall. Points 1 to 5 lie 20 out, spread
				// along the side by (i - 3) * 3, that is -6, -3, 0, 3 and 6; on the forward side,
				// point 1 is at (44, 0, 70).
				Vector3 position = i == 0 ? centre + side * 30 : centre + side * 20 + along * (i - 3) * 3;
				tutorial.spawnWP[group * 6 + i] = make("Arrival" + (group * 6 + i), "Untagged", position);
				tutorial.spawnWP[group * 6 + i].AddComponent<EnemyArrival>();
			}
		}
	}
}
