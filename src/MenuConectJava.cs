/*
 * Runs the lobby screen on top of Photon. Awake scales the GUI fonts to the screen width, starts
 * connecting only when the peer is new, and picks a player name: a random one first, replaced by a
 * name saved in PlayerPrefs if there is one. OnGUI draws a full-screen loading box while loading
 * is set; otherwise it shows the connection status, or the lobby panel with name and room fields,
 * create, join and random-join buttons, and a scrollable room list. Each request sets loading, and
 * the failure callbacks clear it and fill ErrorDialog. When a room is created, OnCreatedRoom loads
 * the game scene, and automatic scene sync carries joining clients there too.
 */
using UnityEngine;
[System.Serializable]
public class MenuConectJava: MonoBehaviour{
	private string roomName = "myRoom";
	 private Vector2 scrollPosition = Vector2.zero;
	/// <summary>
	/// The setter sets an expiry time four seconds ahead whenever a non-empty message is set.
	/// Setting it to empty leaves the time as it is. OnGUI clears the message once that time has
	/// passed.
	/// </summary>
	public string ErrorDialog { get { return errorDialog; } set { errorDialog = value; if (!string.IsNullOrEmpty(value)) timeToClearDialog = Time.time + 4; } }
	public GUIStyle font1;
	public GUIStyle font2;
	public GUIStyle font3;
	public GUIStyle fontb;
	public GUIStyle froms;
	public GUISkin miguiskin;
	public GUISkin skinlobby;
	public GUISkin skinload;
	 public string playernamepreb;
	 /// <summary>
	 /// While true, OnGUI draws only the loading box. Each create or join button sets it, and the
	 /// failure and disconnect callbacks clear it so the lobby panel comes back.
	 /// </summary>
	 public  bool loading;
	/// <summary>
	/// These names are static so that PlayerInGame can load the menu scene by the same name.
	/// </summary>
	static public string SceneNameMenu = "Lobby";
	public static string SceneNameGame = "Map";
	
	/// <summary>
	/// Set by OnFailedToConnectToPhoton. While true, the disconnected view shows the AppId and a
	/// Try Again button.
	/// </summary>
	private bool connectFailed = false;
	
	
     private string errorDialog;
    private double timeToClearDialog;
		void Update()
	{
		// Escape loads the "Start" scene from any state, including while loading.
		if (Input.GetKeyDown(KeyCode.Escape))
			Application.LoadLevel ("Start");
	}
	

	void Awake()
	{font1.fontSize= (int)(Screen.width*2.5f/100);
	font2.fontSize= (Screen.width*2/100);
	font3.fontSize= (Screen.width*2/100);
		fontb.fontSize= (int)(Screen.width*1.4f/100);
		froms.fontSize= (int)(Screen.width*1.5f/100);

		// With this set, the LoadLevel call in OnCreatedRoom also moves every client that joins
		// into the same scene.
		PhotonNetwork.automaticallySyncScene = true;
		
		// It connects only from the freshly created state, so coming back to this scene while
		// already connected does not start a second connection.
		if (PhotonNetwork.connectionStateDetailed == PeerState.PeerCreated)
			PhotonNetwork.ConnectUsingSettings("0.9");

		// The fallback name is "Player" followed by 1 to 9998, because the integer Random.Range
		// excludes its upper bound. A name stored under "playerName" then replaces it.
		if (string.IsNullOrEmpty(PhotonNetwork.playerName))
			PhotonNetwork.playerName = "Player" + Random.Range(1, 9999);
		if(PlayerPrefs.HasKey("playerName")){
			playernamepreb=PlayerPrefs.GetString("playerName");
			PhotonNetwork.playerName=playernamepreb;
		}
	}
	
