/*
 * Builds one of the four play scenes: a camera, the level logic loaded with level text files, the
 * plant and enemy controllers, every prefab they spawn, and the play menus. Build runs these in
 * order: GameLogic and its levels first, then the controllers, the shelf, the prefabs (whose frog
 * the enemy controller then takes), and finally the menus, which look up GameLogic again with
 * Find. Prefabs are built as ordinary objects and then taken out of the scene by Prefab. Helpers
 * such as Enemy, Plant and Clips give them the child objects, skins and named animation clips
 * their classes reference. Show later reads the state back, partly from private fields through
 * reflection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The play scenes "02_back_0".."02_back_3", as their scene files hold them: the level logic with the level
/// files, the plants, enemies, bonuses and shelves with their prefabs (named clips of a blank length), and
/// the play menus with their buttons. `show` adds the level state.
/// </summary>
public static class PlayScene
{
	/// <summary>
	/// Clip name sets. Clips sets each length by prefix: death* lasts 0.5 s, idle* 1 s, and the
	/// rest take the length the caller passes.
	/// </summary>
	static readonly string[] PlantClips = { "idle", "at_start", "aim_loop", "at", "at_loop", "at_end", "rel_start", "rel_loop", "rel_end", "victory" };
	static readonly string[] JumpClips = { "land_loop", "land_end", "mov", "jump_start", "jump", "jump_end", "spc_start", "spc_end", "at", "death", "death_loop" };
	/// <summary>
	/// The "2" variants are used by enemies that carry something, and are always added after
	/// JumpClips.
	/// </summary>
	static readonly string[] CarryClips = { "mov2", "jump_start2", "jump2", "jump_end2", "at2", "at_loop2", "death2", "death_loop2" };
	static readonly string[] FlyClips = { "mov", "at", "death", "death_loop" };

	/// <summary>
	/// Host.Start registers this one method under all four keys "02_back_0" to "02_back_3", so the
	/// four scenes are built identically.
	/// </summary>
	public static void Build()
	{
		SceneKit.Obj("Main Camera", null, typeof(Camera), typeof(CameraDebug)).GetComponent<Camera>().orthographicSize = 5.12f;

		// The level logic and the field.
		GameObject logic = SceneKit.Obj("GameLogic", null, typeof(AudioSource), typeof(GameLogic), typeof(AllLevels));
		GameLogic gameLogic = logic.GetComponent<GameLogic>();
		gameLogic.shelfTextures = SceneKit.Assets<Texture>("shelf", 4);
		gameLogic.musics = SceneKit.Assets<AudioClip>("music", 1);
		LoadLevels(logic.GetComponent<AllLevels>());
		SceneKit.Obj("Fog", null, typeof(FogAnim));

		PlantControl plantControl = SceneKit.Obj("PlantControl", null, typeof(AudioSource), typeof(PlantControl)).GetComponent<PlantControl>();
		plantControl.sounds = SceneKit.Assets<AudioClip>("plant_sound", 2);
		plantControl.arrow = SceneKit.Obj("Arrow", null).transform;
		// The no-cursor marker carries its own AudioSource, plus a child sign textured
		// "no_cursor".
		plantControl.noCursor = SceneKit.Obj("NoCursor", null, typeof(AudioSource));
		Renderer(SceneKit.Obj("sign", plantControl.noCursor.transform), "no_cursor");
		plantControl.stones = new Transform[3];
		// The assignment inside the parentheses both stores each stone and deactivates it.
		for (int i = 0; i < 3; i++) (plantControl.stones[i] = SceneKit.Obj("Stone" + i, null).transform).gameObject.SetActive(false);
		// Rock, air bomb and fly ammo get id -1. This keeps them apart from the plant ammo ids 0
		// to 5 that BuildPrefabs assigns, which Show matches against falling boxes.
		plantControl.rockAmmo = Ammo<RockAmmo>("Rock", -1);
		plantControl.bombAmmo = Ammo<PilotAmmoBase>("AirBomb", -1);
		plantControl.bombAmmo._damage = 5.1f;

		Enemies enemies = SceneKit.Obj("Enemies", null, typeof(AudioSource), typeof(Enemies)).GetComponent<Enemies>();
		enemies.sounds = SceneKit.Assets<AudioClip>("enemy_sound", 9);
		// The attack sign's Animation gets one clip, "attack", 1 s long.
		enemies.attack = SceneKit.Obj("AttackSign", null, typeof(Animation)).GetComponent<Animation>();
		enemies.attack.AddClip("attack", 1f);
		enemies.secretBoxes = Prefab(SceneKit.Obj("SecretBoxes", null)).transform;
		enemies.flyAmmoPrefab = Ammo<FlyAmmo>("FlyAmmo", -1);
		SceneKit.Obj("Bonuses", null, typeof(Bonuses));

		PathClass path = SceneKit.Obj("PathClass", null, typeof(PathClass)).GetComponent<PathClass>();
		// The shelf prefab is a mesh object with a material but no texture.
		path.shelfPrefab = Prefab(Renderer(SceneKit.Obj("Shelf", null, typeof(MeshFilter)), null));
		path.shelfStuff = new GameObject[0];

		Prefabs prefabs = SceneKit.Obj("Prefabs", null, typeof(Prefabs)).GetComponent<Prefabs>();
		BuildPrefabs(prefabs);
		// BuildPrefabs must run first, because the frog exists only once it has filled
		// prefabs._frog.
		enemies.frogPrefab = prefabs._frog;

		// The menus come after GameLogic exists, since BuildMenus finds it and sets its fade
		// image.
		BuildMenus();

		// The object list is copied first, so the loop walks a fixed snapshot. Fill runs only on
		// root objects (no parent).
		foreach (GameObject root in new List<GameObject>(Engine.AllObjects()))
			if (root.transform.parent == null) SceneKit.Fill(root);
		Host.OnShow(Show);
	}

	// ---- prefabs ----

	static void BuildPrefabs(Prefabs p)
	{
		// Shared materials and a texture, loaded by name.
		p._mat = SceneKit.Asset<Material>("aim_dots");
		p._matLine = SceneKit.Asset<Material>("line");
		p._burnTexture = SceneKit.Asset<Texture>("burn");
		p._bubleMaterial = SceneKit.Asset<Material>("buble");
		p._textMaterial = SceneKit.Asset<Material>("text");
		p._fertilizerPrefab = Prefab<Fertilizer>(SceneKit.Obj("Fertilizer", null, typeof(Fertilizer)));
		p._fertelizerEffect = new GameObject[7];
		// Seven fertilizer effect prefabs, "Effect0" to "Effect6".
		for (int i = 0; i < 7; i++) p._fertelizerEffect[i] = Prefab(SceneKit.Obj("Effect" + i, null, typeof(ParticleEmitter)));
		p._freeze = Prefab(SceneKit.Obj("Freeze", null));
		// Slow is added to the object after it has been made a prefab.
		p._slow = Prefab(Renderer(SceneKit.Obj("Slow", null), "slow"));
		p._slow.AddComponent<Slow>();
		p._burnFX = Prefab<ParticleEmitter>(SceneKit.Obj("BurnFX", null, typeof(ParticleEmitter)));
		p._boom = new Boom[2];
		for (int i = 0; i < 2; i++) {
			GameObject boom = Renderer(SceneKit.Obj("Boom" + i, null, typeof(MeshFilter)), null);
			// Each explosion gets a four-vertex mesh before its Boom component is added and the
			// whole object becomes a prefab.
			boom.GetComponent<MeshFilter>().sharedMesh = Quad(4);
			p._boom[i] = Prefab<Boom>(boom.AddComponent<Boom>().gameObject);
		}
		ComicsText comics = SceneKit.Obj("ComicsText", null, typeof(SpriteRenderer), typeof(ComicsText)).GetComponent<ComicsText>();
		comics.spriteRenderer = comics.GetComponent<SpriteRenderer>();
		// One comics sprite per COMICS_TEXT value below ALL.
		comics.sprites = SceneKit.Assets<Sprite>("comics", (int)COMICS_TEXT.ALL);
		p._comicsTextPrefab = Prefab<ComicsText>(comics.gameObject);
		p._bubleTexts = new BubleText[5];
		// Five bubble text prefabs, each with a MeshRenderer and BubleText.
		for (int i = 0; i < 5; i++) p._bubleTexts[i] = Prefab<BubleText>(SceneKit.Obj("BubleText" + i, null, typeof(MeshRenderer), typeof(BubleText)));
		PointText point = SceneKit.Obj("PointText", null, typeof(PointText)).GetComponent<PointText>();
		point.text = SceneKit.UI<Text>("value", point.transform);
		p._pointText = Prefab<PointText>(point.gameObject);

		// The bonus prefab carries a "BonusTaken" effect prefab of its own.
		Bonus bonus = Renderer(SceneKit.Obj("Bonus", null), "bonus").AddComponent<Bonus>();
		bonus.effect = Prefab(SceneKit.Obj("BonusTaken", null, typeof(ParticleEmitter))).transform;
		// bonus is re-pointed to the prefab's component, and that same prefab is then given to the
		// frog and to the "AeroBonus" parachute.
		bonus = Prefab<Bonus>(bonus.gameObject);
		p._frog = Frog(bonus);

		// Indexed by PLANT_TYPE, with MAX_PLANT entries. Slots not assigned below stay null, which
		// Show's Array.Find guards against.
		p._plantPrefabs = new BasePlant[(int)PLANT_TYPE.MAX_PLANT];
		// Ammo ids per plant: Pepper 0, Cucumber 1, Tomato 2, Sunflower 3, Peas 4, Corn 5. Pumpkin
		// and Eggplant have no ammo.
		p._plantPrefabs[(int)PLANT_TYPE.PEAS] = Plant<Peas>("Peas", UPGRADE_ENTITY.PEAS, Ammo<PeasAmmo>("Pea", 4));
		p._plantPrefabs[(int)PLANT_TYPE.PUMPKIN] = Plant<Pumpkin>("Pumpkin", UPGRADE_ENTITY.PUMPKIN, null);
		p._plantPrefabs[(int)PLANT_TYPE.TOMATO] = Plant<Tomato>("Tomato", UPGRADE_ENTITY.TOMATO, Ammo<TomatoAmmo>("TomatoAmmo", 2));
		p._plantPrefabs[(int)PLANT_TYPE.CUCUMBER] = Plant<Cucumber>("Cucumber", UPGRADE_ENTITY.CUCUMBER, Ammo<CucumberAmmo>("CucumberAmmo", 1));
		p._plantPrefabs[(int)PLANT_TYPE.PEPPER] = Plant<Pepper>("Pepper", UPGRADE_ENTITY.PEPPER, Ammo<PepperAmmo>("PepperAmmo", 0));
		p._plantPrefabs[(int)PLANT_TYPE.CORN] = Plant<Corn>("Corn", UPGRADE_ENTITY.CORN, Ammo<CornAmmo>("CornAmmo", 5));
		p._plantPrefabs[(int)PLANT_TYPE.SUNFLOWER] = Plant<SunflowerAG>("Sunflower", UPGRADE_ENTITY.SUNFLOWER, Ammo<SunflowerAmmo>("Seed", 3));
		p._plantPrefabs[(int)PLANT_TYPE.EGGPLANT] = Plant<Eggplant>("Eggplant", UPGRADE_ENTITY.FERTILIZER, null);

		// Enemies by ENEMY_TYPE; the falling boxes all use FLY_NEW1's, the carrot bombers CARROT_BOMBER's.
		BaseEnemy[] e = p._enemyPrefabs = new BaseEnemy[(int)ENEMY_TYPE.DOG + 1];
		e[(int)ENEMY_TYPE.INFANTRY] = Prefab<Infantry>(Enemy<Infantry>("Infantry", JumpClips));
		// "at_loop" is appended after the JumpClips names.
		e[(int)ENEMY_TYPE.HEAVY_INFANTRY] = Prefab<HeavyInfantry>(Enemy<HeavyInfantry>("HeavyInfantry", JumpClips, "at_loop"));
		// Dog uses the HeavyInfantry class with its own object name.
		e[(int)ENEMY_TYPE.DOG] = Prefab<HeavyInfantry>(Enemy<HeavyInfantry>("Dog", JumpClips, "at_loop"));
		Kamikaze kamikaze = Enemy<Kamikaze>("Kamikaze", JumpClips).GetComponent<Kamikaze>();
		// The wick is a textureless child with a renderer and KamikazeWick.
		kamikaze.wick = Renderer(SceneKit.Obj("wick", kamikaze.transform), null).AddComponent<KamikazeWick>();
		kamikaze.wick.kamikaze = kamikaze;
		// The wick's center is its own transform, and Show prints that position as the pixel to
		// tap.
		kamikaze.wick.center = kamikaze.wick.transform;
		kamikaze.wick.mr = kamikaze.wick.GetComponent<Renderer>();
		e[(int)ENEMY_TYPE.KAMIKAZE] = Prefab<Kamikaze>(kamikaze.gameObject);
		e[(int)ENEMY_TYPE.PILOT] = Prefab<Pilot>(Enemy<Pilot>("Pilot", FlyClips));
		e[(int)ENEMY_TYPE.RED_BARON] = Prefab<RedBaron>(Enemy<RedBaron>("RedBaron", FlyClips));
		e[(int)ENEMY_TYPE.CARROT] = Prefab<Carrot>(Enemy<Carrot>("Carrot", JumpClips));
		e[(int)ENEMY_TYPE.CARROT_BOMB] = Prefab<CarrotBombNew>(Enemy<CarrotBombNew>("CarrotBomb", JumpClips, "at_loop"));
		// The carrot box gets both jump and carry clips, three glow children and a four-vertex box
		// mesh. It is stored under PILOT_GOOD.
		CarrotBox box = Enemy<CarrotBox>("CarrotBox", JumpClips, CarryClips).GetComponent<CarrotBox>();
		box.glows = new GameObject[3];
		for (int i = 0; i < 3; i++) box.glows[i] = SceneKit.Obj("glow" + i, box.transform);
		box.box = SceneKit.Obj("box", box.transform, typeof(MeshFilter)).GetComponent<MeshFilter>();
		box.box.sharedMesh = Quad(4);
		e[(int)ENEMY_TYPE.PILOT_GOOD] = Prefab<CarrotBox>(box.gameObject);
		e[(int)ENEMY_TYPE.CARROT_BOMBER] = Prefab<CarrotBomber>(Enemy<CarrotBomber>("CarrotBomber", FlyClips));
		// Both gravediggers come from Digger, which adds the plate.
		e[(int)ENEMY_TYPE.GRAVEDIGGER] = Prefab<Gravedigger>(Digger<Gravedigger>("Gravedigger"));
		e[(int)ENEMY_TYPE.SENIOR_GRAVEDIGGER] = Prefab<SeniorGravedigger>(Digger<SeniorGravedigger>("SeniorGravedigger"));
		e[(int)ENEMY_TYPE.JACKSON] = Prefab<Jackson>(Enemy<Jackson>("Jackson", JumpClips, CarryClips, "at_loop"));
		Pyrotechnist pyro = Enemy<Pyrotechnist>("Pyrotechnist", JumpClips, "at_loop").GetComponent<Pyrotechnist>();
		// The rocket holds a ParticleSystem and a ParticleEmitter, both read back as the rocket's
		// stars and fire, plus a renderer the pyrotechnist keeps.
		pyro.rocket = Renderer(SceneKit.Obj("rocket", pyro.transform, typeof(ParticleSystem), typeof(ParticleEmitter)), null).AddComponent<PyrotechnistRocket>();
		pyro.rocket.stars = pyro.rocket.GetComponent<ParticleSystem>();
		pyro.rocket.smrAdd = new SkinnedMeshRenderer[0];
		pyro.rocket.fire = pyro.rocket.GetComponent<ParticleEmitter>();
		pyro.rocketRenderer = pyro.rocket.GetComponent<Renderer>();
		pyro.itemBones = new[] { SceneKit.Obj("item", pyro.transform).transform };
		pyro.wick = SceneKit.Obj("wick", pyro.transform, typeof(ParticleEmitter)).GetComponent<ParticleEmitter>();
		pyro.fire = SceneKit.Obj("fire", pyro.transform, typeof(ParticleEmitter)).GetComponent<ParticleEmitter>();
		pyro.spec_sounds = SceneKit.Assets<AudioClip>("pyro", 3);
		e[(int)ENEMY_TYPE.PYROTECHNIST] = Prefab<Pyrotechnist>(pyro.gameObject);
		// These two enemies list their clips directly rather than with JumpClips.
		e[(int)ENEMY_TYPE.INTELLIGENT] = Prefab<Intelligent>(Enemy<Intelligent>("Intelligent", "mov", "mov2", "at", "at_loop", "death"));
		e[(int)ENEMY_TYPE.ELUSIVE] = Prefab<Elusive>(Enemy<Elusive>("Elusive", "mov", "mov2", "at", "at_loop", "death"));
		SturdyFellow sturdy = Enemy<SturdyFellow>("SturdyFellow", "mov", "spc_start", "spc_loop", "spc_end", "at", "at_loop", "death").GetComponent<SturdyFellow>();
		// The click child points back at its bird, so a click on it reaches the enemy.
		SceneKit.Obj("click", sturdy.transform, typeof(SturdlyFellowClick)).GetComponent<SturdlyFellowClick>().bird = sturdy;
		e[(int)ENEMY_TYPE.STURDY_FELLOW] = Prefab<SturdyFellow>(sturdy.gameObject);
		Dyson dyson = Enemy<Dyson>("Dyson", "idle", "mov", "jump_start", "jump", "jump_end", "spc", "at", "at_loop", "death", "death_loop").GetComponent<Dyson>();
		dyson.sounds = SceneKit.Assets<AudioClip>("dyson", 2);
		e[18] = Prefab<Dyson>(dyson.gameObject);
		e[(int)ENEMY_TYPE.GORILLA] = Prefab<GorillaEnemy>(Gorilla("Gorilla", false));
		e[(int)ENEMY_TYPE.GORILLA_BIG] = Prefab<GorillaEnemy>(Gorilla("GorillaBig", true));
		// AeroBox is given no clip names, so Enemy leaves its anim unset.
		AeroEnemy aero = Enemy<AeroEnemy>("AeroBox").GetComponent<AeroEnemy>();
		// The box child is textured "boxes". Show reads this enemy's _id to name the plant whose
		// ammo scores on it.
		aero.box = Renderer(SceneKit.Obj("box", aero.transform), "boxes").transform;
		e[(int)ENEMY_TYPE.FLY_NEW1] = Prefab<AeroEnemy>(aero.gameObject);

		// Bosses: [1] the captain, [2] the caged plant, [3] Zombopoleon, [4] the king, [5] Dracula.
		p._bossPrefabs = new DefaultBoss[6];
		Captain captain = Enemy<Captain>("Captain", "idle", "idle4", "idle2", "idle3", "death", "retire").GetComponent<Captain>();
		captain.sounds = SceneKit.Assets<AudioClip>("captain", 3);
		p._bossPrefabs[1] = Prefab<Captain>(captain.gameObject);
		BossPlant cage = Enemy<BossPlant>("BossPlant").GetComponent<BossPlant>();
		cage.cageMat = SceneKit.Asset<Material>("cage");
		cage.effect = Prefab(SceneKit.Obj("CageHit", null, typeof(ParticleEmitter))).transform;
		cage.cage = SceneKit.Obj("cage", cage.transform);
		p._bossPrefabs[2] = Prefab<BossPlant>(cage.gameObject);
		Zombopoleon zombopoleon = Enemy<Zombopoleon>("Zombopoleon", "idle_start", "idle_loop", "idle_end", "idle2", "idle4", "idle3_start", "idle3_end", "at_start", "at_end", "at2_start", "at2_end", "death", "retire").GetComponent<Zombopoleon>();
		zombopoleon.sounds = SceneKit.Assets<AudioClip>("zombopoleon", 3);
		zombopoleon.ball = SceneKit.Obj("ball", zombopoleon.transform).transform;
		zombopoleon.stars = SceneKit.Obj("stars", zombopoleon.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
		zombopoleon.boomSound = SceneKit.Obj("boomSound", zombopoleon.transform, typeof(AudioSource)).GetComponent<AudioSource>();
		zombopoleon.boomFx = SceneKit.Obj("boomFx", zombopoleon.transform, typeof(ParticleEmitter)).GetComponent<ParticleEmitter>();
		// Boss bullets are built with Enemy too, so they get a skin and the effect children before
		// becoming prefabs.
		zombopoleon.bullet = Prefab<ZombopoleonBullet>(Enemy<ZombopoleonBullet>("ZombopoleonBullet"));
		p._bossPrefabs[3] = Prefab<Zombopoleon>(zombopoleon.gameObject);
		KingBoss king = Enemy<KingBoss>("King", "idle", "idle2", "idle3", "idle4", "spc", "attack_start", "attack_loop", "attack_end1a", "attack_end1b", "attack_end2", "death_start", "death_end", "retire").GetComponent<KingBoss>();
		king.sounds = SceneKit.Assets<AudioClip>("king", 8);
		king.bulletPosition = SceneKit.Obj("hand", king.transform).transform;
		king.bulletPrefab = Prefab<KingBullet>(Enemy<KingBullet>("KingBullet"));
		p._bossPrefabs[4] = Prefab<KingBoss>(king.gameObject);
		Dracula dracula = Enemy<Dracula>("Dracula", "idle", "idle1", "idle2", "idle3", "idle4", "death", "escape", "retire").GetComponent<Dracula>();
		dracula.sounds = SceneKit.Assets<AudioClip>("dracula", 4);
		dracula.fx = Prefab<ParticleEmitter>(SceneKit.Obj("DraculaFx", null, typeof(ParticleEmitter)));
		p._bossPrefabs[5] = Prefab<Dracula>(dracula.gameObject);

		// Two friendly pilots, each with its own bomb prefab.
		p._goodPilotBase = new GoodPilotBase[] { GoodPilot<PilotGood>("PilotGood"), GoodPilot<RedBaronGood>("RedBaronGood") };
		// The first parachute carries a bomb; the second carries the bonus prefab built above.
		p._aeroPrafab = new Parachute[] { Parachute("AeroBomb", null), Parachute("AeroBonus", bonus) };
	}

	static GameObject Renderer(GameObject go, string texture)
	{
		// The material has a null shader and takes the object's name; a null texture name leaves
		// mainTexture null. It returns go, so calls can be chained.
		go.AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null) { name = go.name, mainTexture = texture == null ? null : SceneKit.Asset<Texture>(texture) };
		return go;
	}

	/// <summary>
	/// Only vertex and uv arrays of the given length, all zero, with no triangles. Quad(4) gives
	/// four vertices at the origin.
	/// </summary>
	static Mesh Quad(int uvs) { return new Mesh { name = "quad", vertices = new Vector3[uvs], uv = new Vector2[uvs] }; }

	/// <summary>Takes a built object out of the scene as a prefab.</summary>
	static GameObject Prefab(GameObject go)
	{
		Engine.MakeAsset(go);
		return go;
	}

	/// <summary>
	/// The component is read after MakeAsset, so callers store the prefab's component.
	/// </summary>
	static T Prefab<T>(GameObject go) where T : Component { return Prefab(go).GetComponent<T>(); }

	static Animation Clips(GameObject go, string[] names, float length)
	{
		// An existing Animation is reused, so later calls add to the same clip set, as Gorilla and
		// Pumpkin rely on.
		Animation a = go.GetComponent<Animation>() ?? go.AddComponent<Animation>();
		// For example, Frog's "idle2" gets 1 s and its "spit" the 0.75 s passed in; "idle_start"
		// also gets 1 s because of its prefix.
		foreach (string n in names) a.AddClip(n, n.StartsWith("death") ? 0.5f : n.StartsWith("idle") ? 1f : length);
		return a;
	}

	/// <summary>
	/// Each ammo object has a MeshRenderer and the ammo component, and its id is set before it
	/// becomes a prefab.
	/// </summary>
	static T Ammo<T>(string name, int ammoId) where T : BaseAmmo
	{
		T ammo = SceneKit.Obj(name, null, typeof(MeshRenderer), typeof(T)).GetComponent<T>();
		ammo.ammoId = ammoId;
		return Prefab<T>(ammo.gameObject);
	}

	static BasePlant Plant<T>(string name, UPGRADE_ENTITY entity, BaseAmmo ammo) where T : BasePlant
	{
		GameObject go = SceneKit.Obj(name, null, typeof(AudioSource));
		T plant = go.AddComponent<T>();
		// Eggplant gets only "idle" and "victory". Other plants get PlantClips, with non-idle
		// clips at 0.25 s.
		plant.anim = Clips(go, typeof(T) == typeof(Eggplant) ? new[] { "idle", "victory" } : PlantClips, 0.25f);
		plant.upgradeEntity = entity;
		plant.ammo = ammo;
		plant.mouth = Renderer(SceneKit.Obj("mouth", go.transform), null).transform;
		// The mouth child sits 0.4 right of and 0.5 above the plant's origin.
		plant.mouth.localPosition = new Vector3(0.4f, 0.5f, 0);
		plant.head_ = SceneKit.Obj("head", go.transform).transform;
		plant.relSound = SceneKit.Asset<AudioClip>("reload");
		plant.gadgets = new GameObject[3];
		// Three gadget prefabs per plant, named after the plant, such as "PeasGadget0".
		for (int i = 0; i < 3; i++) plant.gadgets[i] = Prefab(SceneKit.Obj(name + "Gadget" + i, null));
		AmmoInfo info = plant.ammoInfo = SceneKit.Obj("ammoInfo", go.transform, typeof(AmmoInfo)).GetComponent<AmmoInfo>();
		info.bulletMaterials = SceneKit.Assets<Material>("bullet", 2);
		info.firstBullet = Renderer(SceneKit.Obj("bullet", info.transform), null);
		info.reload = SceneKit.Obj("reload", info.transform, typeof(MeshFilter), typeof(MeshRenderer), typeof(CircleFillMesh)).GetComponent<CircleFillMesh>();
		// T is generic, so the cast passes through object before reaching Corn. Corn's head is a
		// skin with 64 uvs.
		if (plant is Corn) ((Corn)(object)plant).head = Skin(go, "cob", 64);
		if (plant is Pumpkin) {
			Pumpkin pumpkin = (Pumpkin)(object)plant;
			pumpkin.arrow = Renderer(SceneKit.Obj("target", go.transform), null).GetComponent<Renderer>();
			pumpkin.smr = Skin(go, "body", 4);
			pumpkin.meshes = new[] { Quad(4), Quad(4) };
			// Pumpkin adds "aim_loop" again at 0.1 s, after Clips has already added it.
			plant.anim.AddClip("aim_loop", 0.1f);
		}
		// The plant becomes a prefab only after all its children are attached.
		return Prefab<T>(go);
	}

	static SkinnedMeshRenderer Skin(GameObject go, string name, int uvs)
	{
		// Each skin is a child with its own four-vertex (or 64 for Corn) mesh and a named material
		// with a null shader.
		SkinnedMeshRenderer s = SceneKit.Obj(name, go.transform, typeof(SkinnedMeshRenderer)).GetComponent<SkinnedMeshRenderer>();
		s.sharedMesh = Quad(uvs);
		s.sharedMaterial = new Material((Shader)null) { name = name };
		return s;
	}

	/// <summary>An enemy with its clips (the ones its class names), its skin and the effect children it switches.</summary>
	static GameObject Enemy<T>(string name, params object[] clips) where T : BaseEnemy
	{
		GameObject go = SceneKit.Obj(name, null);
		List<string> names = new List<string>();
		// String arrays and single strings are flattened in order; for example, Jackson gets 11 +
		// 8 + 1 = 20 names. Any other argument type fails the string cast.
		foreach (object c in clips) if (c is string[]) names.AddRange((string[])c); else names.Add((string)c);
		T enemy = go.AddComponent<T>();
		// With no clip names, anim is left as the component has it.
		if (names.Count > 0) enemy.anim = Clips(go, names.ToArray(), 0.5f);
		enemy.smr = Skin(go, "skin", 4);
		// Only SeniorGravedigger, matched by exact type, gets the two extra skins.
		enemy.smrAdd = typeof(T) == typeof(SeniorGravedigger) ? new[] { Skin(go, "skin1", 4), Skin(go, "stone", 4) } : new SkinnedMeshRenderer[0];
		(enemy.slowdownObject = SceneKit.Obj("slow", go.transform)).SetActive(false);
		// The freeze, unfreeze and poison effect children stay active; only the slowdown child is
		// deactivated.
		enemy.freezeObject = SceneKit.Obj("freeze", go.transform, typeof(ParticleSystem));
		enemy.freezeDestroyObject = SceneKit.Obj("unfreeze", go.transform, typeof(ParticleSystem));
		enemy.poisonObject = SceneKit.Obj("poison", go.transform, typeof(ParticleEmitter));
		return go;
	}

	static GameObject Digger<T>(string name) where T : JumpEnemy
	{
		// Diggers get jump and carry clips plus "at_loop".
		GameObject go = Enemy<T>(name, JumpClips, CarryClips, "at_loop");
		GameObject stone = Renderer(SceneKit.Obj("plate", go.transform, typeof(MeshFilter)), null);
		stone.GetComponent<MeshFilter>().sharedMesh = Quad(4);
		// The plate's renderer starts disabled.
		stone.GetComponent<Renderer>().enabled = false;
		PlateEnemy plate = stone.AddComponent<PlateEnemy>();
		plate.smrAdd = new SkinnedMeshRenderer[0];
		// T must have a public instance field named "plate". GetField returns null otherwise, and
		// the SetValue call would then throw.
		typeof(T).GetField("plate").SetValue(go.GetComponent<T>(), plate);
		return go;
	}

	static GameObject Gorilla(string name, bool big)
	{
		GameObject go = Enemy<GorillaEnemy>(name, "mov", "jump_start", "jump_end", "change", "at_start", "at_end", "death", "death2", "death_loop");
		// The big gorilla's two extra clips go into the same Animation.
		if (big) Clips(go, new[] { "spc_start", "spc_loop" }, 0.5f);
		GorillaEnemy gorilla = go.GetComponent<GorillaEnemy>();
		gorilla.liana = SceneKit.Obj("liana", go.transform, typeof(Liana)).GetComponent<Liana>();
		gorilla.liana.isBig = big;
		// The liana is built disabled and knows which gorilla size it belongs to.
		gorilla.liana.enabled = false;
		return go;
	}

	static Frog Frog(Bonus bonus)
	{
		GameObject go = SceneKit.Obj("Frog", null);
		Frog frog = go.AddComponent<Frog>();
		// Twelve clips: the idle ones get 1 s and the rest 0.75 s.
		frog.anim = Clips(go, new[] { "jump_start", "idle", "idle2", "idle3", "spc_start", "spc_loop", "spc_end", "spc_loop2", "spit", "spit_end", "jump_end", "victory" }, 0.75f);
		frog.bonusPrefab = bonus;
		frog.mouth = SceneKit.Obj("mouth", go.transform).transform;
		frog.tongue = SceneKit.Obj("tongue", go.transform).transform;
		return Prefab<Frog>(go);
	}

	static GoodPilotBase GoodPilot<T>(string name) where T : GoodPilotBase
	{
		GameObject go = SceneKit.Obj(name, null);
		T pilot = go.AddComponent<T>();
		pilot.anim = Clips(go, new[] { "mov", "at" }, 0.5f);
		// Each pilot's bomb is its own prefab, named after the pilot plus "Bomb".
		pilot.bomb = Ammo<PilotAmmoBase>(name + "Bomb", -1);
		pilot.bomb._damage = 4.1f;
		// The click child points back at its pilot.
		SceneKit.Obj("click", go.transform, typeof(GoodPilotClick)).GetComponent<GoodPilotClick>().owner = pilot;
		return Prefab<T>(go);
	}

	static Parachute Parachute(string name, Bonus bonus)
	{
		GameObject go = SceneKit.Obj(name, null, typeof(Parachute));
		// The load is itself an AeroCargo enemy object, named "cargo" when it carries a bonus and
		// "bomb" otherwise. It becomes part of the parachute prefab rather than a prefab of its
		// own.
		GameObject load = Enemy<AeroCargo>(bonus != null ? "cargo" : "bomb");
		load.transform.parent = go.transform;
		// The load hangs 0.5 below the parachute.
		load.transform.localPosition = new Vector3(0, -0.5f, 0);
		load.GetComponent<AeroCargo>().bonusPrefab = bonus;
		return Prefab<Parachute>(go);
	}

	// ---- menus ----

	static void BuildMenus()
	{
		Transform canvas = SceneKit.UI("Canvas", null, typeof(Canvas)).transform;
		// This relies on Build having created GameLogic before BuildMenus runs.
		GameLogic logic = Find<GameLogic>();
		logic.fade = SceneKit.UI<Image>("Fade", canvas);
		// The fade image starts fully transparent.
		logic.fade.color = Color.clear;

		BaseMenu loading = Menu<BaseMenu>("LoadingMenu", canvas, false);
		SceneKit.UI<Text>("text", loading.transform).text = "Loading...";
		// Play-scene popups get literal English texts, not localized rows as in the interface
		// scene.
		WaitMenu healthMenu = Wait<WaitMenu>("HealthMenu", canvas, "No lives", "Refill the lives for 2 medals?");
		WaitMenu waitMenu = Wait<WaitMenu>("WaitMenu", canvas, "", "");
		WaitMenu restartExitMenu = Wait<WaitMenu>("RestartExitMenu", canvas, "", "");
		WaitMenu proposalMenu = Wait<WaitMenu>("ProposalMenu", canvas, "", "");
		SuccessMenu success = Wait<SuccessMenu>("SuccessMenu", canvas, "", "");
		success.plantIcons = Images("plant", success.transform, 3);
		success.powerupsSprites = SceneKit.Assets<Sprite>("powerup", 9);
		success.coinsSprites = SceneKit.Assets<Sprite>("coins", 8);
		success.medalsSprites = SceneKit.Assets<Sprite>("medals", 3);
		success.backPlantIconSprites = SceneKit.Assets<Sprite>("plant_back", 3);
		success.frontPlantIconSprites = SceneKit.Assets<Sprite>("plant_front", 3);
		success.plantIconSprites = SceneKit.Assets<Sprite>("plant_icon", 9);

		GameMenu game = Menu<GameMenu>("GameMenu", canvas, false);
		SceneKit.Button(game, "Pause");
		game.earthQuakeButton = SceneKit.Button(game, "EarthQuake");
		game.sliders = new[] { SceneKit.UI<Slider>("progress", game.transform), SceneKit.UI<Slider>("boss", game.transform) };
		game.progressIcons = Images("progressIcon", game.transform, 2);
		game.progressIconSprites = SceneKit.Assets<Sprite>("progress", 17);
		game.toolbarWave = (RectTransform)SceneKit.UI("wave", game.transform, typeof(Image)).transform;
		game.carrotCheck = SceneKit.UI<Image>("check", SceneKit.UI("carrotRow", SceneKit.UI("carrots", game.transform).transform).transform);
		game.carrotCheckSprites = SceneKit.Assets<Sprite>("carrot_check", 2);
		game.powerupButton = new PowerupButton[3];
		string[] powerups = { "air strike", "untouchable", "first aid" };
		for (int i = 0; i < 3; i++) {
			// Each powerup button calls UsePowerup(i) and gets an Image as its target graphic plus
			// a PowerupButton with the same id.
			Button b = SceneKit.Button(game, "UsePowerup", i);
			b.targetGraphic = b.gameObject.AddComponent<Image>();
			PowerupButton pb = game.powerupButton[i] = b.gameObject.AddComponent<PowerupButton>();
			pb.id = i;
			pb.button = b;
			// Each count Text sits under a "countBack" holder and is named after its powerup.
			pb.count = SceneKit.UI<Text>(powerups[i], SceneKit.UI("countBack", b.transform).transform);
			pb.backButtonSprite = SceneKit.Assets<Sprite>("powerup_back", 2);
			(pb.hint = SceneKit.UI("hint", b.transform)).SetActive(false);
			(pb.flash = SceneKit.UI("flash", b.transform)).SetActive(false);
		}
		(game.powerupHintBack = SceneKit.UI("powerupHintBack", game.transform)).SetActive(false);
		// The hint-closing button calls SetPowerupHint(-1) and is moved under the hint background,
		// so it hides with it.
		SceneKit.Button(game, "SetPowerupHint", -1).transform.parent = game.powerupHintBack.transform;

		// The assignment stores the pause menu on GameMenu and keeps it locally.
		PauseMenu pause = game.pauseMenu = Menu<PauseMenu>("PauseMenu", canvas, false);
		SceneKit.Buttons(pause, "Resume", "Restart", "OpenLevelSelect");
		pause.toggleSoundButton = SceneKit.SoundToggle(pause);
		pause.healthMenu = healthMenu;
		pause.waitMenu = waitMenu;
		pause.restartExitMenu = restartExitMenu;
		pause.loadingMenu = loading;
		pause.shopCount = SceneKit.UI<Text>("shopCount", SceneKit.UI("shopBadge", pause.transform).transform);

		WinLoseMenu win = game.winLoseMenu = Menu<WinLoseMenu>("WinLoseMenu", canvas, false);
		win.stars = Images("star", win.transform, 3);
		win.starFXs = new ParticleSystem[3];
		for (int i = 0; i < 3; i++) win.starFXs[i] = SceneKit.UI("starFx" + i, win.transform, typeof(ParticleSystem), typeof(AudioSource)).GetComponent<ParticleSystem>();
		win.stampAnim = SceneKit.UI("stamp", win.transform, typeof(Animation), typeof(AudioSource)).GetComponent<Animation>();
		win.stampAnim.AddClip("stamp", 0.5f);
		// The stamp animation starts inactive.
		win.stampAnim.gameObject.SetActive(false);
		win.doubleCoinsAnim = SceneKit.UI("doubleCoins", win.transform, typeof(Animation)).GetComponent<Animation>();
		win.doubleCoinsAnim.AddClip("double", 1f);
		win.winOrLose = new GameObject[4];
		string[] panels = { "win", "lose", "panel", "buttons" };
		// Panels in a fixed order: win, lose, panel, buttons.
		for (int i = 0; i < 4; i++) win.winOrLose[i] = SceneKit.UI(panels[i], win.transform);
		SceneKit.UI<Text>("win", win.winOrLose[0].transform).text = "Victory";
		SceneKit.UI<Text>("lose", win.winOrLose[1].transform).text = "Defeat";
		Transform winPanel = win.winOrLose[0].transform, losePanel = win.winOrLose[1].transform;
		SceneKit.Button(win, "NextLevel").transform.parent = winPanel;
		// RestartLevel is wired twice, with true under the win panel and false under the lose
		// panel. Press tells the two apart only by the typed argument compared, ignoring case,
		// with the button's name.
		SceneKit.Button(win, "RestartLevel", true).transform.parent = winPanel;
		SceneKit.Button(win, "RestartLevel", false).transform.parent = losePanel;
		SceneKit.Button(win, "OpenLevelSelect").transform.parent = losePanel;
		SceneKit.UI("arrow", (win.hint = SceneKit.UI("hint", win.transform)).transform);
		win.shopCount = SceneKit.UI<Text>("shopCount", SceneKit.UI("shopBadge", win.transform).transform);
		win.loadingMenu = loading;
		win.healthMenu = healthMenu;
		win.waitMenu = waitMenu;
		win.proposalMenu = proposalMenu;
		// 36 proposal sprites.
		win.proposalSprites = SceneKit.Assets<Sprite>("proposal", 36);

		HintMenu hints = Wait<HintMenu>("HintMenu", canvas, "", "");
		string[] hintNames = { "sunflower", "tomato", "bombing air support", "airfall", "air support", "kamikaze", "nosedive", "frog", "pyrotechnist", "avalanche", "pumpkin", "level 7", "carrot", "plant boss", "sunflower zero", "tomato zero", "coin back" };
		hints.hintList = new GameObject[hintNames.Length];
		for (int i = 0; i < hintNames.Length; i++) {
			// One hint object per name, each labelled "hint: name" so that Show's text dump tells
			// them apart.
			hints.hintList[i] = SceneKit.UI("hint" + i, hints.transform, typeof(Image));
			SceneKit.UI<Text>("name", hints.hintList[i].transform).text = "hint: " + hintNames[i];
		}

		TempUpgradeMenu temp = Wait<TempUpgradeMenu>("TempUpgradeMenu", canvas, "Try the upgrade", "");
		temp.plantIcon = new Image[3];
		for (int i = 0; i < 3; i++) temp.plantIcon[i] = SceneKit.UI<Image>("icon", SceneKit.UI("level" + i, temp.transform).transform);
		// Eight plant sprites for the temporary upgrade offer, with icons under "level0" to
		// "level2".
		temp.plantSprites = SceneKit.Assets<Sprite>("temp_plant", 8);

		AdditionalLifeMenu life = Menu<AdditionalLifeMenu>("AdditionalLifeMenu", canvas, true);
		SceneKit.UI<Text>("caption", life.transform).text = "Continue for a medal?";
		// The continue popup has one button, wired to Continue, and shares the wait popup.
		SceneKit.Button(life, "Continue");
		life.waitMenu = waitMenu;

		AchievementsNewWindow got = Menu<AchievementsNewWindow>("AchievementsNewWindow", canvas, true);
		got.achievementSprites = SceneKit.Assets<Sprite>("achievement", 32);
		got.postButtons = new ButtonOnlyLeft[2];
		string[] posts = { "PostFacebook", "PostTwitter" };
		for (int i = 0; i < 2; i++) {
			// The post buttons are made with UI and a listener without an argument, so each is
			// named after its method alone.
			got.postButtons[i] = SceneKit.UI<ButtonOnlyLeft>(posts[i], got.transform);
			got.postButtons[i].onClick.AddPersistentListener(got, posts[i]);
		}
		SceneKit.Button(got, "ClickBackButton");
		got.waitMenu = waitMenu;

		BuyPowerupMenu buy = Menu<BuyPowerupMenu>("BuyPowerupMenu", canvas, true);
		buy.slots = new BuyPowerupMenu.Slot[2];
		for (int i = 0; i < 2; i++) {
			Transform slot = SceneKit.UI("slot" + i, buy.transform).transform;
			buy.slots[i] = new BuyPowerupMenu.Slot { icon = SceneKit.UI<Image>("icon", slot), caption = SceneKit.UI<Text>("caption", slot), description = SceneKit.UI<Text>("description", slot), price = SceneKit.UI<Text>("price", slot) };
			// Each Buy(i) button is moved under its slot.
			SceneKit.Button(buy, "Buy", i).transform.parent = slot;
		}
		SceneKit.Button(buy, "ClickBackButton");
		buy.powerupSprites = SceneKit.Assets<Sprite>("powerup", 6);
		buy.waitMenu = waitMenu;
	}

	/// <summary>
	/// Same steps as the interface scene's Menu: every menu starts inactive with its popup flag
	/// set.
	/// </summary>
	static T Menu<T>(string name, Transform canvas, bool popup) where T : BaseMenu
	{
		T menu = SceneKit.UI<T>(name, canvas);
		menu.popup = popup;
		menu.gameObject.SetActive(false);
		return menu;
	}

	/// <summary>A dialog with its three buttons (extra, close, accept) and the texts the prefab shows by default.</summary>
	static T Wait<T>(string name, Transform canvas, string caption, string description) where T : WaitMenu
	{
		T menu = Menu<T>(name, canvas, true);
		(menu.caption = SceneKit.UI<Text>("caption", menu.transform)).text = caption;
		(menu.description = SceneKit.UI<Text>("description", menu.transform)).text = description;
		// Here the extra button is a plain object with a label and no onClick; only close and
		// accept are real buttons.
		menu.extraButton = SceneKit.UI("extra", menu.transform);
		SceneKit.UI<Text>("text", menu.extraButton.transform).text = "(a life is spent)";
		menu.closeButton = SceneKit.Button(menu, "ClickClose").gameObject;
		menu.acceptButton = SceneKit.Button(menu, "ClickAccept").gameObject;
		return menu;
	}

	static Image[] Images(string name, Transform parent, int count)
	{
		Image[] a = new Image[count];
		// Names have no space, such as "star0", unlike the interface scene's Images.
		for (int i = 0; i < count; i++) a[i] = SceneKit.UI<Image>(name + i, parent);
		return a;
	}

	// ---- level files ----

	static void LoadLevels(AllLevels levels)
	{
		// Level files are read from "Levels" under the application's base directory: intro.txt,
		// then location1 to location4, each holding level00.txt to level29.txt.
		string dir = Path.Combine(AppContext.BaseDirectory, "Levels");
		levels.introLevel = Level(Path.Combine(dir, "intro.txt"));
		TextAsset[][] locations = new TextAsset[4][];
		for (int l = 0; l < 4; l++) {
			locations[l] = new TextAsset[30];
			// i.ToString("00") pads the index, so level 7 is "level07.txt".
			for (int i = 0; i < 30; i++) locations[l][i] = Level(Path.Combine(dir, "location" + (l + 1), "level" + i.ToString("00") + ".txt"));
		}
		levels.location1 = locations[0];
		levels.location2 = locations[1];
		levels.location3 = locations[2];
		levels.location4 = locations[3];
	}

	static TextAsset Level(string path)
	{
		// A missing file gives a null entry instead of an exception. A present one becomes a
		// TextAsset named without its extension, such as "level07".
		return File.Exists(path) ? new TextAsset(File.ReadAllText(path)) { name = Path.GetFileNameWithoutExtension(path) } : null;
	}

	// ---- show ----

	public static List<T> All<T>() where T : Component
	{
		List<T> list = new List<T>();
		foreach (GameObject go in Engine.AllObjects()) {
			// Only the first component of type T on each object is collected, in Engine.AllObjects
			// order.
			T c = go.GetComponent<T>();
			if (c != null) list.Add(c);
		}
		return list;
	}

	public static T Find<T>() where T : Component
	{
		List<T> list = All<T>();
		// Returns null when no object has the component.
		return list.Count > 0 ? list[0] : null;
	}

	public static object Field(object o, string name)
	{
		for (Type t = o.GetType(); t != null; t = t.BaseType) {
			// DeclaredOnly plus the base-type walk also finds private fields declared on base
			// classes. When nothing matches, Field returns null, so an unboxing cast of its result
			// would then throw.
			FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
			if (f != null) return f.GetValue(o);
		}
		return null;
	}

	/// <summary>Screen pixel of a world point (what `tap X Y` takes).</summary>
	static string Pixel(Vector3 p)
	{
		// For example, with a pixelSize of 0.01 and a width of 1024, x = 1.0 gives 100 + 512 =
		// 612.
		return "px " + Mathf.RoundToInt(p.x / BaseMenu.pixelSize + Screen.width * 0.5f) + " " + Mathf.RoundToInt(p.y / BaseMenu.pixelSize + Screen.height * 0.5f);
	}

	static string Cell(Vector3 p)
	{
		return "cell " + PathClass.CellCenterXToX(p.x).ToString("0.0") + "," + PathClass.CellCenterYToY(p.y).ToString("0.0");
	}

	static void Show()
	{
		GameLogic logic = Find<GameLogic>();
		// Show prints nothing while no GameLogic exists.
		if (logic == null) return;
		// A negative locationNumber marks the intro level.
		Engine.Write("  level " + (GameLogic.locationNumber < 0 ? "intro" : (GameLogic.levelLocationNumber + 1) + " (location " + GameLogic.locationNumber + ", level " + GameLogic.levelNumber + ")") + ", phase " + Field(logic, "_phase")
			+ ", points " + Field(logic, "_levelPoints") + ", time " + ((float)Field(logic, "_roundTime")).ToString("0.0") + " s, boss " + GameLogic.bossType);
		List<string> sacks = new List<string>();
		foreach (Fertilizer f in Fertilizer.all) sacks.Add(f.GetHealth() + "/" + Fertilizer.HEALTH);
		Engine.Write("  sacks " + string.Join(" ", sacks) + "; lives " + Upgrade.GetLifes() + ", coins " + Upgrade.GetCoins() + ", medals " + Upgrade.GetMedals() + ", " + SceneKit.Sound()
			+ "; air strike " + Upgrade.GetSpec(0) + ", untouchable " + Upgrade.GetSpec(1) + ", first aid " + Upgrade.GetSpec(2) + (Bonuses.canShake ? "; earthquake ready" : ""));
		PlantControl control = Find<PlantControl>();
		// The private plant array and active index are read through reflection.
		BasePlant[] plants = (BasePlant[])Field(control, "_plants");
		int active = (int)Field(control, "_activePlant");
		// Empty plant slots are skipped, and the active plant is marked "* ".
		for (int i = 0; i < plants.Length; i++)
			if (plants[i] != null)
				Engine.Write("  " + (i == active ? "* " : "  ") + "plant " + (i + 1) + " " + plants[i].GetType().Name + " " + plants[i].phase + ", ammo " + Field(plants[i], "_ammoCount"));
		foreach (BaseEnemy e in BaseEnemy.all) {
			string more = "";
			// A kamikaze is detonated by a tap on its wick while it is fully lit; a falling box scores with the ammo of one plant.
			Kamikaze k = e as Kamikaze;
			// The wick pixel is printed so that `tap X Y` can hit it.
			if (k != null) more = ", wick " + ((float)Field(k.wick, "_time") < -0.75f && k.WickEnabled() ? "lit " : "unlit ") + Pixel(k.wick.center.position);
			AeroEnemy box = e as AeroEnemy;
			// A box matches the plant whose ammo id equals its _id; for example, _id 2 gives
			// Tomato.
			BasePlant plant = box != null ? Array.Find(Prefabs.plantPrefabs, p => p != null && p.ammo != null && p.ammo.ammoId == box._id) : null;
			if (plant != null) more = ", takes " + plant.GetType().Name;
			Engine.Write("  enemy " + e.GetType().Name + " " + e.health.ToString("0.##") + "/" + e.healthMax.ToString("0.##") + " " + Field(e, "_phase") + " " + Cell(e.transform.position) + " " + Pixel(e.GetCollider().center) + more);
		}
		foreach (Bonus b in Bonus.all) Engine.Write("  bonus " + Cell(b.transform.position) + " " + Pixel(b.transform.position));
		// The frog pixel is taken half a cell above the frog's position.
		foreach (Frog f in All<Frog>()) if (f.enabled) Engine.Write("  frog " + Field(f, "_phase") + " " + Pixel(f.transform.position + 0.5f * CONST.CELL_SIZE.y * Vector3.up));
		foreach (GoodPilotBase g in All<GoodPilotBase>()) Engine.Write("  good pilot " + g.GetType().Name + " " + Field(g, "_phase") + " " + Pixel(g.GetCollider().center));
		WinLoseMenu win = Find<WinLoseMenu>();
		// Star fill amounts are printed only while the win/lose menu is active.
		if (win != null && win.gameObject.activeInHierarchy)
			Engine.Write("  stars " + win.stars[0].fillAmount.ToString("0.00") + " " + win.stars[1].fillAmount.ToString("0.00") + " " + win.stars[2].fillAmount.ToString("0.00"));
	}
}
