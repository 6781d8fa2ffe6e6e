using UnityEngine;
using System.Collections;

/// <summary>
/// Melee attack for the local player, fired from the on-screen punch button. Hits are detected by
/// colliderMelee, which is enabled only while atacando is true.
/// </summary>
public class AttackSystem : MonoBehaviour {

	public int damagemelee = 10;
	public bool InRange;
	
	public GUITexture GuiPunch;
	
	public bool atacando;
	public Transform target;
	public Collider colliderMelee;
	
	public GameObject miplayerANi;
	public GameObject miPlayerCollider;
	public bool AttackCorutineOn;
	
	public GameObject joys;
	//PhotonView
	public PhotonView PV;

	//DelayAnimation
	float delayAniWoman = 0.5f;
	float delayAniMen = 0.4f;
	float delayAniMonster = 0.1f;
	//Delay Animation
	
	public bool Woman_Boolean;
	public bool Man_Boolean;
	public bool Monster_Boolean;
	float DelayAttack;


	public  void Awake () {
		
		//This ignore the collision between the collider of iron staff and our player.
		Physics.IgnoreCollision(colliderMelee.GetComponent<Collider>(), miPlayerCollider.GetComponent<Collider>());
		
		//Choose your character!
		//Must choose one of this three options.
		if(Woman_Boolean)DelayAttack = delayAniWoman;		
		// If more than one character flag is set, the last assignment wins: Man over Monster over
		// Woman. If none is set, DelayAttack stays 0.
		if(Monster_Boolean)DelayAttack = delayAniMonster;			
		if(Man_Boolean)DelayAttack = delayAniMen;		

		//pView
		PV = (PhotonView) this.gameObject.GetComponent(typeof(PhotonView));

		//Resize screen button to punch
		var inset = GuiPunch.pixelInset;
		// Integer arithmetic: at 1280x720 this gives x=921, y=144, and a 102x102 square, because
		// the height is also taken from Screen.width.
		inset.x = Screen.width*72/100;
		inset.y = Screen.height*20/100;
		inset.width = Screen.width*8/100;
		inset.height = Screen.width*8/100;
		GuiPunch.pixelInset = inset;
	
	}

	
		
	
	/// <summary>
	/// AttackCorutineOn makes taps during a running attack no-ops. One attack lasts 0.30s plus
	/// DelayAttack (0.8s for Woman), or 0.05s plus 0.1s for Monster.
	/// </summary>
	public  IEnumerator DamageMelle (){
		// Activamos la corutina para no recibir mas ataques
		if(!AttackCorutineOn){
			AttackCorutineOn = true;
		
		//Atacamos y nos ponemos en posicion de ataque
			if (!atacando){
				miplayerANi.GetComponent<Aniestados>()._characterState= CharacterState._Attack;
				//Punchstop
				var joystick = joys.GetComponent(typeof(Joystick)) as Joystick;
				StartCoroutine(joystick.PunchStop());
				
				//delay on/off collider
				if(!Monster_Boolean)yield return new WaitForSeconds(0.30f);
				
				//delay punch monster
				if(Monster_Boolean)yield return new WaitForSeconds(0.05f);
				
				// atacando must be set before ColliderOn so that the RPC carries true to the other
				// clients.
				atacando = true;
				ColliderOn();
			}
		
		
		//Damos el golpe
		yield return new WaitForSeconds(DelayAttack);

	
		
		//Acabamos y nos quitamos posicion de ataque
		atacando = false;
		ColliderOn();
		miplayerANi.GetComponent<Aniestados>().idleSInRun();

		//Desactivamos la corutina para poder recibir ataques
		AttackCorutineOn = false;
		}
		
	} 
	

	public  void ColliderOn() {
		// Goes to others only; the local copy already holds atacando.
		PV.RPC("CollOn",PhotonTargets.Others,atacando);
	}
	
	[RPC]
	public  void CollOn(bool atacandorecibed) {
		Debug.Log("Ha cambiado la vida");
		atacando = atacandorecibed;
	}
	
	public void OnTriggerEnter(Collider other) {
		// Reloj.candamage gates all melee damage. Touching our own player collider never counts.
		if (Reloj.candamage){
		// A Monster hit scores only for local skins 1 or 2. A Player hit scores only for skin 3.
		if (other.tag =="Monster" && atacando &&  other.gameObject != miPlayerCollider){
			other.SendMessage("Damage",damagemelee);
				if(PV.isMine)if(PlayerRespawm.SkinPlayer == 1 || PlayerRespawm.SkinPlayer == 2)
						Manager.score = Manager.score+20;
				
		}
		if (other.tag =="Player"&& atacando &&  other.gameObject != miPlayerCollider){
			other.SendMessage("Damage",damagemelee);
				if(PV.isMine)if(PlayerRespawm.SkinPlayer == 3)
					Manager.score = Manager.score+20;
		}
		
		}
	}
	
	public void OnTriggerExit(Collider other) {
		if (other.tag =="Player" || other.tag =="Monster") {
			target = null;
			InRange = false;
		}
	}
	
	
	public  void Update () {
		//control collider
		if (atacando){
			// Runs on every copy, so remote copies that receive CollOn also switch their collider.
			colliderMelee.enabled = true;
		}else if (!atacando){
			colliderMelee.enabled =false;
		}
		
		// Only the owner reads touches.
		if (PV.isMine){
		//input Button
		foreach(Touch touch in Input.touches) {
			if(touch.phase == TouchPhase.Began && GuiPunch.HitTest(touch.position)) {
				Debug.Log("Daño");
				StartCoroutine("DamageMelle");
			}
		}
		}
	}
	
}
