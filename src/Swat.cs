/*
 * Kills a police man only once: it turns off his Animator and leaves his Rigidbody to physics.
 */
using UnityEngine;

public class Swat : MonoBehaviour
{
    private bool isDead;

    public void HitMePolice()
    {
        if (isDead) return;
        isDead = true;
        GetComponent<Animator>().enabled = false;
        rigidbody.isKinematic = false;
    }
}
