/*
 * Shows a full-screen blood overlay. Dps_1 starts a fade-in that Update applies each frame until
 * alpha passes 0.7, and then the overlay fades back out.
 */
using UnityEngine;

public class Blood_GUI : MonoBehaviour {
	
	public GUITexture gui;
	private Rect defaultRect;
	
	public float Color_base;
	
	public bool sangrando;
	
	// Use this for initialization
	public  void Start (){
		// On se premunit de toute eventualité
		gui = (GUITexture) GetComponent(typeof(GUITexture));
		// This replaces whatever the own-component lookup found with the texture on the object
		// named GUI_Blood.
		gui = GameObject.Find("GUI_Blood").GetComponent<GUITexture>();
		
		//alpha 0
		var color = gui.color;
		color.a = 0;
		gui.color = color;
		
		
		
		defaultRect = gui.pixelInset;
		defaultRect.x += transform.position.x * Screen.width;
		defaultRect.y += transform.position.y * Screen.height;
		
		//size
		var inset = gui.pixelInset;
		// Sized 20% larger than the screen, so a 1000 px wide screen gives a 1200 px wide overlay.
		inset.width = Screen.width+(Screen.width*20/100);
		inset.height = Screen.height+(Screen.height*20/100);
		gui.pixelInset = inset;
		
		
	}
	
	public  void Dps_1 (){
		sangrando = true;
	}
	
	public  void Update () {
		//visibilidad
		if (gui.color.a > 0.7f){
			// The check runs before the step below, so alpha can overshoot 0.7 by up to 0.1 before
			// the fade-out starts at 0.03 per frame.
			sangrando = false;
		}
		
		//Primero 
		if (sangrando){
			var color = gui.color;
			color.a += 0.1f;
			gui.color = color;
		}
		 
		if (gui.color.a >0 && !sangrando){
			//desaparece
			var color = gui.color;
			color.a -= 0.03f;
			gui.color = color;
		}
		
		// A fade-out step that takes alpha below zero is reset to Color_base.
		if (gui.color.a <0){
			var color = gui.color;
			color.a = Color_base;
			gui.color = color;
		}
	}
	
}
