/*
 * Spins the object 12 degrees about its local X axis each frame, after animation.
 */
using UnityEngine;

[System.Serializable]
public class testbonescript : MonoBehaviour
{
    public virtual void LateUpdate()
    {
        transform.Rotate(12, 0, 0);
    }
}
