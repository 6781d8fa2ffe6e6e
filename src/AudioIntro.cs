/*
 * Keeps this audio object alive across scene loads, destroying it unless it is the object found as
 * AudioStart.
 */
using UnityEngine;

public class AudioIntro : MonoBehaviour {
	
	public GameObject nothis;
	
	public void Awake (){
		DontDestroyOnLoad(gameObject);
		nothis = GameObject.Find("AudioStart");
		chekother();
	}					
	
	public void chekother (){
		
		if (nothis != gameObject) Destroy(gameObject);
	}
}
