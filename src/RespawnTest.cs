/*
 * Shows a simplified respawn screen while respawnbool is set: player and monster name lists and a
 * Respawn button, with no role choice or count limits. Update starts ActualizarLista every frame
 * while the flag holds, and each run refreshes the tagged arrays one second later. Pressing
 * Respawn makes the same Manager, PlayerInGame and InRoomChat handoff calls, then clears the flag
 * and disables this object's Camera.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class RespawnTest : MonoBehaviour
{
    public GUIStyle fontb;
    /// <summary>
    /// Gates both the GUI and the refreshes; only the Respawn button clears it here.
    /// </summary>
    public bool respawnbool;
    public Texture2D botgui;
    public GUIStyle fontlistaUp;
    public GUIStyle fontlista;
    public GameObject[] players;
    public GameObject[] monster;
    public GUISkin skinlist;

    public virtual void Awake()
    {
        // Sized from the screen width: on a 1920-wide screen, fontb and fontlista become 38 and
        // fontlistaUp 26.
        fontb.fontSize = Screen.width * 2 / 100;
        fontlistaUp.fontSize = (int)(Screen.width * 1.4f / 100);
        fontlista.fontSize = Screen.width * 2 / 100;
    }

    public virtual void Update()
    {
        if(respawnbool)
            StartCoroutine("ActualizarLista", 1);
            
    }

    public virtual void OnGUI()
    {
        if (respawnbool)
        {
            GUI.skin = skinlist;
            GUI.Box(new Rect((Screen.width) * 58.1f / 100, Screen.height * 2 / 100, Screen.width * 18 / 100, Screen.height * 63 / 100), string.Empty);
            GUI.Box(new Rect(Screen.width * 78 / 100, Screen.height * 2 / 100, Screen.width * 18 / 100, Screen.height * 30 / 100), string.Empty);
            GUI.Label(new Rect(Screen.width * 62 / 100, Screen.height * 4 / 100, Screen.width * 10 / 100, Screen.height * 5 / 100), "Players", fontlistaUp);
            GUI.Label(new Rect(Screen.width * 82 / 100, Screen.height * 4 / 100, Screen.width * 10 / 100, Screen.height * 5 / 100), "Monster", fontlistaUp);
            for (int i=0; i < players.Length; i++)
                GUI.Label(new Rect(Screen.width * 62 / 100, Screen.height * 4.5f / 100 * i, Screen.width * 10 / 100, Screen.height * 12 / 100), players[i].name, fontlista);
            for (int k=0; k < monster.Length; k++)
                GUI.Label(new Rect(Screen.width * 82 / 100, Screen.height * 4.5f / 100 * k, Screen.width * 10 / 100, Screen.height * 12 / 100), monster[k].name, fontlista);
            // botgui is drawn before the button at a nearly matching spot, so the Respawn button
            // sits on top of it.
            GUI.Label(new Rect(Screen.width * 74.5f / 100, Screen.height * 75 / 100, Screen.width * 10 / 100, Screen.height * 10 / 100), botgui);
            if(GUI.Button(new Rect(Screen.width * 70 / 100, Screen.height * 74 / 100, Screen.width * 15.3f / 100, Screen.height * 5.2f / 100), "Respawn", fontb))
            {
                ((Manager)GameObject.Find("ManagerSet").GetComponent(typeof(Manager))).ActivaGUI();
                ((PlayerInGame)GameObject.Find("_Scripts").GetComponent(typeof(PlayerInGame))).InstantPlayer();
                ((InRoomChat)GameObject.Find("_Scripts").GetComponent(typeof(InRoomChat))).Delaynamed();
                ((Manager)GameObject.Find("ManagerSet").GetComponent(typeof(Manager))).Buscarcam();
                // Clearing the flag hides this screen from the next OnGUI and stops Update from
                // starting new refreshes.
                respawnbool = false;
                ((Camera)GetComponent(typeof(Camera))).enabled= false;
            }
        }
    }

    /// <summary>
    /// Waits delay seconds, then replaces both arrays with the objects carrying each tag at that
    /// moment.
    /// </summary>
    public virtual IEnumerator ActualizarLista(float delay)
    {
        yield return new WaitForSeconds(delay);
        if(GameObject.FindGameObjectsWithTag("Monster") != null)
            monster = GameObject.FindGameObjectsWithTag("Monster");
        if(GameObject.FindGameObjectsWithTag("Player") != null)
        {
            players = GameObject.FindGameObjectsWithTag("Player");
        }
        Debug.Log("ListaACtualziada");
        StopCoroutine("ActualizarLista");

    }
}
