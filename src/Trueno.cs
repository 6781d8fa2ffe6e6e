/*
 * Plays random lightning strikes. A repeating RandomThunder coroutine waits a delay drawn from
 * Times, then runs Tunder, which flashes luz and thunderobject twice while a random clip from
 * Truenos plays. Update also fades luz.intensity toward zero each frame.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Trueno : MonoBehaviour
{
    public GameObject thunderobject;
    public AudioClip[] Truenos;
    public int[] Times;
    public int timerandom = 0;
    public Light luz;
    private float smooth = 2;

    public virtual IEnumerator Tunder()
    {
        luz.enabled = true;
        luz.intensity = 8;
		// Truenos and Times must be non-empty. Random.Range with ints excludes the upper bound, so
		// every index can be picked.
		GetComponent<AudioSource>().clip = Truenos[Random.Range(0,Truenos.Length)];
		GetComponent<AudioSource>().Play();
        thunderobject.SetActive(true);
        yield return new WaitForSeconds(0.04f);
        luz.enabled = false;
        thunderobject.SetActive(false);
        yield return new WaitForSeconds(0.04f);
        luz.intensity = 8;
        luz.enabled = true;
        thunderobject.SetActive(true);
        yield return new WaitForSeconds(0.6f);
        luz.enabled = false;
        thunderobject.SetActive(false);
    }

	public virtual void Start()
	{
		 thunderobject.SetActive(false);
	     timerandom = Times[Random.Range(0,Times.Length)];
	}

    public virtual IEnumerator RandomThunder(int delay)
    {
        yield return new WaitForSeconds(delay);
        StartCoroutine(Tunder());
        timerandom = Times[Random.Range(0,Times.Length)];
        StopCoroutine("RandomThunder");
        StartCoroutine("RandomThunder" , timerandom);
    }

    public virtual void Update()
    {
        StartCoroutine("RandomThunder" , timerandom);
        if(luz.intensity > 0)
           luz.intensity = Mathf.Lerp(luz.intensity, 0, smooth * Time.deltaTime);
    }
}
