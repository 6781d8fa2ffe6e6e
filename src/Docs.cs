/*
 * A collectible document. Enviar hides it locally and broadcasts Destruir, and only the owning
 * master client counts it in Manager.DocsCogidos and destroys it over the network.
 */
using UnityEngine;

public class Docs : MonoBehaviour {	
	
	public int id;
	
	//Photon 
	public PhotonView PV;

	
	//Inital
	public void Awake (){

		PV = (PhotonView) this.gameObject.GetComponent(typeof(PhotonView));
	}


	[RPC]
	public  void Enviar (){
		GetComponent<Collider>().enabled = false;
		GetComponent<Renderer>().enabled = false;
		
		
		PV.RPC("Destruir",PhotonTargets.All);
	}
	
	[RPC]
	public  void Destruir (){
		
		if (PhotonNetwork.isMasterClient && PV.isMine){
			Manager.DocsCogidos++;
			
			PhotonNetwork.Destroy(gameObject);
		}
	}
}
