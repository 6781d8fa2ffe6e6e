/*
 * Syncs position and rotation like a networked player, smoothing the remote copies in Update. The
 * Animation runs only on the owner. Any collider tagged "Player" that enters the trigger gets a
 * Damage message with the value 10.
 */
using UnityEngine;
[System.Serializable]
public class SincroGuillo : MonoBehaviour{
	
	public PhotonView PV;
	
	private Quaternion correctPlayerRot; // We lerp towards this
	private Vector3 correctPlayerPos = Vector3.zero; // We lerp towards this
	private int damage = 10;

	public  void Awake(){PV=(PhotonView)gameObject.GetComponent(typeof(PhotonView));
		// Remote copies keep their Animation off because they follow the streamed transform.
		if(PV.isMine==false){
			((Animation)GetComponent(typeof(Animation))).enabled=false;}
		}
	
	 public void OnPhotonSerializeView ( PhotonStream stream ,  PhotonMessageInfo info  ){
		if (stream.isWriting){
			
			
			stream.SendNext(transform.position );
			
			stream.SendNext(transform.rotation);
			
		}else{
			
			
			correctPlayerPos=(Vector3)stream.ReceiveNext();
			
			
			correctPlayerRot=(Quaternion)stream.ReceiveNext();
			
		}
	}
	 public void OnTriggerEnter(Collider other)
			{	if(other.tag=="Player"){
				Debug.Log("Tomatortazo");
				// SendMessage calls Damage on every component of that object. If none has it,
				// Unity logs an error by default.
				other.SendMessage("Damage",damage);
				}
			}
	
	 public void Update(){
		if(PV.isMine==false){

			transform.rotation = Quaternion.Lerp(transform.rotation,correctPlayerRot, Time.deltaTime * 10);
			transform.position = Vector3.Lerp(transform.position, correctPlayerPos, Time.deltaTime * 10);

		}
		// For the owner, the Animation is set back to enabled every frame.
		if(PV.isMine){
			((Animation)GetComponent(typeof(Animation))).enabled=true;
		}
		}}
