/*
 * Awake enables the component only for the owner. Update copies the run and idle flags from
 * Joystick, and serialization sends them to remote copies.
 */
using UnityEngine;
[System.Serializable]
public class Player_Anim : MonoBehaviour {
	private AnimationClip Player_Run;
	private AnimationClip Player_Idle;
	
	public PhotonView PV;
	public bool run;
	public bool idle;
	
	void Awake () {
		PV=(PhotonView)gameObject.GetComponent(typeof(PhotonView));
		if(PV.isMine)
			enabled=true;
		else
			enabled=false;
		
	}
	public void Correr (){
		
		}
	public void Quieto(){
		
		
		}
	public void  OnPhotonSerializeView ( PhotonStream stream ,  PhotonMessageInfo info  ){
		
		
		
		if (stream.isWriting){
			
			
			// Sent as run, then idle, and read back in that same order.
			stream.SendNext(run );
			stream.SendNext(idle);
			
			
		}else{
			
			
			this.run=(bool)stream.ReceiveNext();
			this.idle=(bool)stream.ReceiveNext();
			
			
		}
	}

	
	// Update is called once per frame
	public void Update () {
		run=  Joystick.AniRun;
		idle= Joystick.AniIdle;
		if (idle==true){
		
		}
	else{
			}
		
		}
		
		
		

}