	public void OnGUI()
	{
		if (loading)
		{		
			GUI.skin=skinload;

			GUI.Box (new Rect (0, 0, Screen.width, Screen.height), string.Empty);
			
		}
		// The lobby skin fills the background, then miguiskin is set for every control drawn after
		// it.
		if (!loading)
		{GUI.skin=skinlobby;
			GUI.Box (new Rect (0, 0, Screen.width, Screen.height), string.Empty);
			GUI.skin=miguiskin;
		// While not connected, only status text and any retry button are drawn, and the method
		// returns before the lobby panel.
		if (!PhotonNetwork.connected)
		{
			
			if (PhotonNetwork.connecting)
				GUILayout.Label("Connecting to: " + PhotonNetwork.ServerAddress);
			else
				GUILayout.Label("Not connected. Check console output. Detailed connection state: " + PhotonNetwork.connectionStateDetailed + " Server: " + PhotonNetwork.ServerAddress);
			
			if (this.connectFailed)
			{Debug.Log("Failconect");
				GUILayout.Label("Connection failed. Check setup and use Setup Wizard to fix configuration.");
				GUILayout.Label(string.Format("AppId: {0}", PhotonNetwork.PhotonServerSettings.AppID));

				if (GUILayout.Button("Try Again", GUILayout.Width(100)))
				{
					// Clearing the flag hides the retry UI until the failure callback runs again.
					this.connectFailed = false;
					PhotonNetwork.ConnectUsingSettings("0.9");
				}
			}
			
			return;
		}
		else{

			// Every Rect is a percentage of the screen size, so the layout scales with the
			// resolution.
			GUI.Box(new Rect(Screen.width*50/100,Screen.height*10/100,Screen.width*45/100,Screen.height*80/100),string.Empty);
			GUI.Label( new Rect(Screen.width*58/100,Screen.height*12/100,100,20) ,"Join or Create a Room",font1);
			GUI.Label(new Rect(Screen.width*66/100,Screen.height*20/100,100,20), "Player Name",font2);
			// The text field writes straight into PhotonNetwork.playerName each frame and is
			// capped at 10 characters.
			PhotonNetwork.playerName= GUI.TextField(new Rect(Screen.width*64/100,(Screen.height*25)/100,Screen.width*17/100,(Screen.height*5)/100),PhotonNetwork.playerName,10,font3);
			// Saving on change lets the next Awake restore this name from PlayerPrefs.
			if (GUI.changed)PlayerPrefs.SetString("playerName",PhotonNetwork.playerName);
			GUI.Label(new Rect(Screen.width*67.3f/100,Screen.height*32/100,100,20), "Roomname",font2);
			roomName = GUI.TextField(new Rect(Screen.width*64/100,(Screen.height*36)/100,(Screen.width*17)/100,(Screen.height*5)/100), roomName,14,font3);
			
			if (GUI.Button(new Rect(Screen.width*54/100,(Screen.height*44)/100,Screen.width*15.3f/100,(Screen.height*5.2f)/100), "Create Room",fontb))
			{
				// Creates the room with the typed name and a limit of 8 players. Loading is then
				// shown until a callback either loads the game scene or clears it.
				PhotonNetwork.CreateRoom(roomName,true,true,8);
				loading=true;
			}
			if (GUI.Button(new Rect(Screen.width*74/100,(Screen.height*44)/100,Screen.width*15.3f/100,(Screen.height*5.2f)/100), "Join Room",fontb))
			{ PhotonNetwork.JoinRoom(roomName);
				loading=true;}
			
			if (!string.IsNullOrEmpty(this.ErrorDialog))
			{
				GUILayout.Label(this.ErrorDialog);
				
				// For example, a message set at Time.time 10 stays on screen until 14 and is
				// cleared on the first OnGUI after that.
				if (this.timeToClearDialog < Time.time)
				{
					this.timeToClearDialog = 0;
					this.ErrorDialog = string.Empty;
				}
			}
			GUI.Label(new Rect(Screen.width*62/100,Screen.height*93/100,0,0), PhotonNetwork.countOfPlayers + " users are online in " + PhotonNetwork.countOfRooms + " rooms.",froms);
			if (GUI.Button(new Rect(Screen.width*64/100,(Screen.height*51)/100,Screen.width*15.3f/100,(Screen.height*5.2f)/100), "Find Game",fontb))
			{ PhotonNetwork.JoinRandomRoom();
				loading=true;
			}
			
			// With no rooms listed, the method returns and the scroll view is skipped.
			if (PhotonNetwork.GetRoomList().Length == 0)
			{return;
				
			}
			else
			{
				// The content rect is 120% of the screen height, which is taller than the view, so
				// the list can scroll vertically.
				scrollPosition =GUI.BeginScrollView(new Rect(Screen.width*58/100,(Screen.height*58)/100,Screen.width*35/100,Screen.height*27/100), scrollPosition, new Rect(Screen.width*-4/100,Screen.height*-1/100,Screen.width*10/100,(Screen.height*120)/100));
				GUI.skin.verticalScrollbar.fixedWidth=Screen.width*3/100;
				GUI.skin.verticalScrollbarThumb.fixedWidth=Screen.width*3.2f/100;
				// Each room adds a label, a join button and an empty spacer label inside the
				// scroll view.
				for (int i = 0; i < PhotonNetwork.GetRoomList().Length; ++i)
				{
					
					GUILayout.Label(PhotonNetwork.GetRoomList()[i].name + "   :   Players " + PhotonNetwork.GetRoomList()[i].playerCount + " / " + PhotonNetwork.GetRoomList()[i].maxPlayers,froms,GUILayout.Width(Screen.width*10/100),GUILayout.Height(Screen.height*2.4f/100));
					if (GUILayout.Button("Join ▲",fontb,GUILayout.Width(Screen.width*20/100),GUILayout.Height(Screen.height*4.4f/100)))
					{
						// The room is joined by its listed name, so this takes the same callback
						// path as the Join Room button.
						PhotonNetwork.JoinRoom(PhotonNetwork.GetRoomList()[i].name);
						loading=true;
					}
					GUILayout.Label(string.Empty,froms,GUILayout.Width(Screen.width*10/100),GUILayout.Height(Screen.height*1.9f/100));
				}
				GUI.EndScrollView ();}
		}}
		
	}
	
