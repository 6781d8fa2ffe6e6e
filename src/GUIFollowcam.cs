/*
 * Caches its Transform and resets its rotation to identity once, on Awake.
 */
using UnityEngine;

public class GUIFollowcam : MonoBehaviour {
	
	public Transform mitransform;
	

	public void Awake (){
		mitransform = (Transform) GetComponent(typeof(Transform));
		mitransform.rotation=Quaternion.identity;
	}
	
}
