/*
 * Runs one Photon match: it counts collected documents, and when ten are taken it starts an exit
 * countdown on every client, then leaves the room when the countdown runs out. Update drives the
 * flow by calling startcount and restart, which send the RestartCount and Restartlevel RPCs to all
 * players. OnPhotonSerializeView keeps tiempo and DocsCogidos the same on every client. The class
 * also reports score and achievements, respawns the Drslender object from the master client, draws
 * the counter and score labels, and switches to the map camera while the minimap is touched.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Manager : MonoBehaviour 
{
	//	Network
	public PhotonView PV;
	//	Rompecabezas
	public GUITexture mapita;
	public GameObject camaramapa;
	public GameObject camplayer;
	//	Contador
	public GUIStyle fontnegra;
	public GUIStyle fontdocs;
	public GUIStyle fnumbers;
	/// <summary>
	/// Seconds left in the exit countdown. It is sent through OnPhotonSerializeView, so clients
	/// that read the stream take the writer's value.
	/// </summary>
	public float tiempo;
	public float timegame;
	public float segundos;
	public int minutos;
	public bool contando;
	public string text;
	public string text2;
	/// <summary>
	/// Restart is sent only once, when tiempo first reaches zero.
	/// </summary>
	public bool restarboll; //	El reset de partida;
	//	Los documentos
	public GameObject[] documentes;
	//	Drslender
	public Transform drslender;
	public Transform midrinstantiate;
	//	Score
	static public int score;
	//  Docs cogidos
	static public int DocsCogidos;
	/// <summary>
	/// score, DocsCogidos and EnLooby are static, so other scripts read and change them directly;
	/// Awake resets all three whenever a Manager loads.
	/// </summary>
	static public bool EnLooby;
	//	Audio contador
	public AudioClip audioend;
	//	Score logros vales 600 = oro
	public int scorelogros;
	//	Logros
	public bool bronce=false;
	public bool plata=false;
	public bool oro=false;
	public bool diamante=false;
	public bool estrella=false;
	public bool onepublic=false;
	
	//	Structure functions///////////////
		
	public virtual IEnumerator CheckDR( int delay  )
	{
		//	Espica a DR
		yield return new WaitForSeconds( delay  );
		// Searches by tag on every pass, so a Drslender that was destroyed or never spawned is
		// detected again after the delay.
		if( GameObject.FindWithTag( "Drslender" ) )
		drslender = GameObject.FindWithTag( "Drslender" ).transform;
		if( !drslender )	{
			Debug.Log( "Nodrslender" );
			// PhotonNetwork.Instantiate loads the prefab by name, so the name of midrinstantiate
			// must match a networked prefab; the object appears at this Manager's position.
			PhotonNetwork.Instantiate( midrinstantiate.name, transform.position, Quaternion.identity, 0 );
		}
		// Stops the string-started CheckDR runs and starts a new one, so the check repeats every 3
		// seconds.
		StopCoroutine( "CheckDR" );
		StartCoroutine( "CheckDR", 3  );	
	}
	
	
	public virtual void Savescore(  )
	{
		 // Sends the static score to the leaderboard through Unity's Social API; the callback
		 // ignores whether it succeeded.
		 Social.ReportScore( score, "LEADERBOARD_SCORE_ID", delegate(bool success)  {
			});
		
	}
	
	public virtual void Awake(  )
	{
		/////Apago el logo si existe////
		if( GameObject.Find( "AudioStart" ) )	{
			Destroy( GameObject.Find( "AudioStart" ) );
		}
		score = 0;
		EnLooby=true;
		DocsCogidos = 0;
		
		//	Auto sync de nivel entre todos los jugadores
		PhotonNetwork.automaticallySyncScene = true;
		//	Al no estar corriendo la partida contando, cuando el tiempo es < que 10 miro de tener ese margen, para asi si la gente se va significa que todos los documetnos se han cogido y vuelvo a reenciiar la partida
		contando = false;
		//	PREVENCIÓN 10 segundos
		tiempo = 10;
		
		//	TEXTSIZE;
		fontnegra.fontSize=Screen.height*4/100;
		fontdocs.fontSize=(int)(Screen.height*2.3f/100);
		fnumbers.fontSize=(int)(Screen.height*2.3f/100);
		
		
		
		PV = (PhotonView)gameObject.GetComponent( typeof( PhotonView ) );
		
		// Needs an object named MapGUI in the scene; GameObject.Find returns null otherwise, and
		// GetComponent then throws.
		mapita = GameObject.Find( "MapGUI" ).GetComponent<GUITexture>();
		// The map camera starts off, and the touch handling in Update turns it on only while the
		// minimap is held.
		camaramapa.GetComponent<Camera>().enabled = false;
		
		//Ajustes mapita camara////////////////
		Rect inset = mapita.pixelInset;
		//	Position
		inset.x = Screen.width*189/100;
		// An x of 189% of the width puts the minimap past the right edge, hidden until ActivaGUI
		// moves it in; for example, a width of 1280 gives x 2419.
		inset.y=Screen.height*44/100;
		//	Size
		inset.width=Screen.width*8/100;
		// Height is taken from the width, so the minimap stays square: 1280 wide gives 102 by 102
		// pixels.
		inset.height=Screen.width*8/100;
		mapita.pixelInset = inset;
		
		//	Alpha
		var colorgui = mapita.color;
		colorgui.a = 0.7f;
		
		mapita.color=colorgui;
		
		// Documents are gathered once, at load; objects tagged later are not in this array.
		documentes = GameObject.FindGameObjectsWithTag( "Doc" );
		
	}
	
	
	[RPC]
	public virtual void  startcount()	{		
		// PhotonTargets.All includes the sender, so the client that calls this starts its own
		// countdown as well.
		PV.RPC( "RestartCount", PhotonTargets.All );
	}
	
	
	[RPC]
	public virtual void RestartCount()
	{
		// One of these two is true whenever this client is in a room.
		if( PhotonNetwork.isNonMasterClientInRoom || PhotonNetwork.isMasterClient )  {
			// Hiding the room removes it from the lobby list while the countdown runs.
			PhotonNetwork.room.visible = false;
			contando = true;
			Savescore();
			GetComponent<AudioSource>().clip = audioend;
			GetComponent<AudioSource>().Play(  );
			if( !onepublic )	onepublic = true;
		}
	}
	
	[RPC]
	public virtual void  restart()	{
		// Leads every client in the room to run Restartlevel.
		PV.RPC( "Restartlevel", PhotonTargets.All );
	}
	
	
	[RPC]
	public virtual void Restartlevel()
	{
		//	Restart this level
		if( PhotonNetwork.isNonMasterClientInRoom || PhotonNetwork.isMasterClient )	{
			PhotonNetwork.room.visible = false;
			// Leaving the room ends the match for this client.
			PhotonNetwork.LeaveRoom();
		}
	}
	
	//////////////// Activar gui 
	public virtual void ActivaGUI()
	{
		//	GUI ACTIVA
		Rect inset = mapita.pixelInset;
		// Brings the minimap on screen at 90% of the width.
		inset.x = Screen.width*90/100;
		mapita.pixelInset = inset;
	}
	
	public virtual void DesActivaGUI()
	{
		//	GUI INACTIVA
		Rect inset = mapita.pixelInset;
		// Moves the minimap back off screen, to the same x that Awake sets.
		inset.x = Screen.width*189/100;
		mapita.pixelInset = inset;
	}
	
	
	
	
	public virtual void Buscarcam()
	{
		Debug.Log( "BUscando camara" );
		// camplayer must be set before any touch reaches Update, because the touch handling uses
		// it without a null check.
		camplayer = GameObject.FindWithTag( "MainCamera" );
	}
	
	
	public virtual void  OnPhotonSerializeView( PhotonStream stream, PhotonMessageInfo info )
	{
		// The writer and the readers must use the same order, tiempo first and then DocsCogidos;
		// otherwise each side reads the wrong type.
		if( stream.isWriting )
	        stream.SendNext( tiempo );
	    else
	        tiempo = ((float)stream.ReceiveNext());
		
		if( stream.isWriting )
	        stream.SendNext( DocsCogidos );
	    else
	        DocsCogidos = ((int)stream.ReceiveNext());

	}
	
	
	public virtual void OnGUI (){
		
		//////// COUNTER ////////
		if( tiempo > 0 && contando )	{
			// segundos is a float here, so values of 10 and up print without padding and values
			// below 10 use the zero-padded text.
			if( segundos >= 10 )
				GUI.Label( new Rect( Screen.width*46/100, Screen.height*50/100, 100, 30 ), "Exit in " + text2 + ":" + segundos, fontnegra);
			
			if( segundos < 10 )
				GUI.Label( new Rect( Screen.width*46/100, Screen.height*50/100, 100, 30 ), "Exit in " + text2+ ":" + text, fontnegra);
		}
		
		//	Mientras no estemos en el Looby muestra los documentos y el score
		if( !EnLooby && PlayerRespawm.SkinPlayer != 3 ){
			// These labels are hidden when PlayerRespawm.SkinPlayer is 3.
			GUI.Label( new Rect( Screen.width*72/100, Screen.height*2/100, 100, 30 ), "Documents obtained " , fontdocs);	
			GUI.Label( new Rect( Screen.width*89/100, Screen.height*2/100, 100, 30 ), "" + DocsCogidos + " / 10", fnumbers);
		}
		
		//	Score a la muerte del player
		if( !EnLooby )	{
			GUI.Label( new Rect( Screen.width*48/100, Screen.height*3/100, 100, 30 ), "Score : ", fontdocs );
			GUI.Label( new Rect( Screen.width*54/100, Screen.height*3/100, 100, 30 ), "" + score , fnumbers );
		}
		
	}
	
	
	
	
	public virtual void Update (){
		// Integer math halves the score: a score of 1250 gives 625, which reports bronze, silver
		// and gold. Each flag stops an achievement from being sent twice.
		scorelogros=(score*50/100);
		if( scorelogros >= 200 && bronce==false ) {
			bronce = true;
			Social.ReportProgress( "ACHIEVEMENT_BRONZE_ID", 100.0, delegate(bool success) {});	
		}
		if( scorelogros >= 400 && plata==false ) {
			plata = true;
			Social.ReportProgress( "ACHIEVEMENT_SILVER_ID", 100.0,  delegate(bool success) {});	
		}
		if( scorelogros >= 600 && oro==false ) {
			oro = true;
			Social.ReportProgress( "ACHIEVEMENT_GOLD_ID", 100.0, delegate(bool success) {});	
		}
		if( scorelogros >= 800 && diamante==false ) {
			diamante = true;
			Social.ReportProgress( "ACHIEVEMENT_DIAMOND_ID", 100.0, delegate(bool success) {});	
		}
		if( scorelogros >= 1000 && estrella==false ) {
			estrella = true;
			Social.ReportProgress( "ACHIEVEMENT_STAR_ID", 100.0, delegate(bool success) {});	
		}
		
		
		//	SEGUIMIENTO DR
		if( PhotonNetwork.isMasterClient ) StartCoroutine( "CheckDR", 3  );
		
		//	CUANDO TODOS LOS DOCUMENTOS SON RECOGIDOS
		if( DocsCogidos >= 10 && !contando ) {
			// This keeps firing each frame until the RPC sets contando on this client.
			Debug.Log( "Docuemntos Completos" );
			startcount();
		}
		// Awake sets tiempo to 10, so this does not trigger before a countdown has run.
		if( tiempo <= 0 && restarboll == false ) {
			restarboll = true;
			restart();
		}
		
		
		//////////////// CAMARA ARRIBA MINIMAPA /////////////
		
		foreach (Touch touch in Input.touches) {
			// A touch that starts on the minimap while the player camera is active switches to the
			// map camera.
			if ( touch.phase == TouchPhase.Began &&  mapita.HitTest(touch.position) && camplayer.GetComponent<Camera>().enabled == true	)	{
				camplayer.GetComponent<Camera>().enabled = false;
				camaramapa.GetComponent<Camera>().enabled = true;
			}
			// Any touch that ends switches back, even one that began outside the minimap.
			if( touch.phase == TouchPhase.Ended )	{	
				camplayer.GetComponent<Camera>().enabled = true;
				camaramapa.GetComponent<Camera>().enabled = false;	
			}
		}
		
		
		

	
		if( contando )	{
			//	Control de tiempo
			tiempo -= Time.deltaTime;
			// For example, tiempo 65.4 gives 1 minute and 5 seconds, so text becomes "05" and
			// text2 "01", and the label reads "Exit in 01:05".
			int minutos = (int)(tiempo/60);
			int segundos = (int)(tiempo%60);
			this.segundos = segundos;
			this.minutos=minutos;
		
			//	Buscamos segundos
			if( segundos < 10 ) 	text = "0";
			text = text + segundos;
		}
			// This runs every frame, even when no countdown is running, and uses the minutos field
			// because the local variable is out of scope here.
			text2 = "0";
			text2 = text2 + minutos;
	}
	
}
