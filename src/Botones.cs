/*
 * Handles a menu button click. It plays the button's sound, waits one second, then loads Lobby,
 * quits or opens the policy page for each flag that is set.
 */
using UnityEngine;
using System.Collections;

public class Botones : MonoBehaviour {
	
	public bool start;
	public bool exit;
	public bool policy;

	public IEnumerator OnMouseDown (){
		GetComponent<AudioSource>().Play();
		
		
		if(start){
			yield return new WaitForSeconds(1);
			Application.LoadLevel("Lobby");
		}
		
		if(exit){
			yield return new WaitForSeconds(1);
			Application.Quit();
		}
		
		if(policy){
			yield return new WaitForSeconds(1);
			Application.OpenURL("http://www.studio.example/privacy.html");
		}
}
	
}
