/*
 * Splits each networked player copy between its owner and everyone else. Awake uses the
 * PhotonView: the owner gets the camera, input and, on non-monster players, the linterna object,
 * while the other copies lose input, their camera object and linterna. The owner streams position
 * then rotation, and Update moves the other copies smoothly toward the values they receive.
 */
using UnityEngine;
[System.Serializable]
public class Net3d : MonoBehaviour {
	public Camera micamera;
	
	public PhotonView PV;
	public GameObject  maincamera;
	public GameObject  linterna;
	public bool monster;
	private Vector3 correctPlayerPos=Vector3.zero;
	private Quaternion correctPlayerRot;
	public void Awake(){

		PV=(PhotonView)gameObject.GetComponent(typeof(PhotonView));
		if (PV.isMine) {
			if(monster==false){linterna.active=true;}

			micamera.enabled=true;
				((FirstPersonControl)gameObject.GetComponent(typeof(FirstPersonControl))).controlable=true;
				
		} else {
			((FirstPersonControl)gameObject.GetComponent(typeof(FirstPersonControl))).controlable=false;
			Destroy(maincamera);
			if(monster==false){linterna.active=false;}
		}
		}
	public void  OnPhotonSerializeView ( PhotonStream stream ,  PhotonMessageInfo info  ){
	
		if (stream.isWriting){
			
			
			stream.SendNext(transform.position );
			
			stream.SendNext(transform.rotation	);
			
		}else{
			
			
			// Values are read in the same order they were sent: position, then rotation.
			correctPlayerPos=(Vector3)stream.ReceiveNext();
			
			
			correctPlayerRot=(Quaternion)stream.ReceiveNext();
			
		}
	}
	public void Update(){
		if(PV.isMine==false){
			// Each frame closes part of the remaining gap. At 60 fps, deltaTime × 10 is about
			// 0.17, so each frame covers about 17% of the distance left.
			transform.position = Vector3.Lerp(transform.position, correctPlayerPos, Time.deltaTime * 10);
			transform.rotation = Quaternion.Lerp(transform.rotation,correctPlayerRot, Time.deltaTime * 10);
		}
		}
}
