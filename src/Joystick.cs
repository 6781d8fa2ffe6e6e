using UnityEngine;
using System.Collections;

/// <summary>
/// A touch stick: a zone on screen (its GUITexture) that reads the finger held on it as a position
/// from -1 to 1 on each axis, inside guiBoundary. The move stick also runs and idles the model.
/// </summary>
[System.Serializable]
public class Joystick : MonoBehaviour {

	public static bool AniRun;
	public static bool AniIdle = true;

	//Running flag: set while the move stick runs the player
	public bool corriendobol;
	public bool movestick;
	public Vector2 position;
	public int tapCount;
	public Boundary guiBoundary;
	public GUITexture gui;
	public GameObject miplayerANi;
	public FirstPersonControl player;

	public void Awake () {
		gui = (GUITexture) GetComponent(typeof(GUITexture));

		//Resize the stick's zone to the screen: the move stick on the left, the turn stick on the right
		var inset = gui.pixelInset;
		inset.x = movestick ? Screen.width*4/100 : Screen.width*82/100;
		inset.y = Screen.height*8/100;
		inset.width = Screen.width*15/100;
		inset.height = Screen.width*15/100;
		gui.pixelInset = inset;
		guiBoundary.min = new Vector2(inset.x, inset.y);
		guiBoundary.max = new Vector2(inset.x + inset.width, inset.y + inset.height);
	}

	//Keeps the stick from running over the punch while it plays
	public IEnumerator PunchStop () {
		corriendobol = true;
		yield return new WaitForSeconds(0.7f);
		corriendobol = false;
	}

	public void Update () {
		if (!player.controlable) return;
		position = Vector2.zero;
		tapCount = 0;
		foreach (Touch touch in Input.touches) {
			if (touch.phase != TouchPhase.Ended && gui.HitTest(touch.position)) {
				var center = new Vector2((guiBoundary.min.x + guiBoundary.max.x) / 2, (guiBoundary.min.y + guiBoundary.max.y) / 2);
				position.x = Mathf.Clamp((touch.position.x - center.x) / (guiBoundary.max.x - center.x), -1, 1);
				position.y = Mathf.Clamp((touch.position.y - center.y) / (guiBoundary.max.y - center.y), -1, 1);
				if (touch.phase == TouchPhase.Began) tapCount = touch.tapCount;
			}
		}
		if (!movestick) return;

		var ani = miplayerANi.GetComponent<Aniestados>();
		bool pushed = position.magnitude > 0.1f;
		if (pushed && !corriendobol) {
			corriendobol = true;
			if (ani._characterState == CharacterState._Idle) ani._characterState = CharacterState._Run;
		}
		if (!pushed && corriendobol) {
			corriendobol = false;
			if (ani._characterState == CharacterState._Run) ani._characterState = CharacterState._Idle;
		}
		AniRun = corriendobol;
		AniIdle = !corriendobol;
	}
}
