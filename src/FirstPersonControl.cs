using UnityEngine;
using System.Collections;

/// <summary>
/// Moves the own player with the move stick and turns it with the turn stick while controlable;
/// a double tap on the turn stick jumps. OnEndGame is the player's death.
/// </summary>
[System.Serializable]
public class FirstPersonControl : MonoBehaviour {

	public bool controlable;
	public Joystick moveJoystick;
	public Joystick rotateJoystick;
	public GameObject miplayerANi;
	public float speed = 4;
	public float rotationSpeed = 90;
	public float jumpSpeed = 5;
	public float gravity = 15;

	private bool jumping;
	private float velocityY;
	private float groundY;

	public void Update () {
		if (jumping) {
			velocityY -= gravity * Time.deltaTime;
			var pos = transform.position;
			pos.y += velocityY * Time.deltaTime;
			if (pos.y <= groundY) {
				//Landed
				pos.y = groundY;
				jumping = false;
				moveJoystick.corriendobol = false;
				miplayerANi.GetComponent<Aniestados>().JumpToIdle();
			}
			transform.position = pos;
		}
		if (!controlable) return;

		transform.Rotate(0, rotateJoystick.position.x * rotationSpeed * Time.deltaTime, 0);
		transform.position += transform.TransformDirection(new Vector3(moveJoystick.position.x, 0, moveJoystick.position.y)) * speed * Time.deltaTime;
		if (rotateJoystick.tapCount == 2 && !jumping) {
			jumping = true;
			groundY = transform.position.y;
			velocityY = jumpSpeed;
			miplayerANi.GetComponent<Aniestados>()._characterState = CharacterState._Jump;
		}
	}

	//Death: controls off, the death clip, then the respawn panel, and the player leaves the room
	public IEnumerator OnEndGame () {
		controlable = false;
		var ani = miplayerANi.GetComponent<Aniestados>();
		ani._characterState = CharacterState._Dead;
		yield return new WaitForSeconds(ani.Player_Dead.length);

		((Manager)GameObject.Find("ManagerSet").GetComponent(typeof(Manager))).DesActivaGUI();
		var respawn = (RespawnTest)GameObject.Find("RespawnCamera").GetComponent(typeof(RespawnTest));
		respawn.respawnbool = true;
		((Camera)respawn.GetComponent(typeof(Camera))).enabled = true;
		PhotonNetwork.Destroy(gameObject);
	}
}
