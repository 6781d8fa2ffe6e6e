/*
 * Handles the in-room scene. Awake goes back to the lobby scene if not connected. InstantPlayer
 * spawns one of three networked prefabs chosen by PlayerRespawm.SkinPlayer, sets the map camera's
 * culling mask and calls InstantDoc2. On the master client, when no "Doc"-tagged object exists
 * yet, InstantDoc2 places one Document per entry of documentos, each at a different random spawn
 * point. Leaving the room or losing the connection loads the lobby scene.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class PlayerInGame : MonoBehaviour {
	public GUIStyle font1;
    public string playername;
	public ArrayList positionsLeft=new ArrayList();
	public bool Onmenu=true;
	public Transform[] posiciones;
	public int[] documentos;
	public Transform Document;
	public Transform playerPrefab;
	public Transform playerWoman;
	public Transform playerMonster;
	public Transform instantmonsterPOS;
	public Transform instantplayerPOS;
	public Camera cameramap;
	public void Awake(){
		Application.runInBackground=true;
		
		inroomchat = GetComponent(typeof(InRoomChat)) as InRoomChat;
		font1.fontSize=Screen.height*2/100;//que la fuente se adapte a todos los tamaños de la pantalla
		if (!PhotonNetwork.connected)
			
			Application.LoadLevel(MenuConectJava.SceneNameMenu);
	}
	public bool documentschek=false;
	private InRoomChat inroomchat;
	public void InstantDoc2(){
		// Once any document exists, documentschek stays true, so later calls do not spawn any
		// more.
		if(GameObject.FindWithTag("Doc")){
			documentschek=true;
			Debug.Log("Si hay dpocumentos");
		}
		
		

		
		if (PhotonNetwork.isMasterClient  && documentschek==false){
			for(int i=0;i<posiciones.Length;i++){
				// Every spawn point is copied into positionsLeft so that each one can be drawn
				// only once.
				positionsLeft.Add(posiciones[i]);
			}
			for (int i=0;i<documentos.Length;i++){
				// For example, with 5 points and 3 documents, the picks come from 5, then 4, then
				// 3 remaining points. documentos.Length must not be more than posiciones.Length.
				var randomIndex =Random.Range(0,positionsLeft.Count);
				var Posicionex=positionsLeft[randomIndex] as Transform;
				// Spawned as room-owned scene objects rather than objects owned by this player.
				PhotonNetwork.InstantiateSceneObject(Document.name, Posicionex.position, Posicionex.rotation, 0, null);
				
				positionsLeft.RemoveAt(randomIndex);
				
				
			}
		}
	}
	public void InstantPlayer(){AdvertisementTest.Showvideos();
		// SkinPlayer 0 or 1 spawns playerPrefab, 2 spawns playerWoman and 3 spawns playerMonster
		// at the monster spawn point. Any other value spawns nothing.
		if(PlayerRespawm.SkinPlayer==1 ||PlayerRespawm.SkinPlayer==0 ){
			Manager.EnLooby=false;
		PhotonNetwork.Instantiate(playerPrefab.name,instantplayerPOS.position,Quaternion.identity,0);
		InstantDoc2();cameramap.cullingMask=7168;}
		if(PlayerRespawm.SkinPlayer==2 ){
			Manager.EnLooby=false;
			PhotonNetwork.Instantiate(playerWoman.name,instantplayerPOS.position,Quaternion.identity,0);
			InstantDoc2();cameramap.cullingMask=7168;
		}
		if(PlayerRespawm.SkinPlayer==3 ){
			Manager.EnLooby=false;
			PhotonNetwork.Instantiate(playerMonster.name,instantmonsterPOS.position,Quaternion.identity,0);
			InstantDoc2();cameramap.cullingMask=11264;
		}
	
		 
			
	}
	
	public void OnGUI()	{if(Onmenu==false){
		if (GUI.Button(new Rect(Screen.width*1/100,(Screen.height*16)/100,(Screen.width*14)/100,(Screen.height*5)/100), "Return to Lobby",font1))
			PhotonNetwork.LeaveRoom();}
	}
		
	
	
	

	
	public void OnLeftRoom()
	{
		Debug.Log("OnLeftRoom (local)");
		
		// back to main menu        
		inroomchat.LeftGame();
		Application.LoadLevel(MenuConectJava.SceneNameMenu);
	}
	
	public void OnDisconnectedFromPhoton()
	{
		Debug.Log("OnDisconnectedFromPhoton");
		Application.LoadLevel(MenuConectJava.SceneNameMenu);
	}
	
	public void OnPhotonInstantiate(object info)
	{
		Debug.Log("OnPhotonInstantiate ");
	}
	
	public void OnPhotonPlayerConnected(object player)
	{
		Debug.Log("OnPhotonPlayerConnected: " + PhotonNetwork.playerName);
	}
	
	public void  OnPhotonPlayerDisconnected(object player){
		Debug.Log ("OnPlayerDisconneced: " + PhotonNetwork.playerName);}
	
	public void OnFailedToConnectToPhoton()
	{
		Debug.Log("OnFailedToConnectToPhoton");
		Application.LoadLevel(MenuConectJava.SceneNameMenu);
	}
	
}
