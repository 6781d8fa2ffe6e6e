using UnityEngine;
using System.Collections;

public class IA_Rake : MonoBehaviour {
	public bool Cojido;
	public GameObject playercam;

	
	public bool idle;
	public Transform target;
	public GameObject rakeanima;
	
	public PhotonView PV;
	public string tarjetname;
	
	private int damage = 10;
	public GameObject mimesh;
	public GameObject batamimesh;
	
	public GameObject[] players;
	public bool unavez;
	
	
	//Variables de red
	int Velocidad = 5;
	
	//velocidad del enemigo para que este en la red
	//This velocity of enemy is for the network (Work for internet)
	private Vector3 correctPlayerPos;
    private Quaternion correctPlayerRot;
	
	int GirarEnemigo = 2;	
	public Transform myTransform;
	
	private NavMeshAgent agent;
	
	public static int conteo;
	 
	/// <summary>
	/// Writes and reads must keep the same order: name, position, rotation.
	/// </summary>
	public void OnPhotonSerializeView(PhotonStream stream , PhotonMessageInfo info){
		  if(stream.isWriting){
			stream.SendNext(tarjetname);
		}
		  else{
			tarjetname = (string) stream.ReceiveNext();

		  }
		
		if(stream.isWriting){
			stream.SendNext(transform.position);
			stream.SendNext(transform.rotation);
		}
		else{
			correctPlayerPos = (Vector3)stream.ReceiveNext();
			correctPlayerRot = (Quaternion)stream.ReceiveNext();
		}	
	}
	
	
	
	
	// Use this for initialization
	public void Start (){
		
		PV = (PhotonView) this.gameObject.GetComponent(typeof(PhotonView));
		
		// Non-owners look up the target by name after 1.4s, later than the owner's 1s naming
		// delay.
		if(!PV.isMine) 
			StartCoroutine(targofflocal());
		
		agent = GetComponent<NavMeshAgent>();
		agent.speed = Velocidad;



	}
	
	public IEnumerator Targetnamed(){
		yield return new WaitForSeconds(1);
		tarjetname = target.name;
		
	}
	
	
	public IEnumerator targofflocal(){
		yield return new WaitForSeconds(1.4f);
		target = GameObject.Find(tarjetname).transform;
}

	//Rake has smell my presa realMente si muevo puede mirar donde me muevo
	public void followme  (){
		// This only stops coroutines started by name, which is how Update starts Attack.
		StopCoroutine ("Attack");		
		rakeanima.GetComponent<Rake_Ani>().Runani();
		agent.speed  = Velocidad;
	}
	
	public IEnumerator Attack ( float delay ){
		// The agent halts during the attack; followme restores its speed.
		agent.speed  = 0;
		rakeanima.GetComponent<Rake_Ani>().Attackani();
		yield return new WaitForSeconds(delay);
		if(target){
		target.SendMessage("Damage", damage);
		StopCoroutine("Attack");
		}
		// Clearing Cojido lets the next frame within range start another attack, so a close target
		// takes 10 damage about once per second.
		Cojido = false;
	}
	
	//On the owner: take a player as target, follow it, and attack it when close
	public void Update (){
		// Only the owner drives the AI; other clients receive the state.
		if(!PV.isMine) return;
		if(!target){
			players = GameObject.FindGameObjectsWithTag("Player");
			// With no players around, the rake does nothing.
			if(players.Length == 0) return;
			target = players[Random.Range(0, players.Length)].transform;
			StartCoroutine(Targetnamed());
		}
		agent.destination = target.position;
		// Beyond 2 units the rake chases; within 2 units it starts a single attack.
		if(Vector3.Distance(transform.position, target.position) > 2){
			Cojido = false;
			followme();
		}
		else if(!Cojido){
			Cojido = true;
			StartCoroutine("Attack", 1f);
		}
	}
	
	public IEnumerator Cambiotarget (  int delay  ){
		yield return new WaitForSeconds(delay);
		 
}
}
