/*
 * Runs the shared match countdown. The client that owns PV lowers tiempo each frame, and Photon
 * streams the value to the others through OnPhotonSerializeView. Update splits tiempo into
 * zero-padded minutes and seconds that OnGUI prints at the top of the screen. When tiempo reaches
 * zero, Update calls Manager.startcount once and latches terminado to show the loss message.
 */
using UnityEngine;

[System.Serializable]
public class Temporizador : MonoBehaviour
{
    public float tiempo;
    public float segundos;
    public int minutos;
    public string text;
    public string text2;
    public GUIStyle fontnegra;
    public GUIStyle fontnegra2;
    public PhotonView PV;
    public bool contando;
    public bool terminado;

    public virtual void Awake()
    {
        contando = true;
        // 800 seconds shows as 13:20 at start.
        tiempo = 800;
        fontnegra.fontSize = Screen.height * 2 / 100;
        fontnegra2.fontSize = Screen.height * 4 / 100;
        PV = (PhotonView)gameObject.GetComponent(typeof(PhotonView));
    }

    public virtual void OnGUI()
    {
        if(contando)
        {
            if(segundos >= 10)
                GUI.Label(new Rect(Screen.width * 46.6f / 100, Screen.height * 0.4f / 100, 100, 30), "Game ends in " + text2 + ":" + segundos, fontnegra);
            if(segundos < 10)
                GUI.Label(new Rect(Screen.width * 46.6f / 100, Screen.height * 0.4f / 100, 100, 30), "Game ends in " + text2 + ":" + text, fontnegra);
            if(terminado)
                GUI.Label(new Rect(Screen.width * 46.6f / 100, Screen.height * 40 / 100, 100, 30), "players has lost the game", fontnegra2);
        }
    }

    public virtual void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if(stream.isWriting)
            stream.SendNext(tiempo);
        else
            tiempo = (float)stream.ReceiveNext();
    }

    public virtual void Update()
    {
        // terminado latches, so startcount fires once, on the first frame tiempo is at or below
        // zero.
        if(tiempo <= 0 && contando && !terminado)
        {
            ((Manager)GameObject.Find("ManagerSet").GetComponent(typeof(Manager))).startcount();
            terminado = true;
        }
        if(contando)
        {
            // Only the owner counts down, and it stops once tiempo is no longer positive.
            if(PV.isMine && tiempo > 0)
                tiempo -= Time.deltaTime;
            int min = (int)(tiempo / 60);
            int seg = (int)(tiempo % 60);
            segundos = seg;
            minutos = min;
            // Seconds under 10 get a leading zero; each frame's text holds that frame's seconds.
            text = seg < 10 ? "0" : string.Empty;
            text = text + seg;
        }

        // Minutes under 10 get a leading zero, so 9 shows as "09" and 13 as "13".
        text2 = minutos < 10 ? "0" : string.Empty;
        text2 = text2 + minutos;
    }
}
