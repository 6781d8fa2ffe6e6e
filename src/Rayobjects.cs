/*
 * Turns a single-finger tap into a pickup: when the touch ends, it casts a ray from camara through
 * the touch point, reaching at most 4.2 units.
 */
using UnityEngine;

[System.Serializable]
public class Rayobjects : MonoBehaviour
{
    public Camera camara;

    public virtual void Update()
    {
        // Two or more touches are ignored; a Doc-tagged hit adds 100 to Manager.score and sends
        // Enviar to that object.
        if(Input.touchCount==1)
        {
            Ray ray = camara.ScreenPointToRay(Input.touches[0].position);
            Touch touch = Input.touches[0];
            RaycastHit impacto = new RaycastHit();
            if(touch.phase == TouchPhase.Ended && Physics.Raycast(ray,out impacto,4.2f))
            {
                if(impacto.transform.tag == "Doc")
                {
                    Manager.score += 100;
                    GetComponent<AudioSource>().Play();
                    impacto.transform.gameObject.SendMessage("Enviar");
                }
            }
        }
    }
}
