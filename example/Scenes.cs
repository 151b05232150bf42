// The game's three scenes, built in code as their scene files would hold them: the objects, tags,
// names, children in the order the scripts index them, the public fields and the prefabs the scripts
// use. Sprites and sound clips are blank placeholders named as the scripts expect.
using System.Collections.Generic;
using StandIn;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Each builder runs inside Host.Load after the previous scene's root objects are gone; what it
/// makes with new GameObject joins the scene unless handed to Host.Prefab, which takes the object
/// and its children back out so they serve only as templates for Instantiate.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The mask the level builds from TractWall, 1 &lt;&lt; 8 = 256, selects layer 8 alone and
	/// leaves out Poop's layer 9.
	/// </summary>
	public const int TractWall = 8, Poop = 9;
	static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

	public static void Register()
	{
		Host.Layer("TractWall", TractWall);
		Host.Layer("Poop", Poop);
		Host.Scene("Splash", Splash);
		Host.Scene("Start", StartMenu);
		Host.Scene("Level1", Level1);
	}

	/// <summary>
	/// Sprites are cached by name in a static table that neither a scene load nor Host.Reset
	/// clears, so every use of a name in any scene gets the same Sprite object.
	/// </summary>
	public static Sprite Art(string name)
	{
		Sprite s;
		if (!sprites.TryGetValue(name, out s)) sprites[name] = s = new Sprite { name = name };
		return s;
	}

	static Sprite[] Arts(params string[] names) { return System.Array.ConvertAll(names, Art); }
	/// <summary>
	/// A new clip on each call, each 0.5 s long; its name is what the log prints after "sound" when
	/// it is played.
	/// </summary>
	static AudioClip Clip(string name) { return new AudioClip { name = name, length = 0.5f }; }
	/// <summary>
	/// The same six names in the same order go to the start menu, the player and the follower bead
	/// AI, so index i gives the same sprite in all three.
	/// </summary>
	static Sprite[] Beads() { return Arts("hero", "clown", "kitten", "monkey", "owl", "wizard"); }

	static GameObject Make(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		if (parent) go.transform.SetParent(parent.transform);
		return go;
	}

	static T Add<T>(GameObject parent, string name) where T : Component, new() { return Make(name, parent).AddComponent<T>(); }

	static Text Label(GameObject parent, string name, string text)
	{
		Text t = Add<Text>(parent, name);
		t.text = text;
		return t;
	}

	static SpriteRenderer Draw(GameObject go, string sprite)
	{
		SpriteRenderer r = go.AddComponent<SpriteRenderer>();
		// A null name leaves the renderer without a sprite, as the jar's item child starts.
		r.sprite = sprite == null ? null : Art(sprite);
		return r;
	}

	static CircleCollider2D Circle(GameObject go, float radius, bool trigger)
	{
		CircleCollider2D c = go.AddComponent<CircleCollider2D>();
		c.radius = radius;
		c.isTrigger = trigger;
		return c;
	}

	/// <summary>
	/// This engine's ParticleSystem reports alive for duration seconds from its creation, so each
	/// Instantiate'd copy lasts that long from its own spawn; the Renderer lets the view check send
	/// it OnBecameInvisible.
	/// </summary>
	static GameObject Particle(string name, float duration)
	{
		GameObject go = new GameObject(name);
		go.AddComponent<ParticleSystem>().duration = duration;
		go.AddComponent<Renderer>();
		return Host.Prefab(go);
	}

	static void Splash()
	{
		// Only a camera and the splash page, which gets its fade image and continue label through
		// fields.
		new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
		GameObject canvas = new GameObject("Canvas");
		canvas.AddComponent<RectTransform>();
		tz_splashPage page = canvas.AddComponent<tz_splashPage>();
		page.screenFade = Add<Image>(canvas, "ScreenFade");
		page.continueText = Label(canvas, "ContinueText", "Press any key to continue");
	}

	static tz_GameMaster GameMaster()
	{
		// Made first in each scene that uses it, so later builders can take its prefabs, as Level1
		// does with the snow particle.
		GameObject master = new GameObject("GameMaster") { tag = "GameMaster" };
		tz_GameMaster gm = master.AddComponent<tz_GameMaster>();
		gm.soundEffectsPREFAB = SoundEffects();
		gm.particles = new[] { Particle("SnowParticle", 8) };
		// The shake script sits here rather than on the camera, which works because tz_CameraShake
		// moves whatever camera is main when a shake begins.
		master.AddComponent<tz_CameraShake>();
		new GameObject("EventSystem").AddComponent<EventSystem>();
		return gm;
	}

	static GameObject SoundEffects()
	{
		GameObject go = new GameObject("SoundEffects");
		tz_soundEffects s = go.AddComponent<tz_soundEffects>();
		s.heroSounds = new tz_soundEffects.HEROSOUNDS { attack = Clip("hero_attack"), success = Clip("hero_success"), pain = Clip("hero_pain"), death = Clip("hero_death") };
		s.clownSounds = new tz_soundEffects.CLOWNSOUNDS { attack = Clip("clown_attack"), success = Clip("clown_success"), pain = Clip("clown_pain"), death = Clip("clown_death") };
		s.catSounds = new tz_soundEffects.CATSOUNDS { attack = Clip("kitten_attack"), success = Clip("kitten_success"), pain = Clip("kitten_pain"), death = Clip("kitten_death") };
		s.monkeySounds = new tz_soundEffects.MONKEYSOUNDS { attack = Clip("monkey_attack"), success = Clip("monkey_success"), pain = Clip("monkey_pain"), death = Clip("monkey_death") };
		s.owlSounds = new tz_soundEffects.OWLSOUNDS { attack = Clip("owl_attack"), success = Clip("owl_success"), pain = Clip("owl_pain"), death = Clip("owl_death") };
		s.wizardSounds = new tz_soundEffects.WIZARDSOUNDS { attack = Clip("wizard_attack"), success = Clip("wizard_success"), pain = Clip("wizard_pain"), death = Clip("wizard_death") };
		// The field names are the game's, the clip names what the log shows; gameOver, for
		// instance, plays as sound game_over.
		s.otherSounds = new tz_soundEffects.OTHERSOUNDS {
			enemy_death = Clip("enemy_death"), pustule_pop = Clip("pop"), gameOver = Clip("game_over"), LevelCompleted = Clip("level_completed"),
			explosion = Clip("explosion"), coins = Clip("coins"), eat = Clip("eat"), glassDing = Clip("glass_ding"), glassBreak = Clip("glass_break"), test = Clip("test") };
		return Host.Prefab(go);
	}

	// the holder that the level's scripts move, with the main camera (and its view trigger) as its child
	static GameObject CamHolder(Vector3 position)
	{
		GameObject holder = new GameObject("CamHolder");
		holder.transform.position = position;
		GameObject cam = Make("Main Camera", holder);
		cam.tag = "MainCamera";
		cam.transform.localPosition = new Vector3(0, 0, -10);
		cam.AddComponent<Camera>().orthographicSize = 2.5f;
		cam.AddComponent<VignetteAndChromaticAberration>().enabled = false;
		BoxCollider2D view = cam.AddComponent<BoxCollider2D>();
		view.isTrigger = true;
		// The trigger covers the camera's whole view: orthographicSize 2.5 gives a view 5 high,
		// and 5 × 1280 / 720 ≈ 8.89 wide.
		view.size = new Vector2(5f * Screen.width / Screen.height, 5f);
		// Kinematic, so physics leaves the camera where the holder puts it while it still takes
		// part in trigger contacts.
		cam.AddComponent<Rigidbody2D>().isKinematic = true;
		return holder;
	}

	/// <summary>
	/// Both scenes share one grid and spacing; only the object types differ, walls alone in the
	/// menu and eight kinds in the level.
	/// </summary>
	static Universe World(GameObject holder, params ObjectType[] types)
	{
		Universe universe = holder.AddComponent<Universe>();
		universe.objectTypes = types;
		universe.gridSize = new Vector3(7, 5, 1);
		universe.spawnDistance = new Vector3(1.5f, 1.5f, 1);
		universe.maxOffset = new Vector3(0.3f, 0.3f, 0);
		universe.endlessAlongZ = false;
		return universe;
	}

	static ObjectType Type(string name, GameObject prefab, float chance)
	{
		return new ObjectType { name = name, transform = prefab.transform, chance = chance };
	}

	/// <summary>
	/// Each call builds a fresh spawner with three fresh wall prefabs, so the menu and the level
	/// never share them; only TractSpike carries spikes.
	/// </summary>
	static GameObject Tract()
	{
		GameObject spawner = new GameObject("Tract1") { tag = "Walls", layer = TractWall };
		spawner.AddComponent<BoxCollider2D>().size = new Vector2(1.2f, 0.3f);
		spawner.AddComponent<tz_TractSpawner>().tractPrefabs = new[] { Wall("TractA", false), Wall("TractB", false), Wall("TractSpike", true) };
		return Host.Prefab(spawner);
	}

	static GameObject Wall(string name, bool spikes)
	{
		GameObject wall = new GameObject(name) { tag = "Walls", layer = TractWall };
		// The sprite is named after the object, lowercased: TractSpike draws tractspike.
		Draw(wall, name.ToLowerInvariant());
		if (spikes)
		{
			GameObject spikeWall = Make("SpikeWall", wall);
			// The spikes sit 0.15 above the wall's origin, with spike_bg on a child of their own.
			spikeWall.transform.localPosition = new Vector3(0, 0.15f, 0);
			spikeWall.AddComponent<tz_SpikeWall>().spikeSprites = Arts("spike_1", "spike_2");
			Draw(Make("SpikeBG", spikeWall), "spike_bg");
		}
		return Host.Prefab(wall);
	}

	static void StartMenu()
	{
		// The holder carries the camera, control and movement scripts and a walls-only Universe at
		// chance 0.4; the canvas children below follow the order the menu script indexes, so
		// adding or moving one shifts what it reads.
		GameMaster();
		GameObject holder = CamHolder(Vector3.zero);
		holder.AddComponent<Controls>();
		holder.AddComponent<tz_controlTick>();
		holder.AddComponent<MoveCamera>();
		World(holder, Type("walls", Tract(), 0.4f));

		GameObject canvas = new GameObject("Canvas");
		canvas.AddComponent<RectTransform>();
		Text title = Label(canvas, "Title", "Just BEAD");
		Add<Button>(title.gameObject, "Begin");
		Add<Button>(title.gameObject, "Settings");
		Label(title.gameObject, "TopScore", "");

		GameObject selection = Make("BeadSelection", canvas);
		Add<Button>(selection, "Select");
		// The bead picture and the lock over it share BeadHolder, two levels below BeadSelection.
		GameObject beadHolder = Make("BeadHolder", Make("BeadFrame", selection));
		Add<Image>(beadHolder, "BeadImage").sprite = Art("hero");
		Add<Image>(beadHolder, "LockImage").sprite = Art("lock");
		Add<Button>(selection, "Back");
		Add<Button>(selection, "Forward");
		Label(selection, "SelectLabel", "Choose your bead");
		Label(selection, "BeadInfo", "Name: Hero \n Power: Pick Up & Throw Things");

		GameObject difficulty = Make("Difficulty", canvas);
		Label(difficulty, "DifficultyTitle", "Difficulty");
		Label(difficulty, "DifficultyLabel", "Choose how hard");
		Add<Button>(difficulty, "Easy");
		Add<Button>(difficulty, "Normal");
		Add<Button>(difficulty, "Hard");

		GameObject settings = Make("SettingsMenu", canvas);
		Add<Button>(settings, "Back");
		Label(settings, "SettingsTitle", "Settings");
		Label(settings, "SoundLabel", "Sound");
		// The slider is a child of its background image and starts at 0.7, as the pause menu's
		// does in Level1.
		Add<Slider>(Add<Image>(settings, "SoundSliderBG").gameObject, "SoundSlider").value = 0.7f;
		Label(settings, "ResetLabel", "Reset everything");
		Add<Button>(settings, "Reset");
		GameObject sure = Make("AreYouSure", settings);
		Label(sure, "Question", "Are you sure?");
		Label(sure, "Warning", "Scores and beads will be lost");
		Label(sure, "Choice", "");
		Add<Button>(sure, "Yes");
		Add<Button>(sure, "No");
		Label(settings, "ResetPopup", "Everything was reset");

		// The menu script sits on its own root and reaches every panel through these fields;
		// ScreenFade is added to the canvas after all the panels.
		tz_startMenuSystem menu = new GameObject("StartMenu").AddComponent<tz_startMenuSystem>();
		menu.TitleTextGO = title.gameObject;
		menu.SelectionMenu = selection;
		menu.DifficultyMenu = difficulty;
		menu.SettingsMenu = settings;
		menu.beads = Beads();
		menu.screenFade = Add<Image>(canvas, "ScreenFade");
	}

	static void Level1()
	{
		// The game master comes first for its snow particle, and each prefab is built before the
		// field that holds it is filled.
		GameObject snow = GameMaster().particles[0];
		GameObject floor = new GameObject("Floor") { layer = TractWall };
		// With height 0.4 the floor's top edge is at -0.5 + 0.2 = -0.3.
		floor.transform.position = new Vector3(0, -0.5f, 0);
		floor.AddComponent<BoxCollider2D>().size = new Vector2(1e6f, 0.4f); // under the whole endless level

		GameObject hero = new GameObject("Hero") { tag = "Player" };
		Draw(hero, "hero");
		hero.AddComponent<LineRenderer>();
		hero.AddComponent<Rigidbody2D>();
		// A material of its own, not shared with any other body.
		Circle(hero, 0.17f, false).sharedMaterial = new PhysicsMaterial2D();
		// ButtTrail and powerupSprite become the hero's children 0 and 1.
		Make("ButtTrail", hero);
		Draw(Make("powerupSprite", hero), "power_hero");
		// Each of these three prefabs is built once and shared: the popper and the skull pustule
		// below take the same ones, and food is also a type of its own.
		GameObject bead = Bead(), skull = Skull(), food = Food();
		tz_playerController2D player = hero.AddComponent<tz_playerController2D>();
		player.PooParticle = Poo().transform;
		player.beadColors = new Color[] { new Color32(255, 200, 200, 255), new Color32(200, 255, 200, 255), new Color32(200, 220, 255, 255) };
		player.beadSprites = Beads();
		player.groundLayerMask = 1 << TractWall;
		player.invincibleParticle = Particle("InvincibleParticle", 20);
		player.playerSelectionSprite = Art("selection_marker");
		tz_playerPowerups powers = hero.AddComponent<tz_playerPowerups>();
		// Six type names beside six power sprites whose names follow the Beads() order.
		powers.powerupsTypes = new[] { "shoot", "bomb", "melee", "throw", "wings", "magic" };
		powers.powerupSprites = Arts("power_hero", "power_clown", "power_kitten", "power_monkey", "power_owl", "power_wizard");
		powers.snowParticle = snow;
		powers.bombPrefab = Bomb();
		powers.slashSprites = Arts("slash_1", "slash_2", "slash_3", "slash_4");
		powers.poopSprite = Art("poop");
		powers.wingSprite = Art("wing");
		powers.magicExplosion = Particle("MagicExplosion", 2);
		powers.magicSprites = Arts("magic_1", "magic_2");

		// Layer 5 is Unity's UI layer; the canvas is sized to Screen's fixed 1280 × 720.
		GameObject hud = new GameObject("HUD") { tag = "HeartsCanvas", layer = 5 };
		hud.AddComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height);
		Label(hud, "ScoreText", "");
		Label(hud, "SwitchText", "Switch bead");
		// Five hearts, so the controller counts childCount - 1 = 5 as its maximum.
		player.myHeartsContainer = Hearts(hud, hero, true, 5);

		// The holder starts at (1, 0.5), the same as the follow offset.
		GameObject holder = CamHolder(new Vector3(1, 0.5f, 0));
		tz_cameraFollow follow = holder.AddComponent<tz_cameraFollow>();
		follow.offset = new Vector2(1, 0.5f);
		follow.lerpCameraMovementOnX = true;
		follow.lerpSpeed = 5;
		GameObject bulb = Bulb();
		// The eight chances add up to 0.73.
		Universe universe = World(holder,
			Type("type 1", Pustule(bulb), 0.1f),
			Type("type 2", SkullPustule(skull, food), 0.05f),
			Type("type 3", Tract(), 0.2f),
			Type("type 4 start", food, 0.1f),
			Type("type 5", Popper(bead, skull), 0.15f),
			Type("type 6", Jar(), 0.05f),
			Type("type 7", Enemy(), 0.05f),
			Type("type 8", Exit(), 0.03f));
		universe.useMinY = true;
		universe.minY = 0;

		GameObject pause = new GameObject("PauseMenu");
		tz_PauseMenu menu = pause.AddComponent<tz_PauseMenu>();
		menu.screenFade = Add<Image>(pause, "PauseFade");
		menu.screenFade.gameObject.SetActive(false);
		menu.pauseImage = Add<Image>(pause, "PauseImage");
		Label(menu.pauseImage.gameObject, "PauseTitle", "Paused");
		foreach (string button in new[] { "Unpause", "Settings", "Quit" })
			Label(Add<Button>(menu.pauseImage.gameObject, button).gameObject, button + "Text", button);
		menu.SettingsMenu = Make("PauseSettings", pause);
		Label(menu.SettingsMenu, "SettingsTitle", "Settings");
		Label(menu.SettingsMenu, "SoundLabel", "Sound");
		Add<Slider>(Add<Image>(menu.SettingsMenu, "SoundSliderBG").gameObject, "SoundSlider").value = 0.7f;
		Label(menu.SettingsMenu, "Spacer", "");
		Add<Button>(menu.SettingsMenu, "Back");
	}

	// child 0 shows the bead, the others one heart each
	static GameObject Hearts(GameObject parent, GameObject focus, bool player, int hearts)
	{
		// For a bead with 3 hearts the children are BeadImage, Heart1, Heart2, Heart3, and the
		// controller's Start reads childCount - 1 = 3.
		GameObject display = Make(player ? "PlayerHearts" : "BeadHearts", parent);
		Add<Image>(display, "BeadImage");
		for (int i = 1; i <= hearts; i++) Add<Image>(display, "Heart" + i).sprite = Art("heart");
		tz_HeartsController controller = display.AddComponent<tz_HeartsController>();
		controller.playerHearts = player;
		controller.focusObject = focus;
		return display;
	}

	static GameObject Poo()
	{
		// A 3 s particle on the Poop layer with a 0.1 trigger circle and the trail script; the
		// player keeps it as a Transform.
		GameObject poo = Particle("PooParticle", 3);
		poo.layer = Poop;
		Circle(poo, 0.1f, true);
		poo.AddComponent<tz_poopTrail>();
		return poo;
	}

	static GameObject Bead()
	{
		GameObject bead = new GameObject("Bead");
		bead.AddComponent<SpriteRenderer>();
		bead.AddComponent<Rigidbody2D>();
		Circle(bead, 0.1f, false);
		bead.AddComponent<SpringJoint2D>();
		tz_followeBeadAI ai = bead.AddComponent<tz_followeBeadAI>();
		ai.beadSprites = Beads();
		// The hearts display is a child of the bead with the bead as its focus, so when a bead is
		// cloned, Cloner maps both myHeartsContainer and the display's focusObject onto the
		// clone's own objects rather than the prefab's.
		ai.myHeartsContainer = Hearts(bead, bead, false, 3);
		return Host.Prefab(bead);
	}

	static GameObject Bulb()
	{
		GameObject bulb = new GameObject("Bulb") { tag = "Bulb" };
		bulb.AddComponent<Rigidbody2D>();
		Circle(bulb, 0.06f, false);
		bulb.AddComponent<tz_bulbObjectAI>().bulbParticle = Particle("BulbParticle", 2);
		Draw(Make("bulb_sprite", bulb), "bulb");
		GameObject touch = Make("bulb_trigger", bulb);
		// Both the bulb and its trigger child carry the Bulb tag, so contacts with either find
		// that tag; the trigger's 0.08 radius reaches past the solid 0.06 body.
		touch.tag = "Bulb";
		Circle(touch, 0.08f, true);
		return Host.Prefab(bulb);
	}

	static GameObject Pustule(GameObject bulb)
	{
		GameObject pustule = new GameObject("Pustule");
		tz_pustule ai = pustule.AddComponent<tz_pustule>();
		ai.pustuleSprites = Arts("pustule_1", "pustule_2", "pustule_3", "pustule_4");
		// A BulbParticle prefab of its own, separate from the bulb's.
		ai.bulbParticle = Particle("BulbParticle", 2);
		// References outside the pustule's own tree are not remapped on cloning, so every spawned
		// pustule points at this one Bulb prefab.
		ai.bulbObject = bulb;
		// the sprite at the scale the hero's grab implies (its 1.14 circle is about 0.11 across)
		GameObject body = Make("pustule_sprite", pustule);
		body.transform.localScale = new Vector3(0.1f, 0.1f, 1);
		Draw(body, "pustule_1");
		Draw(Make("pustule_base", pustule), "pustule_base");
		return Host.Prefab(pustule);
	}

	static GameObject Skull()
	{
		GameObject skull = new GameObject("Skull") { tag = "Skull" };
		skull.AddComponent<Rigidbody2D>();
		// A 0.15 trigger around a solid 0.1 circle on the child, whose sprite renderer gets no
		// sprite here.
		Circle(skull, 0.15f, true);
		skull.AddComponent<tz_skullAI>().skullSprites = Arts("skull_clown", "skull_hero", "skull_kitten", "skull_monkey", "skull_owl", "skull_wizard");
		GameObject body = Make("skull_sprite", skull);
		body.AddComponent<SpriteRenderer>();
		Circle(body, 0.1f, false);
		return Host.Prefab(skull);
	}

	static GameObject SkullPustule(GameObject skull, GameObject food)
	{
		GameObject pustule = new GameObject("SkullPustule");
		Draw(pustule, "skull_pustule");
		tz_skullDropPustule ai = pustule.AddComponent<tz_skullDropPustule>();
		ai.skullPrefab = skull;
		ai.dropPrefabs = new[] { food };
		return Host.Prefab(pustule);
	}

	static GameObject Food()
	{
		GameObject food = new GameObject("Food") { tag = "Items" };
		food.AddComponent<SpriteRenderer>();
		food.AddComponent<Rigidbody2D>().isKinematic = true;
		Circle(food, 0.12f, true);
		tz_itemSpawner spawner = food.AddComponent<tz_itemSpawner>();
		spawner.foodSprites = Arts("apple_1", "apple_2", "burger", "chicken_whole", "candy_1", "candy_2", "carrot", "Pizza");
		spawner.objectSprites = Arts("rock", "shell");
		// A solid 0.08 body under the root's 0.12 trigger.
		Circle(Make("item_body", food), 0.08f, false);
		return Host.Prefab(food);
	}

	static GameObject Jar()
	{
		GameObject jar = new GameObject("ItemJar") { tag = "Items" };
		Draw(jar, "jar_1");
		Rigidbody2D body = jar.AddComponent<Rigidbody2D>();
		// No gravity and a drag of 5, so a pushed jar slows down and stays where it stops.
		body.gravityScale = 0;
		body.drag = 5;
		// A circle raised 0.02 plus a 0.25 × 0.3 box make up the jar's shape.
		Circle(jar, 0.15f, false).offset = new Vector2(0, 0.02f);
		jar.AddComponent<BoxCollider2D>().size = new Vector2(0.25f, 0.3f);
		tz_itemJar ai = jar.AddComponent<tz_itemJar>();
		ai.possibleItems = Arts("heart_big_1", "potion_3_A", "Pizza", "burger", "sushi", "apple_1", "apple_2", "Cherries", "banana", "carrot",
			"candy_1", "candy_2", "potion_3_B", "potion_3_C", "bomb_3", "fist", "bill", "coin_big", "idol", "heart_cat");
		ai.jarSprites = Arts("jar_1", "jar_2", "jar_3", "jar_open");
		ai.cloudParticlePrefab = Particle("CloudParticle", 5);
		Draw(Make("jar_item", jar), null);
		return Host.Prefab(jar);
	}

	static GameObject Popper(GameObject bead, GameObject skull)
	{
		GameObject popper = new GameObject("Popper");
		Draw(popper, "popper");
		// A 0.2 trigger around a solid 0.12 body on its child, built like the skull and the food.
		Circle(popper, 0.2f, true);
		tz_popperAI ai = popper.AddComponent<tz_popperAI>();
		ai.popperSprites = Arts("popper_1", "popper_2", "popper_3", "popper_4");
		ai.beadPrefab = bead;
		ai.skullPrefab = skull;
		Circle(Make("popper_body", popper), 0.12f, false);
		return Host.Prefab(popper);
	}

	static GameObject Enemy()
	{
		GameObject enemy = new GameObject("EnemyCell") { tag = "Enemy" };
		Draw(enemy, "sphere_1");
		enemy.AddComponent<Rigidbody2D>().gravityScale = 0;
		Circle(enemy, 0.18f, false);
		tz_enemyAI ai = enemy.AddComponent<tz_enemyAI>();
		ai.getRandomName = true;
		ai.canAutoKill = true;
		ai.skullSprites = Arts("enemy_skull", "enemy_skull_ground");
		ai.skullParticle = Particle("SkullParticle", 6);
		ai.sphereSprites = Arts("sphere_1", "sphere_2");
		Draw(Make("enemy_face", enemy), "enemy_skull_ground");
		return Host.Prefab(enemy);
	}

	static GameObject Bomb()
	{
		GameObject bomb = new GameObject("Bomb");
		Draw(bomb, "bomb_1");
		bomb.AddComponent<Rigidbody2D>();
		Circle(bomb, 0.1f, false);
		tz_bomb ai = bomb.AddComponent<tz_bomb>();
		// Three bomb frames, then two explosion frames.
		ai.bombSprites = Arts("bomb_1", "bomb_2", "bomb_3", "explosion_1", "explosion_2");
		ai.explosionParticle = Particle("ExplosionParticle", 2);
		Make("spark", bomb);
		return Host.Prefab(bomb);
	}

	static GameObject Exit()
	{
		GameObject exit = new GameObject("Exit");
		Circle(exit, 1f, true);
		tz_exitObject ai = exit.AddComponent<tz_exitObject>();
		ai.exitSprites = Arts("exit_1", "exit_2", "exit_3", "exit_4");
		ai.winParticle = Particle("WinParticle", 16);
		Draw(Make("exit_door", exit), "exit_1");
		Draw(Make("exit_sign", exit), "exit_sign");
		// The level-completed display is its own prefab, outside the exit's tree, so every cloned
		// exit points at this same template; every child but LevelText starts inactive.
		GameObject done = new GameObject("LevelCompleted");
		done.AddComponent<RectTransform>();
		Label(done, "LevelText", "");
		foreach (string[] child in new[] {
			new[] { "PointsText", "" }, new[] { "HighScoreAlert", "New High Score!" },
			new[] { "ClownUnlocked", "Clown is now unlocked!" }, new[] { "KittenUnlocked", "Kitten is now unlocked!" },
			new[] { "MonkeyUnlocked", "Monkey is now unlocked!" }, new[] { "OwlUnlocked", "Owl is now unlocked!" },
			new[] { "WizardUnlocked", "Wizard is now unlocked!" }, new[] { "NextLevel", "Next Level" } })
			Label(done, child[0], child[1]).gameObject.SetActive(false);
		ai.levelCompletedDisplay = Host.Prefab(done);
		return Host.Prefab(exit);
	}
}
