/*
 * Streams playername from the owner to the other copies. NamedPlayer waits one second so a
 * received name can arrive, then shows it on the TextMesh and uses it as the root object's name.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class PlayerName : MonoBehaviour {
public string playername;
public PhotonView PV;
public GameObject misprite;
	

	
	public void  OnPhotonSerializeView ( PhotonStream stream ,  PhotonMessageInfo info  ){
		
		
		
		if (stream.isWriting){
			
			
			stream.SendNext(this.playername );
			
			
			
		}else{
			
			
			this.playername=(string)stream.ReceiveNext();
			
			
			
		}
	}
	public IEnumerator NamedPlayer(){
		yield return new WaitForSeconds(1);
		((TextMesh)gameObject.GetComponent(typeof(TextMesh))).text=this.playername;
		transform.root.gameObject.name=playername;

	}
}
