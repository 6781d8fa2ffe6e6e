/*
 * When another player enters this trigger, sends it Damage and, if PlayerRespawm.SkinPlayer is 3,
 * adds 10 to the score.
 */
using UnityEngine;

[System.Serializable]
public class MonsterTailDamage : MonoBehaviour 
{
	public GameObject miPlayerCollider;
	public int damagemelee;
	
	
	public virtual void OnTriggerEnter ( Collider other )
	{
		if (other.tag == "Player" && other.gameObject != miPlayerCollider)	{
			other.SendMessage ( "Damage", damagemelee  );
			
			if( PlayerRespawm.SkinPlayer == 3 ){
				Manager.score=Manager.score + 10;
			}
		}
	}
	
	
}
