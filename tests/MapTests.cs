/*
 * Drives the Map scene through the Play and Engine helpers. Each test goes through the lobby,
 * creates a room, picks a role and respawns. It then feeds touches, holds or direct field writes
 * and advances frames or seconds. Assertions read components on the spawned player, static fields
 * on Manager and Joystick, the controls Engine recorded as drawn, and the lines the game logged.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MapTests
{
	// The move stick's zone is 51..243 across and 471..663 down; its upper part walks forward.
	const float StickX = 147, StickForward = 480;

	/// <summary>
	/// transform.Find returns null for a missing Model child, so this throws rather than returning
	/// null.
	/// </summary>
	static Aniestados Model(GameObject player) { return player.transform.Find("Model").GetComponent<Aniestados>(); }

	[Fact]
	public void Respawn_spawns_the_picked_player_and_ten_documents()
	{
		GameObject player = Play.Spawn(2);
		// Comparing ToString forms checks the spawn point at Vector3's printed precision rather
		// than exactly.
		Assert.Equal(Scenes.HumanSpawn.ToString(), player.transform.position.ToString());
		Assert.True(player.GetComponent<PhotonView>().isMine);
		Assert.Equal(10, GameObject.FindGameObjectsWithTag("Doc").Length);
		Assert.Single(GameObject.FindGameObjectsWithTag("Drslender"));
		Assert.NotNull(Play.Find("Return to Lobby"));
		Assert.NotNull(Play.Find("0 / 10"));
	}

	[Fact]
	public void Only_one_monster_per_room()
	{
		Play.InMap();
		// A monster already stands in the room before role 3 is picked a second time.
		PhotonNetwork.Instantiate("PlayerMonster", Vector3.zero, Quaternion.identity, 0);
		Engine.Run(1.1f);
		Play.PickAndRespawn(3);
		Assert.NotNull(Play.Find("Only one monster per room\n please play as human"));
		// Still a single Monster-tagged object, so the refused pick spawned nothing.
		Assert.Single(GameObject.FindGameObjectsWithTag("Monster"));
	}

	[Fact]
	public void Move_stick_runs_and_moves_the_player_and_letting_go_idles_it()
	{
		GameObject player = Play.Spawn();
		Engine.Hold(StickX, StickForward);
		Engine.Run(0.5f);
		Assert.Equal(CharacterState._Run, Model(player)._characterState);
		Assert.True(Joystick.AniRun);
		Assert.True(player.transform.Find("Model").GetComponent<Animation>().IsPlaying("Player_Run"));
		// Exactly one looping steps line means the sound started once, not on every frame of the
		// hold.
		Assert.Equal(1, Play.Logged("Model plays steps (loop)"));
		Assert.True(player.transform.position.z > 1.5f);

		// One frame after release is enough for the state to fall back to idle.
		Engine.Release();
		Engine.Frame();
		Assert.Equal(CharacterState._Idle, Model(player)._characterState);
		Assert.True(Joystick.AniIdle);
	}

	[Fact]
	public void Walking_again_on_the_Pared_floor_plays_the_hard_steps()
	{
		Play.Spawn();
		// A 1 s touch at x 1050 comes before a 4.2 s walk. The hard steps must not play during the
		// 0.5 s wait but must start looping once the stick is touched again.
		Engine.Touch(1050, 567, 1);
		Engine.Touch(StickX, StickForward, 4.2f);
		Engine.Run(0.5f);
		Assert.Equal(0, Play.Logged("Model plays hard_steps"));
		Engine.Touch(StickX, StickForward, 1);
		Assert.Equal(1, Play.Logged("Model plays hard_steps (loop)"));
	}

	[Fact]
	public void Turn_stick_turns_and_a_double_tap_on_it_jumps_until_landing()
	{
		GameObject player = Play.Spawn();
		// A 1 s touch at x 1240 must leave the forward vector's x above 0.5, which is a turn of
		// more than 30 degrees to the right.
		Engine.Touch(1240, 567, 1);
		Vector3 forward = player.transform.forward;
		Assert.True(forward.x > 0.5f, "turned right: " + forward);

		// Two zero-length touches at one spot form the double tap. The very next frame must
		// already be jumping and above the starting height of 1.
		Engine.Touch(1145, 567, 0);
		Engine.Touch(1145, 567, 0);
		Engine.Frame();
		Assert.Equal(CharacterState._Jump, Model(player)._characterState);
		Assert.True(player.transform.position.y > 1.1f);
		Engine.Run(1);
		Assert.Equal(CharacterState._Idle, Model(player)._characterState);
		Assert.Equal(1f, player.transform.position.y, 3);
	}

	[Fact]
	public void A_document_is_collected_by_a_tap_once_the_player_is_near_it()
	{
		Play.Spawn();
		// A tap at the screen centre collects nothing from the spawn point, but the same tap
		// collects one document after walking forward for 0.7 s.
		Engine.Touch(640, 360, 0);
		Assert.Equal(0, Manager.DocsCogidos);

		Engine.Touch(StickX, StickForward, 0.7f);
		Engine.Touch(640, 360, 0);
		Engine.Frame();
		Assert.Equal(1, Manager.DocsCogidos);
		Assert.Equal(100, Manager.score);
		Assert.Equal(9, GameObject.FindGameObjectsWithTag("Doc").Length);
		Assert.NotNull(Play.Find("1 / 10"));
	}

	[Fact]
	public void A_killed_player_dies_then_the_panel_respawns_a_player_named_as_in_the_lobby()
	{
		// Goes through the lobby by hand instead of Play.InMap, so a name can be typed into the
		// first drawn text field before the room is created.
		Play.Load("Lobby");
		Play.Until(() => Play.Find("Create Room") != null);
		Play.Press(Engine.Drawn.First(d => d.kind == "TextField"));
		Engine.Type("Alice");
		Play.Press("Create Room");
		Play.Until(() => Application.loadedLevelName == "Map");
		Engine.Frame();
		Play.PickAndRespawn(1);
		GameObject player = GameObject.FindWithTag("Player");

		// Moving the player to this spot must kill it within 0.2 s.
		player.transform.position = new Vector3(0, 1, -12);
		Engine.Run(0.2f);
		Assert.Equal(CharacterState._Dead, Model(player)._characterState);
		Assert.False(player.GetComponent<FirstPersonControl>().controlable);
		Assert.Equal(1, Play.Logged("Model plays death"));
		Play.Until(() => Play.Find("Respawn") != null, 3);
		Assert.True(Play.Of<Camera>("RespawnCamera").enabled);
		Assert.Null(GameObject.FindWithTag("Player"));

		Play.Press("Respawn");
		Engine.Run(1.2f);
		GameObject again = GameObject.FindWithTag("Player");
		Assert.Equal("Alice", again.name);
		Assert.Equal("Alice", again.transform.Find("NameLabel").GetComponent<TextMesh>().text);
		// The map button sits at 90 % of the screen width in integer arithmetic, so a 1280-wide
		// screen gives 1280 * 90 / 100 = 1152.
		Assert.Equal(Screen.width * 90 / 100, Play.Of<GUITexture>("MapGUI").pixelInset.x);
		Assert.False(Play.Of<Camera>("RespawnCamera").enabled);
	}

	[Fact]
	public void A_chat_line_reaches_the_room_with_the_senders_name_and_leaving_clears_it()
	{
		Play.Spawn();
		// The chat component is captured before leaving, so its messages can still be read after
		// the scene changes.
		var chat = Play.Of<InRoomChat>("_Scripts");
		Play.Press(Engine.Drawn.First(d => d.kind == "TextField"));
		Engine.Type("hello");
		Play.Press("Send");
		Engine.Frame();
		Assert.NotNull(Play.Find(PhotonNetwork.playerName + ": hello"));

		Play.Press("Return to Lobby");
		Play.Until(() => Application.loadedLevelName == "Lobby");
		Assert.Empty(chat.messages);
	}

	[Fact]
	public void The_enemy_reaches_a_still_player_and_hits_for_10()
	{
		GameObject player = Play.Spawn();
		var health = player.GetComponent<Health_Player_Dmg>();
		// Waits up to 20 s for the first hit. Each hit removes exactly 10, and the second one must
		// follow within 2 s.
		Play.Until(() => health.Sangre < 100, 20);
		Assert.Equal(90, health.Sangre);
		Assert.Equal(CharacterState._Recive, Model(player)._characterState);
		Play.Until(() => health.Sangre < 90, 2);
		Assert.Equal(80, health.Sangre);
		Assert.NotNull(Play.Find("80 / 100"));
		Assert.True(Play.Logged("Model plays hurt") >= 1);
	}

	[Fact]
	public void Health_that_arrives_on_a_band_edge_shows_that_band_on_the_health_bar()
	{
		GameObject bar = Play.Spawn().transform.Find("HealthBar").gameObject;
		foreach (int health in new[] { 80, 50, 25, 10 })
		{
			// Resetting to 100 first makes each value a fresh arrival at its band edge. Values
			// under 25, here 10, must show health_25.
			bar.GetComponent<PhotonView>().RPC("AttackReceived", PhotonTargets.All, 100);
			Engine.Frame();
			bar.GetComponent<PhotonView>().RPC("AttackReceived", PhotonTargets.All, health);
			Engine.Frame();
			Assert.Equal("health_" + (health < 25 ? 25 : health), bar.GetComponent<SpriteRenderer>().sprite.name);
		}
	}

	[Fact]
	public void The_map_button_shows_the_map_camera_while_held()
	{
		GameObject player = Play.Spawn();
		Rect button = Play.Of<GUITexture>("MapGUI").pixelInset;
		// The inset's y counts up from the bottom while touches count down from the top. A 50-high
		// button at y 20 on a 720-high screen is therefore touched at 720 - 20 - 25 = 675.
		Engine.Hold(button.x + button.width / 2, Screen.height - button.y - button.height / 2);
		Engine.Run(0.3f);
		Assert.True(Play.Of<Camera>("MapCamera").enabled);
		Assert.False(player.GetComponentInChildren<Camera>().enabled);

		Engine.Release();
		// Release alone, with no extra frame, must swap the cameras back.
		Assert.False(Play.Of<Camera>("MapCamera").enabled);
		Assert.True(player.GetComponentInChildren<Camera>().enabled);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void A_hit_on_the_own_player_raises_the_blood_overlay_which_then_fades()
	{
		GameObject player = Play.Spawn();
		// The overlay's alpha must rise within 0.2 s of the hit and be back at 0 after 3 s more.
		player.SendMessage("Damage", 10);
		Engine.Run(0.2f);
		Assert.True(Play.Of<GUITexture>("GUI_Blood").color.a > 0);
		Engine.Run(3);
		Assert.Equal(0, Play.Of<GUITexture>("GUI_Blood").color.a);
	}

	[Fact]
	public void The_round_clock_shows_minutes_and_seconds_without_growing()
	{
		Play.InMap();
		var clock = Play.Of<Temporizador>("Timer");
		// 800.5 s is 13 minutes and 20.5 seconds, shown as 13:20 with the fraction dropped.
		clock.tiempo = 800.5f;
		Engine.Frame();
		Assert.NotNull(Play.Find("Game ends in 13:20"));
		// 545.5 less the 0.2 s run is 545.3, or 9 minutes and 5 s. The text field holds the
		// seconds alone, and one more second takes it to 04.
		clock.tiempo = 545.5f;
		Engine.Run(0.2f);
		Assert.NotNull(Play.Find("Game ends in 09:05"));
		Assert.Equal("05", clock.text);
		Engine.Run(1);
		Assert.Equal("04", clock.text);
	}

	[Fact]
	public void Ten_documents_start_one_exit_countdown_that_ends_in_the_lobby()
	{
		Play.Spawn();
		// Writing the counter straight to 10 must trigger the round end without any pickup.
		Manager.DocsCogidos = 10;
		Engine.Run(1);
		// The score post and the round-end sound log once each, so the round end runs a single
		// time.
		Assert.Equal(1, Play.Logged("[social] score"));
		Assert.Equal(1, Play.Logged("ManagerSet plays round_end"));
		Assert.False(PhotonNetwork.room.visible);
		Assert.NotNull(Engine.Drawn.FirstOrDefault(d => d.text.StartsWith("Exit in 00:")));
		Play.Until(() => Application.loadedLevelName == "Lobby", 10);
	}

	[Fact]
	public void A_punch_hits_a_monster_in_reach_for_10_and_scores_20()
	{
		GameObject player = Play.Spawn();
		// The monster stands 1.5 units ahead of the player, inside punch reach.
		GameObject monster = PhotonNetwork.Instantiate("PlayerMonster", new Vector3(0, 1, 1.5f), Quaternion.identity, 0);
		Engine.Frame();
		Rect punch = player.transform.Find("PunchButton").GetComponent<GUITexture>().pixelInset;
		Engine.Touch(punch.x + punch.width / 2, Screen.height - punch.y - punch.height / 2, 0);
		Assert.Equal(CharacterState._Attack, Model(player)._characterState);
		Engine.Run(1);
		Assert.Equal(90, monster.GetComponent<Health_Player_Dmg>().Sangre);
		Assert.Equal(20, Manager.score);
	}
}
