/*
 * Wakes with the static candamage flag on, tiempo at 60 and the font at 4% of screen height.
 */
using UnityEngine;

[System.Serializable]
public class Reloj : MonoBehaviour
{
    public GUIStyle fontnegra;
    public float tiempo;
    public float segundos;
    public int minutos;
    public PhotonView PV;
    public bool contando = true;
    public Transform enemigo;
    public string text;
    public string text2;
    public GameObject doorhumans;
    public GameObject doormonster;
    public static bool candamage;
    
    public virtual void Awake()
    {
        candamage = true;
        tiempo = 60;
        fontnegra.fontSize = Screen.height * 4 / 100;
        PV = (PhotonView)gameObject.GetComponent(typeof(PhotonView));
        // Only the master client spawns the enemy, and only when no Drslender-tagged object
        // exists; PhotonNetwork.Instantiate creates the prefab named by enemigo on every client in
        // the room.
        if(PhotonNetwork.isMasterClient && !GameObject.FindWithTag("Drslender"))
            PhotonNetwork.Instantiate(enemigo.name, transform.position, Quaternion.identity, 0, null);
    }
}
