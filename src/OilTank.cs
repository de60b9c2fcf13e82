/*
 * A barrel goes off on its second hit. DoDamage counts hits down, and the hit that reaches zero
 * hides the barrel and reports through FPS each enemy not yet hit, and each civilian and police
 * man whose Animator is still enabled, that stands within blastRadius.
 */
using UnityEngine;

public class OilTank : MonoBehaviour
{
    public int hits = 2;
    public float blastRadius = 10;

    // True for the hit that blows the barrel; its blast reaches the living around it.
    public bool DoDamage()
    {
        // With hits at 2, the first call leaves 1 and returns false, the second leaves 0 and
        // returns true, and any later call returns false at once.
        if (hits <= 0 || --hits > 0) return false;
        gameObject.SetActive(false);
        FPS fps = (FPS)FindObjectOfType(typeof(FPS));
        foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
            if (InBlast(enemy) && !enemy.GetComponent<Enemy>().isHit) fps.onBlast(enemy);
        foreach (GameObject civilian in GameObject.FindGameObjectsWithTag("PersonCollider"))
            if (InBlast(civilian) && civilian.GetComponent<Animator>().enabled) fps.OnBlastCivilian(civilian);
        foreach (GameObject policeMan in GameObject.FindGameObjectsWithTag("PoliceMan"))
            if (InBlast(policeMan) && policeMan.GetComponent<Animator>().enabled) fps.OnBlastPoliceMan(policeMan);
        return true;
    }

    private bool InBlast(GameObject target)
    {
        return Vector3.Distance(target.transform.position, transform.position) <= blastRadius;
    }
}
