/*
 * Plays the intro screen: the background and logo fade in from black, the logo is hidden, a check
 * button shows during a web request, and the menu buttons are shown once it returns.
 */
using UnityEngine;
using System.Collections;

[System.Serializable] 
public class Menu  : MonoBehaviour 
{
	public GameObject fondo;
	public GameObject Patlogo;
	public Color lerpedColor = Color.black;
	public Color lerpedlogo = Color.black;
	public SpriteRenderer sprite1;
	public SpriteRenderer sprite2;
	public AudioClip audiocheokOk;
	public GameObject checkbutton;
	public GameObject botones;
	
	string url;
	public virtual void Start () {
		checkbutton.active= false;
		botones.active = false;
		
		sprite1 = (SpriteRenderer)fondo.GetComponent( typeof( SpriteRenderer ) );
		sprite2 = (SpriteRenderer)Patlogo.GetComponent( typeof( SpriteRenderer ) );
	
		
		sprite2.color=Color.black;
		sprite1.color=Color.black;
		
		
		
		// Timeline: 5 seconds, sound and logo hidden, 2 seconds, check button shown, 3 seconds,
		// request, then 0.7 and 0.5 seconds before the buttons.
		StartCoroutine( Destroylogo() );
	
	}
	
	public virtual IEnumerator Destroylogo(){
		
		yield return new WaitForSeconds(5);
		GetComponent<AudioSource>().Play();
		sprite1.color=Color.yellow;
		sprite2.color=Color.yellow;
		sprite2.enabled=false;
		
		yield return new WaitForSeconds(2);
		checkbutton.active= true;
		StartCoroutine( chekurl() );
	}
	
	
	public virtual IEnumerator chekurl(){
		
		yield return new	WaitForSeconds(3);
		// The random query value makes each request URL different, so cached responses are not
		// reused.
		url = "http://www.studio.example/Zombies/Chek.txt?t="+Random.value;
	
     	var www = new WWW (url);
   	    yield return www;                                           
       	Debug.Log("version En Web"+www.text);
       

        // The response text is only logged; the buttons are shown whatever it holds.
        Debug.Log ("Ok Version actual");
        checkbutton.GetComponent<AudioSource>().clip = audiocheokOk;
		checkbutton.GetComponent<AudioSource>().Play();
		yield return new WaitForSeconds(0.7f);
		checkbutton.active= false;
		yield return new WaitForSeconds(0.5f);
		botones.active=true;
	}
	
	public virtual void Update () {
	
		// These colors are set every frame from Time.time: the background reaches white at about
		// 8.3 seconds (1/0.12) and the logo at 5 seconds.
		sprite1.color = lerpedColor;
		sprite2.color = lerpedlogo;
		lerpedColor = Color.Lerp(Color.black,Color.white, Time.time * 0.12f);
		lerpedlogo = Color.Lerp(Color.black,Color.white, Time.time * 0.2f);
	}
}