	public void OnJoinedRoom()
	{
		Debug.Log("OnJoinedRoom");
		// Loading stays on after a join. The scene change comes from the room creator's synced
		// LoadLevel.
		loading=true;
	}
	
	public void OnPhotonCreateRoomFailed()
	{loading=false;
		ErrorDialog = "Error: Can't create room (room name maybe already used).";
		Debug.Log("OnPhotonCreateRoomFailed got called. This can happen if the room exists (even if not visible). Try another room name.");
	}
	
	public void OnPhotonJoinRoomFailed()
	{loading=false;
		ErrorDialog = "Error: Can't join room (full or unknown room name).";
		Debug.Log("OnPhotonJoinRoomFailed got called. This can happen if the room is not existing or full or closed.");
	}
	
	public void OnPhotonRandomJoinFailed()
	{loading=false;
		ErrorDialog = "Error: Can't join random room (none found).";
		Debug.Log("OnPhotonRandomJoinFailed got called. Happens if no room is available (or all full or invisible or closed). JoinrRandom filter-options can limit available rooms.");
	}
	
	public void OnCreatedRoom()
	{
		Debug.Log("OnCreatedRoom");
		loading=true;
		// Because scene sync is on, this load is also applied to clients that join the room.
		PhotonNetwork.LoadLevel(SceneNameGame);
		
	}
	
	public void OnDisconnectedFromPhoton()
	{loading=false;	Debug.Log("Disconnected from Photon.");
	}
	
	public void OnFailedToConnectToPhoton()
	{
		// OnGUI reads this flag to show the failure text and the retry button.
		this.connectFailed = true;
	}
}
