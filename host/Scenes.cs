// The engine's part that Unity's editor holds: the scenes Start, Lobby and Map and the prefabs
// that PhotonNetwork.Instantiate names, built in code with the fields a scene would set. Art,
// sounds and animation clips are blank placeholders with a name and a length.
using UnityEngine;

/// <summary>
/// Register only hands the engine a builder for each name; the lambdas and methods build their
/// objects when the engine calls them, so every load or instantiation gets fresh objects.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Engine.RegisterScene("Start", BuildStart);
		// The Lobby scene is one object carrying MenuConectJava.
		Engine.RegisterScene("Lobby", () => Obj("Lobby", Vector3.zero).AddComponent<MenuConectJava>());
		Engine.RegisterScene("Map", BuildMap);
		// The number is the skin BuildPlayer reads: 1 man, 2 woman, 3 monster.
		Engine.RegisterPrefab("PlayerMan", () => BuildPlayer("PlayerMan", 1));
		Engine.RegisterPrefab("PlayerWoman", () => BuildPlayer("PlayerWoman", 2));
		Engine.RegisterPrefab("PlayerMonster", () => BuildPlayer("PlayerMonster", 3));
		Engine.RegisterPrefab("Enemy", BuildEnemy);
		Engine.RegisterPrefab("Document", BuildDocument);
	}

	/// <summary>Where the human player appears, and the document spot a few steps ahead of it.</summary>
	public static readonly Vector3 HumanSpawn = new Vector3(0, 1, 0), FirstDocument = new Vector3(0, 1.6f, 6);

	/// <summary>
	/// The position given is the world position; Child turns a local offset into one before calling
	/// this.
	/// </summary>
	static GameObject Obj(string name, Vector3 position, GameObject parent = null, string tag = "Untagged")
	{
		var go = new GameObject(name) { tag = tag };
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.position = position;
		return go;
	}
	/// <summary>
	/// Adds the offset to the parent's position only, ignoring the parent's rotation: a parent at
	/// (0,1,0) and offset (0,0.6,0) give (0,1.6,0).
	/// </summary>
	static GameObject Child(GameObject parent, string name, Vector3 local) { return Obj(name, parent.transform.position + local, parent); }

	/// <summary>
	/// Returns the source unplayed; callers call Play themselves where a sound must start on load.
	/// </summary>
	static AudioSource Sound(GameObject go, string clip, float length, bool loop = false)
	{
		var source = go.AddComponent<AudioSource>();
		source.clip = new AudioClip(clip, length);
		source.loop = loop;
		return source;
	}
	static Camera Cam(GameObject go, bool on)
	{
		var cam = go.AddComponent<Camera>();
		cam.enabled = on;
		return cam;
	}
	static T Collide<T>(GameObject go, bool trigger) where T : Collider
	{
		var c = go.AddComponent<T>();
		c.isTrigger = trigger;
		return c;
	}
	static BoxCollider Box(GameObject go, Vector3 size, bool trigger = false)
	{
		var box = Collide<BoxCollider>(go, trigger);
		box.size = size;
		return box;
	}
	/// <summary>
	/// Each clip is stored under its own name, which lets BuildPlayer read the clips back with
	/// anim["Player_Run"] and the like.
	/// </summary>
	static Animation Clips(GameObject go, params AnimationClip[] clips)
	{
		var anim = go.AddComponent<Animation>();
		foreach (AnimationClip clip in clips) anim.AddClip(clip, clip.name);
		return anim;
	}
	static GUITexture Texture(GameObject go, string texture)
	{
		var gui = go.AddComponent<GUITexture>();
		gui.texture = new Texture2D(texture);
		return gui;
	}
	static SpriteRenderer SpriteOf(GameObject go, string sprite)
	{
		var renderer = go.AddComponent<SpriteRenderer>();
		renderer.sprite = new Sprite(sprite);
		return renderer;
	}

	static void BuildStart()
	{
		var camera = Obj("Main Camera", new Vector3(0, 0, -10), tag: "MainCamera");
		Cam(camera, true);
		var audioStart = Obj("AudioStart", Vector3.zero);
		audioStart.AddComponent<AudioIntro>();
		// The intro music starts looping as soon as Start is built.
		Sound(audioStart, "intro_music", 60, true).Play();

		var menuObject = Obj("Menu", Vector3.zero);
		var menu = menuObject.AddComponent<Menu>();
		Sound(menuObject, "logo_sting", 2);
		menu.fondo = Obj("Background", new Vector3(0, 0, 5));
		SpriteOf(menu.fondo, "background");
		menu.Patlogo = Obj("Logo", new Vector3(0, 2, 4));
		SpriteOf(menu.Patlogo, "studio_logo");
		menu.audiocheokOk = new AudioClip("version_ok", 0.5f);
		menu.checkbutton = Obj("CheckButton", new Vector3(0, -3, 0));
		Sound(menu.checkbutton, "version_checking", 1);
		menu.botones = Obj("Buttons", Vector3.zero);
		// The index fixes both place and role: y = 1 - 2i puts StartButton at 1, ExitButton at -1
		// and PolicyButton at -3, and exactly one of start, exit and policy is true on each.
		string[] names = { "StartButton", "ExitButton", "PolicyButton" };
		for (int i = 0; i < names.Length; i++)
		{
			var button = Obj(names[i], new Vector3(0, 1 - 2 * i, 0), menu.botones);
			var botones = button.AddComponent<Botones>();
			botones.start = i == 0;
			botones.exit = i == 1;
			botones.policy = i == 2;
			Sound(button, "button_click", 0.3f);
			// A thin 4 by 1.2 box on each button, not a trigger.
			Box(button, new Vector3(4, 1.2f, 0.2f));
		}
	}

	static void BuildMap()
	{
		// Ground, wall floor and platform differ by tag (Terreno, Pared, Plataforma); only the
		// platform's box is a trigger.
		Box(Obj("Ground", new Vector3(0, -0.5f, 0), tag: "Terreno"), new Vector3(200, 1, 200));
		Box(Obj("Floor", new Vector3(-15, 0, 0), tag: "Pared"), new Vector3(6, 0.2f, 20));
		Box(Obj("Platform", new Vector3(15, 0.5f, 0), tag: "Plataforma"), new Vector3(4, 1, 4), true);
		// A 6 by 2 by 6 trigger box twelve units behind the human spawn.
		var kill = Obj("KillZone", new Vector3(0, 1, -12));
		kill.AddComponent<Killcoll>();
		Box(kill, new Vector3(6, 2, 6), true);
		var guillotine = Obj("Guillotine", new Vector3(20, 1, 20));
		guillotine.AddComponent<PhotonView>();
		guillotine.AddComponent<SincroGuillo>();
		Clips(guillotine, new AnimationClip("Guillotine_Swing", 2, WrapMode.Loop));
		// The guillotine's reach is a trigger sphere of radius 1 around its position.
		Collide<SphereCollider>(guillotine, true).radius = 1;

		var humanSpawn = Obj("HumanSpawn", HumanSpawn);
		var monsterSpawn = Obj("MonsterSpawn", new Vector3(10, 1, -5));
		// Spot 0 is the document just ahead of the human spawn. The others lie on a circle of
		// radius 25 at height 1.6, at i times 0.7 radians: i = 1 gives about (19.1, 1.6, 16.1).
		var spots = new Transform[10];
		for (int i = 0; i < spots.Length; i++)
			spots[i] = Obj("DocSpot" + i, i == 0 ? FirstDocument : new Vector3(25 * (float)System.Math.Cos(i * 0.7), 1.6f, 25 * (float)System.Math.Sin(i * 0.7))).transform;

		var instantRake = Obj("InstantRake", new Vector3(30, 1, 30));
		instantRake.AddComponent<PhotonView>();
		// InstantRake and Reloj stand at the same place and both get the Enemy prefab.
		instantRake.AddComponent<InstantRake>().rakepref = Engine.Asset("Enemy");
		var reloj = Obj("Reloj", new Vector3(30, 1, 30));
		reloj.AddComponent<PhotonView>();
		reloj.AddComponent<Reloj>().enemigo = Engine.Asset("Enemy");

		var mapCamera = Obj("MapCamera", new Vector3(0, 60, 0));
		// Pitched 90 degrees, the map camera looks straight down from 60 units up.
		mapCamera.transform.rotation = Quaternion.Euler(90, 0, 0);
		Cam(mapCamera, true);
		Texture(Obj("MapGUI", Vector3.zero), "map_button");

		// PlayerInGame and InRoomChat sit on one object with one PhotonView, which their RPCs go
		// through.
		var scripts = Obj("_Scripts", Vector3.zero);
		scripts.AddComponent<PhotonView>();
		var inGame = scripts.AddComponent<PlayerInGame>();
		scripts.AddComponent<InRoomChat>();
		inGame.posiciones = spots;
		// Ten slots, one per spot in posiciones.
		inGame.documentos = new int[10];
		inGame.Document = Engine.Asset("Document");
		// One prefab per skin, registered in Register.
		inGame.playerPrefab = Engine.Asset("PlayerMan");
		inGame.playerWoman = Engine.Asset("PlayerWoman");
		inGame.playerMonster = Engine.Asset("PlayerMonster");
		inGame.instantplayerPOS = humanSpawn.transform;
		inGame.instantmonsterPOS = monsterSpawn.transform;
		inGame.cameramap = mapCamera.GetComponent<Camera>();

		var roles = Obj("RoleMenu", new Vector3(0, 8, -20));
		Sound(roles, "role_click", 0.3f);
		// The role menu's camera is on at load; PlayerRespawm holds it as camarastart.
		roles.AddComponent<PlayerRespawm>().camarastart = Cam(roles, true);

		var managerSet = Obj("ManagerSet", Vector3.zero);
		managerSet.AddComponent<PhotonView>();
		Sound(managerSet, "round_end", 3);
		var manager = managerSet.AddComponent<Manager>();
		manager.camaramapa = mapCamera;
		manager.midrinstantiate = Engine.Asset("Enemy");
		// A separate clip object from the one on ManagerSet's own AudioSource, though both are
		// named round_end.
		manager.audioend = new AudioClip("round_end", 3);

		var timer = Obj("Timer", Vector3.zero);
		timer.AddComponent<PhotonView>();
		timer.AddComponent<Temporizador>();

		var respawn = Obj("RespawnCamera", new Vector3(0, 10, -25));
		// Off at load; FirstPersonControl.OnEndGame turns it on and sets respawnbool after the
		// death clip.
		Cam(respawn, false);
		respawn.AddComponent<RespawnTest>().botgui = new Texture2D("respawn_icon");

		var blood = Obj("GUI_Blood", Vector3.zero);
		// The same GUITexture that carries the overlay texture is handed to Blood_GUI.
		blood.AddComponent<Blood_GUI>().gui = Texture(blood, "blood_overlay");

		var thunder = Obj("Thunder", new Vector3(0, 40, 0));
		Sound(thunder, "thunder_1", 3);
		var trueno = thunder.AddComponent<Trueno>();
		trueno.luz = thunder.AddComponent<Light>();
		// The flash light starts off.
		trueno.luz.enabled = false;
		trueno.thunderobject = Obj("Lightning", new Vector3(0, 40, 10), thunder);
		trueno.Truenos = new[] { new AudioClip("thunder_1", 3), new AudioClip("thunder_2", 4) };
		// Three values handed to Trueno as Times.
		trueno.Times = new[] { 15, 25, 40 };

		var counter = Obj("FPS", Vector3.zero);
		counter.AddComponent<GUIText>();
		counter.AddComponent<fps>();
	}

	/// <summary>
	/// skin picks everything that differs: 3 makes a monster tagged Monster with a tail and roar
	/// and no flashlight; 1 and 2 are tagged Player and get the flashlight.
	/// </summary>
	static GameObject BuildPlayer(string name, int skin)
	{
		bool monster = skin == 3;
		var root = Obj(name, Vector3.zero, tag: monster ? "Monster" : "Player");
		root.AddComponent<PhotonView>();
		var net = root.AddComponent<Net3d>();
		var control = root.AddComponent<FirstPersonControl>();
		var health = root.AddComponent<Health_Player_Dmg>();
		root.AddComponent<PlataformaChild>();
		var attack = root.AddComponent<AttackSystem>();
		// The root's own sphere is solid, not a trigger.
		Collide<SphereCollider>(root, false);

		var model = Child(root, "Model", Vector3.zero);
		model.AddComponent<PhotonView>();
		// Player_Dead is clamped, so it holds its last frame; OnEndGame waits its 1.5 s length
		// before showing the respawn camera.
		Clips(model, new AnimationClip("Player_Idle", 2, WrapMode.Loop), new AnimationClip("Player_Run", 1, WrapMode.Loop),
			new AnimationClip("Player_Attack", 1), new AnimationClip("Player_Jump", 1), new AnimationClip("Player_Recive", 1),
			new AnimationClip("Player_Dead", 1.5f, WrapMode.ClampForever));
		model.AddComponent<AudioSource>();
		var ani = model.AddComponent<Aniestados>();
		ani.PlayerMen = skin == 1;
		ani.PlayerWoman = skin == 2;
		ani.PlayerMonster = monster;
		// manbool is true for the man and the monster, womanbool only for the woman.
		ani.manbool = skin != 2;
		ani.womanbool = skin == 2;
		ani.audioSteps = new AudioClip("steps", 0.8f);
		ani.audioHardSteps = new AudioClip("hard_steps", 0.8f);
		ani.audioDeath = new AudioClip("death", 2);
		ani.audioHurt = new AudioClip("hurt", 0.6f);
		ani.audioAttack = new AudioClip("punch", 0.4f);
		// Reading each clip back from the Animation gives Aniestados the same clip objects that
		// were just added, not copies with the same name.
		ani.Player_Run = model.GetComponent<Animation>()["Player_Run"].clip;
		ani.Player_Idle = model.GetComponent<Animation>()["Player_Idle"].clip;
		ani.Player_Attack = model.GetComponent<Animation>()["Player_Attack"].clip;
		ani.Player_Jump = model.GetComponent<Animation>()["Player_Jump"].clip;
		ani.Player_Dead = model.GetComponent<Animation>()["Player_Dead"].clip;
		ani.Player_Recive = model.GetComponent<Animation>()["Player_Recive"].clip;
		model.AddComponent<Player_Anim>();
		Child(model, "Bone", new Vector3(0, 0.5f, 0)).AddComponent<testbonescript>();

		var camera = Child(root, "Camera", new Vector3(0, 0.6f, 0));
		// Tagged MainCamera but created disabled.
		camera.tag = "MainCamera";
		Sound(camera, "document_taken", 1);
		// One Camera is shared: Rayobjects.camara and Net3d.micamera point at the same component.
		camera.AddComponent<Rayobjects>().camara = net.micamera = Cam(camera, false);
		net.maincamera = camera;
		net.monster = monster;
		// Only humans get a flashlight, and it starts inactive.
		if (!monster)
		{
			net.linterna = Child(root, "Flashlight", new Vector3(0.3f, 0.5f, 0.3f));
			net.linterna.AddComponent<Light>();
			net.linterna.active = false;
		}

		var melee = Child(root, "Melee", new Vector3(0, 0, 0.8f));
		var sticks = new Joystick[2];
		// Index 0 is the move stick and index 1 the turn stick; both drive the same
		// FirstPersonControl and model.
		for (int i = 0; i < 2; i++)
		{
			var stick = Child(root, i == 0 ? "MoveStick" : "TurnStick", Vector3.zero);
			Texture(stick, i == 0 ? "move_stick" : "turn_stick");
			sticks[i] = stick.AddComponent<Joystick>();
			sticks[i].movestick = i == 0;
			sticks[i].miplayerANi = model;
			sticks[i].player = control;
		}
		// Control takes both sticks, while Aniestados, AttackSystem and Health_Player_Dmg are
		// given only the move stick's object as joys.
		control.moveJoystick = sticks[0];
		control.rotateJoystick = sticks[1];
		control.miplayerANi = model;
		ani.joys = sticks[0].gameObject;

		attack.colliderMelee = Collide<SphereCollider>(melee, true);
		attack.miPlayerCollider = root;
		attack.miplayerANi = model;
		attack.joys = sticks[0].gameObject;
		attack.GuiPunch = Texture(Child(root, "PunchButton", Vector3.zero), "punch_button");
		attack.Man_Boolean = skin == 1;
		attack.Woman_Boolean = skin == 2;
		attack.Monster_Boolean = monster;

		// The bar floats 1.4 above the root and starts on the full-health sprite; Health_GUI gets
		// all five health steps.
		var bar = Child(root, "HealthBar", new Vector3(0, 1.4f, 0));
		bar.AddComponent<PhotonView>();
		SpriteOf(bar, "health_100");
		var barGui = bar.AddComponent<Health_GUI>();
		barGui.Sangre100 = new Sprite("health_100");
		barGui.Sangre80 = new Sprite("health_80");
		barGui.Sangre50 = new Sprite("health_50");
		barGui.Sangre25 = new Sprite("health_25");
		barGui.Sangre0 = new Sprite("health_0");

		// The face texture carries the same five steps as the bar, as textures instead of sprites.
		var face = Child(root, "Face", Vector3.zero);
		face.AddComponent<PhotonView>();
		Texture(face, "face_100");
		var faceGui = face.AddComponent<GUI_Player_Face>();
		faceGui.Sangre100 = new Texture2D("face_100");
		faceGui.Sangre80 = new Texture2D("face_80");
		faceGui.Sangre50 = new Texture2D("face_50");
		faceGui.Sangre25 = new Texture2D("face_25");
		faceGui.Sangre0 = new Texture2D("face_0");

		// The name label floats 1.2 above the root.
		var label = Child(root, "NameLabel", new Vector3(0, 1.2f, 0));
		label.AddComponent<TextMesh>();
		label.AddComponent<PlayerName>();
		label.AddComponent<GUIFollowcam>();

		health.Player = root;
		health.AniObject = model;
		health.joys = sticks[0].gameObject;
		health.health_GUI = bar.transform;
		health.health_MyGUI = face.transform;

		// The monster's tail is a trigger sphere 0.8 behind it that deals 10 through
		// MonsterTailDamage; the tail is told the root so it can tell its own player apart.
		if (monster)
		{
			var tail = Child(root, "Tail", new Vector3(0, 0, -0.8f));
			Collide<SphereCollider>(tail, true);
			var tailDamage = tail.AddComponent<MonsterTailDamage>();
			tailDamage.miPlayerCollider = root;
			tailDamage.damagemelee = 10;
			var roar = Child(root, "Roar", Vector3.zero);
			Sound(roar, "roar", 2);
			roar.AddComponent<Monsterroar>();
		}
		return root;
	}

	static GameObject BuildEnemy()
	{
		// Enemies are tagged Drslender and walk by NavMeshAgent; IA_Rake gets the enemy as both
		// its animated object and its transform.
		var enemy = Obj("Enemy", Vector3.zero, tag: "Drslender");
		enemy.AddComponent<PhotonView>();
		enemy.AddComponent<NavMeshAgent>();
		Clips(enemy, new AnimationClip("Dr_Idle", 2, WrapMode.Loop), new AnimationClip("Dr_Attack", 1), new AnimationClip("Dr_Walk", 1, WrapMode.Loop));
		enemy.AddComponent<Rake_Ani>();
		var ai = enemy.AddComponent<IA_Rake>();
		ai.rakeanima = enemy;
		ai.myTransform = enemy.transform;
		return enemy;
	}

	static GameObject BuildDocument()
	{
		// Documents are tagged Doc and carry a solid sphere collider.
		var doc = Obj("Document", Vector3.zero, tag: "Doc");
		doc.AddComponent<PhotonView>();
		doc.AddComponent<Docs>();
		Collide<SphereCollider>(doc, false);
		doc.AddComponent<MeshRenderer>();
		return doc;
	}
}
