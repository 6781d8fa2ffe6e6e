/*
 * Draws a full-screen character-select and respawn menu with Unity's immediate-mode GUI, where
 * three buttons pick soldier, hunter or monster and a Respawn button enters the match. The chosen
 * role lives in the static SkinPlayer (1, 2 or 3), alongside three booleans that decide which skin
 * and mission text are drawn. Update launches ActualizarLista every frame, and each run refreshes
 * the Player- and Monster-tagged arrays one second later; OnGUI lists those arrays and checks them
 * against role limits. Respawn hands off to Manager, PlayerInGame and InRoomChat, hides the start
 * camera and deactivates this object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlayerRespawm : MonoBehaviour
{
    public GUIStyle fontb;
    public GUIStyle font1;
    public GUIStyle fontlista;
    public GUIStyle fonttextos;
    public GUIStyle fontlistaUp;
    public GUIStyle fontselectplay;
    /// <summary>
    /// Defaults to true to match SkinPlayer = 1 in Awake; the three role buttons keep exactly one
    /// of these flags set.
    /// </summary>
    public bool selsoldier = true;
    public bool selhunter;
    public bool selmonster;
    /// <summary>
    /// OnGUI reads Length on both arrays every frame, so they need a value before the first refresh
    /// lands one second in.
    /// </summary>
    public GameObject[] players;
    public GameObject[] monster;
    public static int SkinPlayer;
    public GUISkin skinhunter;
    public GUISkin skinsoldier;
    public GUISkin skinmonster;
    public GUISkin skinlist;
    public InRoomChat inroomchat;
    public Camera camarastart;
    /// <summary>
    /// Gates all drawing in OnGUI; only Respawn clears it.
    /// </summary>
    private bool Onmenu = true;
    /// <summary>
    /// Set by the Respawn button when a role is full and not cleared in this class, so once set the
    /// warning stays on screen.
    /// </summary>
    public bool MsnMonster;
    public bool MsnHumans;

    public virtual void Awake()
    {
        SkinPlayer = 1;
        // Requires a _Scripts object carrying InRoomChat; Respawn later writes to this reference.
        inroomchat = (InRoomChat)GameObject.Find("_Scripts").GetComponent(typeof(InRoomChat));
        // Font sizes scale with the screen. On 1920x1080, font1 is 1080*2.5/100 = 27, fontb 26,
        // fontlista 38 and fonttextos 19, with fractions dropped by the int cast or integer
        // division.
        font1.fontSize = (int)(Screen.height * 2.5f / 100);
        fontb.fontSize = (int)(Screen.width * 1.4f / 100);
        fontlista.fontSize = Screen.width * 2 / 100;
        fonttextos.fontSize = Screen.width * 1 / 100;
        fontlistaUp.fontSize = (int)(Screen.width * 1.4f / 100);
        fontselectplay.fontSize = (int)(Screen.width * 2.3f / 100);
    }

    /// <summary>
    /// Waits delay seconds, then replaces both arrays with the objects carrying the Monster and
    /// Player tags at that moment.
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

    public virtual void OnGUI()
    {
        if (Onmenu)
        {
            // Each role panel sets its own skin, draws the left 59% box and shows that role's
            // mission text.
            if (selsoldier)
            {
                GUI.skin = skinsoldier;
                GUI.Box(new Rect(0, 0, Screen.width * 59 / 100, Screen.height * 100 / 100), string.Empty);
                GUI.Label(new Rect(Screen.width * 12 / 100, Screen.height * 4 / 100, Screen.width * 10 / 100, Screen.height * 5 / 100), "Player Select", fontselectplay);
                GUI.Label(new Rect(Screen.width * 35 / 100, Screen.height * 73 / 100, Screen.width * 10 / 100, Screen.height * 5 / 100), "Your mission is get \n  the dr.slender´s documents \n and get away from the island", font1);
            }

            if (selhunter)
            {
                GUI.skin = skinhunter;
                GUI.Box(new Rect(0, 0, Screen.width * 59 / 100, Screen.height * 100 / 100), string.Empty);
                GUI.Label(new Rect(Screen.width * 12 / 100, Screen.height * 4 / 100, Screen.width * 10 / 100, Screen.height * 5 / 100), "Player Select", fontselectplay);
                GUI.Label(new Rect(Screen.width * 34 / 100, Screen.height * 19 / 100, Screen.width * 10 / 100, Screen.height * 5 / 100), "Your mission is get \n  the dr.slender´s documents \n and get away from the island", font1);
            }

            if (selmonster)
            {
                GUI.skin = skinmonster;
                GUI.Box(new Rect(0, 0, Screen.width * 59 / 100, Screen.height * 100 / 100), string.Empty);
                GUI.Label(new Rect(Screen.width * 12 / 100, Screen.height * 4 / 100, Screen.width * 10 / 100, Screen.height * 5 / 100), "Player Select", fontselectplay);
                GUI.Label(new Rect(Screen.width * 28 / 100, Screen.height * 80 / 100, Screen.width * 10 / 100, Screen.height * 5 / 100), "your mission is kill humans\n and prevent them from \n getting Dr.Slender's documents", font1);
            }

            // The players column spans roughly 58–76% of the width and the monster column 78–96%.
            GUI.skin = skinlist;
            GUI.Box(new Rect((Screen.width) * 58.1f / 100, Screen.height * 2 / 100, Screen.width * 18 / 100, Screen.height * 63 / 100), string.Empty);
            GUI.Box(new Rect(Screen.width * 78 / 100, Screen.height * 2 / 100, Screen.width * 18 / 100, Screen.height * 30 / 100), string.Empty);
            GUI.Label(new Rect(Screen.width * 62 / 100, Screen.height * 4 / 100, Screen.width * 10 / 100, Screen.height * 5 / 100), "Players", fontlistaUp);
            GUI.Label(new Rect(Screen.width * 82 / 100, Screen.height * 4 / 100, Screen.width * 10 / 100, Screen.height * 5 / 100), "Monster", fontlistaUp);
            if (MsnHumans)
                GUI.Label(new Rect(Screen.width * 69 / 100, Screen.height * 88 / 100, Screen.width * 10 / 100, Screen.height * 5 / 100), "There are many humans \n please play as the monster", font1);
            if (MsnMonster)
                GUI.Label(new Rect(Screen.width * 69 / 100, Screen.height * 88 / 100, Screen.width * 10 / 100, Screen.height * 5 / 100), "Only one monster per room\n please play as human", font1);
            // Row i starts at y = height*4.5%*i, so on a 1080 screen rows start at 0, 48.6 and
            // 97.2 pixels.
            for (int i=0; i < players.Length; i++)
                GUI.Label(new Rect(Screen.width * 62 / 100, Screen.height * 4.5f / 100 * i, Screen.width * 10 / 100, Screen.height * 24 / 100), players[i].name, fontlista);
            for (int k=0; k < monster.Length; k++)
                GUI.Label(new Rect(Screen.width * 82 / 100, Screen.height * 4.5f / 100 * k, Screen.width * 10 / 100, Screen.height * 24 / 100), monster[k].name, fontlista);

            // The three unlabeled buttons stack at 18.5%, 48% and 77% of the height. Each sets
            // SkinPlayer and the matching flag, then calls Stop before Play so the click sound
            // restarts from the beginning.
            if (GUI.Button(new Rect(Screen.width * 51.4f / 100, Screen.height * 18.5f / 100, Screen.width * 6 / 100, Screen.height * 14.5f / 100), string.Empty, fontlista))
            {
                SkinPlayer = 1;
                selsoldier = true;
                selhunter = false;
                selmonster = false;
                GetComponent<AudioSource>().Stop();
                GetComponent<AudioSource>().Play();
            }
            if (GUI.Button(new Rect(Screen.width * 51.4f / 100, Screen.height * 48 / 100, Screen.width * 6 / 100, Screen.height * 14.5f / 100), string.Empty, fontlista))
            {
                SkinPlayer = 2;
                selsoldier = false;
                selhunter = true;
                selmonster = false;
                GetComponent<AudioSource>().Stop();
                GetComponent<AudioSource>().Play();
            }
            if (GUI.Button(new Rect(Screen.width * 51.4f / 100, Screen.height * 77 / 100, Screen.width * 6 / 100, Screen.height * 14.5f / 100), string.Empty, fontlista))
            {
                SkinPlayer = 3;
                selsoldier = false;
                selhunter = false;
                selmonster = true;
                GetComponent<AudioSource>().Stop();
                GetComponent<AudioSource>().Play();
            }
            // Humans may spawn only while fewer than 9 Player-tagged objects exist, and the
            // monster only while none exists. The warnings are set only at exactly 9 humans or
            // exactly 1 monster, so with 10 players a human click neither warns nor spawns.
            if (GUI.Button(new Rect(Screen.width * 67 / 100, Screen.height * 81 / 100, Screen.width * 15.3f / 100, Screen.height * 5.2f / 100), "Respawn", fontb))
            {
                if((players.Length == 9 && SkinPlayer ==1 || players.Length == 9 && SkinPlayer ==2))
                    MsnHumans = true;
                if(monster.Length == 1 && SkinPlayer == 3)
                    MsnMonster = true;

                if(SkinPlayer == 1 || SkinPlayer == 2)
                {
                    if (players.Length < 9)
                        Respawn();
                }

                if(SkinPlayer == 3 && monster.Length == 0)
                    Respawn();

            }
        }
    }

    /// <summary>
    /// Runs the Manager and PlayerInGame handoff calls first, then clears the menu state and shows
    /// the chat. Deactivating this GameObject last halts its OnGUI, Update and running coroutines,
    /// so the menu vanishes and list refreshes stop.
    /// </summary>
    public virtual void Respawn()
    {
        ((Manager)GameObject.Find("ManagerSet").GetComponent(typeof(Manager))).ActivaGUI();
        ((PlayerInGame)GameObject.Find("_Scripts").GetComponent(typeof(PlayerInGame))).InstantPlayer();
        ((Manager)GameObject.Find("ManagerSet").GetComponent(typeof(Manager))).Buscarcam();
        ((PlayerInGame)GameObject.Find("_Scripts").GetComponent(typeof(PlayerInGame))).Onmenu = false;
        inroomchat.OnMenu = false;
        inroomchat.IsVisible = true;
        camarastart.enabled = false;
        Onmenu = false;
        inroomchat.Delaynamed();
        gameObject.active = false;
    }

    public virtual void Update()
    {
        // Starts a new delayed refresh every frame, so after the first second the arrays are
        // replaced about once per frame, each time with tags looked up one second after that run
        // began.
        StartCoroutine("ActualizarLista", 1);
    }
}
