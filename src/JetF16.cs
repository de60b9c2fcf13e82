using UnityEngine;

public class JetF16 : MonoBehaviour
{
    public int hits = 3;

    // True for the hit that brings the jet down.
    public bool DoDamage()
    {
        if (hits <= 0 || --hits > 0) return false;
        gameObject.SetActive(false);
        return true;
    }
}
