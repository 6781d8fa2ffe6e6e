/*
 * Shows a player's health as one of five sprites. MiSangre is set by the owner and pushed to other
 * clients through AttackReceived, and it is sent again when someone joins. Update then maps it to
 * a sprite each frame.
 */
using UnityEngine;

public class Health_GUI : MonoBehaviour {
		



	//Texturas que iran exhibiendo el estado de mi playerprefs
	public Sprite Sangre100;
	public Sprite Sangre80;
	public Sprite Sangre50;
	public Sprite Sangre25;
	public Sprite Sangre0;	
	
	//spriterenderer mio
	public SpriteRenderer miSprite;
	
 
	//Photon pv
	public PhotonView PV;
	
	//Estado de mi player
	public int MiSangre = 100;
	
	public void Awake (){
		
		miSprite = (SpriteRenderer) GetComponent(typeof(SpriteRenderer));
		//SpriteRenderer
		PV = (PhotonView) this.gameObject.GetComponent(typeof(PhotonView));
	}
	
	public  void OnPhotonPlayerConnected ( PhotonPlayer player  ){
		Debug.Log("OnPhotonPlayerConnected " + player.name);
		Actualizamisangre();
		
		}
	
	public  void Actualizamisangre (){
			// This goes to Others only, because the caller has already set MiSangre locally before
			// calling.
			PV.RPC("AttackReceived",PhotonTargets.Others, MiSangre);
	}
	
	[RPC]
	public  void  AttackReceived ( int sangreRecibida  ){
		Debug.Log("Ha cambiado la vida");
		MiSangre = sangreRecibida;
	}
	
	public  void Update (){
	
		//Condiciones
		if (MiSangre >=100){
			miSprite.sprite = Sangre100;
		}
		
	
		if (MiSangre >=80 && MiSangre <100){
			miSprite.sprite = Sangre80;
		}
		
	
		if (MiSangre>=50 && MiSangre <80){
			miSprite.sprite = Sangre50;
		}
		
			
		if (MiSangre >0 && MiSangre< 50){
			miSprite.sprite = Sangre25;
		}
		
		if (MiSangre <=0){
			miSprite.sprite = Sangre0;
		}
	}
}
