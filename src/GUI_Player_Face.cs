/*
 * An owner-only HUD portrait showing health and the player name, with a texture chosen by health
 * band. Health arrives through the AttackReceived RPC, which is sent again whenever a player
 * connects.
 */
using UnityEngine;

public class GUI_Player_Face : MonoBehaviour {

	//Textures state GUI
	public Texture2D Sangre100;
	public Texture2D Sangre80;
	public Texture2D Sangre50;
	public Texture2D Sangre25;
	public Texture2D Sangre0;
	
	
	//GUI
	public GUITexture MiGUI;
	public GUIStyle font;
	public GUIStyle fontname;

	public string playername;
	
	
	//Health
	public int MiSangre = 100;
	
	//PhotonView
	public PhotonView PV;
	
	
	//Awake initialize a lot of things
	public  void Awake (){
		//PhotonView
		PV = (PhotonView) this.gameObject.GetComponent(typeof(PhotonView));

		playername = PhotonNetwork.playerName;
		
		
		MiGUI  = (GUITexture) GetComponent(typeof(GUITexture));
		
		//Default initiation
		MiSangre = 100;
		
		
		//Change position to the gameObject
		transform.position = new Vector3(0,0,0);
		
		//Disable the rest of the clients
		//Not my object
		if (!PV.isMine){
				gameObject.active=false;
		
		}
		
		// Font sizes scale with screen width, so a 1000 px wide screen gives 19 and 21 after
		// truncation.
		font.fontSize = (int)(Screen.width * 1.9f / 100);
		fontname.fontSize = (int)(Screen.width * 2.1f / 100);
		
		var inset = MiGUI.pixelInset;
		inset.x = Screen.width*2/100;
		// GUITexture insets count from the bottom, so height minus 15% sits 15% below the top
		// edge. The height uses screen width so the box keeps its proportions.
		inset.y = Screen.height- Screen.height*15/100;
		inset.width = Screen.width*25/100;
		inset.height = Screen.width*8/100;
		MiGUI.pixelInset = inset;
	
	}
	
	public  void OnPhotonPlayerConnected ( PhotonPlayer player  ){
		Debug.Log("OnPhotonPlayerConnected " + player.name);
		Actualizamisangre();

	}
	
	public  void Actualizamisangre (){
			// This is sent to All, so the sender's own AttackReceived also runs, unlike
			// Health_GUI, which sends to Others.
			PV.RPC("AttackReceived",PhotonTargets.All ,MiSangre);
	}
	
	[RPC]
	public  void  AttackReceived (int sangreRecibida ){
		Debug.Log("Ha cambiado la vida");
		MiSangre = sangreRecibida;
	}
	
	public  void  OnGUI ()
	{
		GUI.Label (new Rect(Screen.width*17.3f/100, Screen.height*9.4f/100, 0, 0), string.Empty + MiSangre +" / 100", font);	
		GUI.Label (new Rect(Screen.width*13.4f/100, Screen.height*5.2f/100, 0, 0), string.Empty + playername, fontname);	
		
	}
	
	public  void Update () {
		// Clamped at zero so the label never shows negative health.
		if (MiSangre <= 0) MiSangre = 0;
		
		transform.position = new Vector3(0,0,0);
		
		if (MiSangre >=100){
			MiGUI.texture = Sangre100;
		}
		
			
		if (MiSangre >=80 && MiSangre <100){
			MiGUI.texture = Sangre80;
		}
		
		
		if (MiSangre>=50 && MiSangre <80){
			MiGUI.texture = Sangre50;
		}
		
		
		if (MiSangre >0 && MiSangre< 50){
			MiGUI.texture = Sangre25;
		}
		
		if (MiSangre <=0){
			MiGUI.texture = Sangre0;
		}
	}
}
