/*
 * A bullet that deals 30 damage to Enemy-tagged colliders and 70 to Enemy_Head ones, then destroys
 * itself. Otherwise it destroys itself about two seconds after its first Update.
 */
using UnityEngine;

public class Bullet_M16 : MonoBehaviour {

	private int dmg = 30;
	private int dmgHead = 70;
	
	public void OnTriggerEnter (Collider hit){
		
		if(hit.tag == "Enemy"){
			hit.transform.SendMessage("Damage", dmg) ;
			Destroy(gameObject);
		}
		
		if(hit.tag == "Enemy_Head"){
			hit.transform.SendMessage("Damage", dmgHead) ;
			Destroy(gameObject);
		}
		
	}
	
	public void Update (){
		if (!IsInvoking("AutoDestruct")) Invoke("AutoDestruct",2);	
	}
	
	public void AutoDestruct (){
		Destroy(gameObject);
	}
}
