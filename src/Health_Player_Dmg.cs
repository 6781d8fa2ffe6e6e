using UnityEngine;

public class Health_Player_Dmg : MonoBehaviour {
	
	//Health del player
	public int Sangre = 100;
	
	
	//GAME Objec player
	public Transform health_GUI;
	public Transform health_MyGUI;
	public PhotonView PV;
	public bool dead;
	
	public GameObject Player;
	
	public GameObject AniObject;
	
	public GameObject joys;
	
	//Nos aseguramos de usar pv
	public void Awake (){
		PV = (PhotonView) this.gameObject.GetComponent(typeof(PhotonView));

	}
	
	public void Muerto  (){
		// The dead flag makes this run once, although Update calls it every frame while Sangre is
		// 0.
		if (PV.isMine && !dead){
			dead = true;
			StartCoroutine(((FirstPersonControl)Player.GetComponent(typeof(FirstPersonControl))).OnEndGame());
			
			//Humano ACTUALIZAR SU SANGRE
			((Health_GUI)health_GUI.GetComponent(typeof(Health_GUI))).MiSangre = Sangre;
			((Health_GUI)health_GUI.GetComponent(typeof(Health_GUI))).Actualizamisangre();
			
			//Mi Gui humano de mi zombie actualizar sangre
			if (health_MyGUI){
				((GUI_Player_Face)health_MyGUI.GetComponent(typeof(GUI_Player_Face))).MiSangre = Sangre;
				((GUI_Player_Face)health_MyGUI.GetComponent(typeof(GUI_Player_Face))).Actualizamisangre();
			}
		}
		
	}
	
	public void Damage ( int dmg  ){
		// Only the owner applies damage; other copies just play the hit animation.
		if(PV.isMine){
		Debug.Log("Perdiendosangre");
		// Needs an object named GUI_Blood in the scene.
		GameObject.Find("GUI_Blood").GetComponent<Blood_GUI>().Dps_1();
		AniObject.GetComponent<Aniestados>()._characterState = CharacterState._Recive;	
			
		
		
		// Health can go negative here, e.g. 100-500=-400 is sent to the GUIs. Update then clamps
		// it to 0, and Muerto resends 0.
		Sangre = Sangre - dmg;
		//Actualizar el pintado
		//Humano ACTUALIZAR SU SANGRE
		((Health_GUI)health_GUI.GetComponent(typeof(Health_GUI))).MiSangre = Sangre;
		((Health_GUI)health_GUI.GetComponent(typeof(Health_GUI))).Actualizamisangre();
		
		//Mi Gui humano de mi zombie actualizar sangre
			if (health_MyGUI){
				((GUI_Player_Face)health_MyGUI.GetComponent(typeof(GUI_Player_Face))).MiSangre = Sangre;
				((GUI_Player_Face)health_MyGUI.GetComponent(typeof(GUI_Player_Face))).Actualizamisangre();
			}
		}
		if(!PV.isMine)AniObject.GetComponent<Aniestados>()._characterState = CharacterState._Recive;	
		
	}

	public void Update (){
	
		//Comprobamos is he muerto
		if (Sangre <=0){
			Sangre = 0;
			Muerto();		
		}	
				
			
	}
	
}
