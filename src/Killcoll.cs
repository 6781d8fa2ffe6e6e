/*
 * A trigger volume that deals 500 damage to any Player or Monster entering it.
 */
using UnityEngine;

public class Killcoll : MonoBehaviour {

	private int damagemelee = 500;
	
	
	public void OnTriggerEnter(Collider other) {
		if (other.tag =="Player" || other.tag == "Monster"){
			other.SendMessage("Damage",damagemelee);
		}
	}
}
