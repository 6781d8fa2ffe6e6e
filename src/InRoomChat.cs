using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The room's chat: while visible and not on the menu it shows the latest lines, a field and a
/// Send button; a sent line reaches everyone in the room with the sender's name.
/// </summary>
[System.Serializable]
public class InRoomChat : MonoBehaviour {

	public bool IsVisible;
	public bool OnMenu = true;
	public List<string> messages = new List<string>();
	public PhotonView PV;

	private string inputLine = string.Empty;
	private const int shownLines = 6;

	public void Awake () {
		PV = (PhotonView) gameObject.GetComponent(typeof(PhotonView));
	}

	public void OnGUI () {
		if (!IsVisible || OnMenu) return;

		GUI.Box(new Rect(Screen.width*1/100, Screen.height*23/100, Screen.width*35/100, Screen.height*27/100), string.Empty);
		int first = System.Math.Max(0, messages.Count - shownLines);
		for (int i = first; i < messages.Count; i++)
			GUI.Label(new Rect(Screen.width*2/100, Screen.height*(24 + 4*(i - first))/100, Screen.width*33/100, Screen.height*4/100), messages[i]);

		inputLine = GUI.TextField(new Rect(Screen.width*1/100, Screen.height*51/100, Screen.width*26/100, Screen.height*5/100), inputLine, 60, null);
		if (GUI.Button(new Rect(Screen.width*28/100, Screen.height*51/100, Screen.width*8/100, Screen.height*5/100), "Send") && !string.IsNullOrEmpty(inputLine)) {
			PV.RPC("Chat", PhotonTargets.All, PhotonNetwork.playerName + ": " + inputLine);
			inputLine = string.Empty;
		}
	}

	[RPC]
	public void Chat (string newLine) {
		messages.Add(newLine);
	}

	//The own player's label takes the player's name, and every label starts naming its player
	public void Delaynamed () {
		foreach (PlayerName label in FindObjectsOfType(typeof(PlayerName))) {
			if (((PhotonView) label.transform.root.GetComponent(typeof(PhotonView))).isMine)
				label.playername = PhotonNetwork.playerName;
			label.StartCoroutine(label.NamedPlayer());
		}
	}

	//Clears the chat for the next room
	public void LeftGame () {
		messages.Clear();
		IsVisible = false;
		OnMenu = true;
	}
}
