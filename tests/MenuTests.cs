/*
 * Checks the intro and lobby scenes through Play and Engine. Each test loads a scene, waits frame
 * by frame for drawn text or a level change, and clicks what was drawn. It then asserts on drawn
 * labels, logged lines and Photon room state.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void Intro_shows_its_buttons_after_the_version_check_and_Start_opens_the_lobby()
	{
		Play.Load("Start");
		// The start button is absent on the first frame and appears within 15 s, once the version
		// check has logged.
		Assert.Null(GameObject.Find("StartButton"));
		Play.Until(() => GameObject.Find("StartButton") != null, 15);
		Assert.Equal(1, Play.Logged("Ok Version actual"));

		Engine.Click(640, 298);
		Play.Until(() => Application.loadedLevelName == "Lobby", 2);

		// Escape goes back to the intro, and the intro music is not doubled
		Engine.Key(KeyCode.Escape);
		Engine.Frame();
		Assert.Equal("Start", Application.loadedLevelName);
		Assert.Single(Object.FindObjectsOfType(typeof(AudioIntro)));
	}

	[Fact]
	public void Create_Room_connects_puts_the_client_in_a_room_and_loads_the_map()
	{
		Play.Load("Lobby");
		Play.Until(() => Play.Find("Create Room") != null);
		// A fresh lobby counts only this client and no rooms.
		Assert.NotNull(Play.Find("1 users are online in 0 rooms."));

		Play.Press("Create Room");
		Play.Until(() => Application.loadedLevelName == "Map");
		Assert.Equal("myRoom", PhotonNetwork.room.name);
		Assert.True(PhotonNetwork.isMasterClient);
	}

	[Fact]
	public void Without_an_AppID_the_lobby_says_the_connection_failed()
	{
		// The hook blanks the AppID after the engine reset but before the lobby loads, so the
		// first frame already shows the failure.
		Play.Load("Lobby", () => PhotonNetwork.PhotonServerSettings.AppID = "");
		Engine.Frame();
		Assert.NotNull(Play.Find("Connection failed. Check setup and use Setup Wizard to fix configuration."));
		Assert.NotNull(Play.Find("Try Again"));
	}

	[Fact]
	public void Failed_join_and_find_show_their_error_for_a_few_seconds()
	{
		Play.Load("Lobby");
		Play.Until(() => Play.Find("Join Room") != null);
		Play.Press("Join Room");
		// No room exists yet, so joining fails. The error is still shown after 3 s and gone by 5
		// s.
		Engine.Frame();
		const string joinError = "Error: Can't join room (full or unknown room name).";
		Assert.NotNull(Play.Find(joinError));
		Engine.Run(3);
		Assert.NotNull(Play.Find(joinError));
		Engine.Run(2);
		Assert.Null(Play.Find(joinError));

		Play.Press("Find Game");
		Engine.Frame();
		Assert.NotNull(Play.Find("Error: Can't join random room (none found)."));
	}

	[Fact]
	public void Leaving_goes_back_to_the_lobby_where_the_room_can_be_joined_but_not_created_again()
	{
		Play.Spawn();
		Play.Press("Return to Lobby");
		Play.Until(() => Application.loadedLevelName == "Lobby");
		Play.Until(() => Play.Find("Create Room") != null);
		// The left room stays listed with 0 of 8 players. Creating it again therefore fails, while
		// joining it succeeds and makes this client master again.
		Assert.NotNull(Play.Find("myRoom   :   Players 0 / 8"));

		Play.Press("Create Room");
		Engine.Frame();
		Assert.NotNull(Play.Find("Error: Can't create room (room name maybe already used)."));

		Play.Press("Join Room");
		Play.Until(() => Application.loadedLevelName == "Map");
		Assert.True(PhotonNetwork.isMasterClient);
	}
}
