/*
 * Plays this object's audio after 25 seconds, then restarts the same wait.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Monsterroar : MonoBehaviour 
{
	
	
	
	/// <summary>
	/// Update starts a new run every frame.
	/// </summary>
	public virtual IEnumerator roarfunc( int delay )
	{
		yield return new WaitForSeconds(  delay);
		GetComponent<AudioSource>().Play();
		StopCoroutine( "roarfunc" );
		StartCoroutine( "roarfunc", 25);	
	}
	
	public virtual void Update (){
		StartCoroutine( "roarfunc", 25 );
	}
}
