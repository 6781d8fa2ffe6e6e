/*
 * Sets playback speeds for three named clips on the attached Animation and provides one call per
 * state that cross-fades to that clip.
 */
using UnityEngine;

[System.Serializable]
public class Rake_Ani : MonoBehaviour
{
    private AnimationClip Dr_Idle;
    private AnimationClip Dr_Attack;
    private AnimationClip Dr_Walk;

    public virtual void Start()
    {
        // Idle plays at 2x and attack at 8.2x normal speed; each clip name must exist on the
        // Animation.
        GetComponent<Animation>()["Dr_Idle"].speed = 2.0f;
        GetComponent<Animation>()["Dr_Attack"].speed = 8.2f;
        GetComponent<Animation>()["Dr_Walk"].speed = 1.0f;
    }

    public virtual void Runani()
    {
        GetComponent<Animation>().CrossFade("Dr_Walk");
    }

    public virtual void Idleani()
    {
        GetComponent<Animation>().CrossFade("Dr_Idle");
    }

    public virtual void Attackani()
    {
        GetComponent<Animation>().CrossFade("Dr_Attack");
    }
}
