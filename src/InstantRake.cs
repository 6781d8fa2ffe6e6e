/*
 * On Awake, only the owning client spawns the rakepref prefab by name over the network at this
 * object's position.
 */
using UnityEngine;

public class InstantRake : MonoBehaviour {
	
	
	public Transform rakepref;
	public PhotonView PV;
	//Photon
	
	public void Rakeinst (){
		PhotonNetwork.Instantiate(rakepref.name , transform.position, Quaternion.identity, 0);
	}
	
	public void Awake (){
		PV = (PhotonView) this.gameObject.GetComponent(typeof(PhotonView));

		if (PV.isMine)Rakeinst();
	}
}
