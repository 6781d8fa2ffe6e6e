/*
 * Makes this object a child of any trigger tagged Plataforma it enters, so it moves with the
 * platform, and detaches it on exit.
 */
using UnityEngine;

[System.Serializable] 
public class PlataformaChild : MonoBehaviour 
{
	//	Structure functions///////////////
		
	public virtual void OnTriggerEnter ( Collider other )	{
		if( other.tag == "Plataforma" )	{
			gameObject.transform.parent = other.transform;
			Debug.Log( "Subido" );
		}
	}
	
	
	public virtual void OnTriggerExit ( Collider other )	{
		if( other.tag == "Plataforma" )	{
			gameObject.transform.parent = null;
			Debug.Log( "Bajado" );
		}
	}
	
}
