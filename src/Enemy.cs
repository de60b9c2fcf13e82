/*
 * An enemy walks until it is hit, then plays its Death clip once; both clips live on its first
 * child's Animation. HitMe is guarded, so repeat hits, including one every frame once killByBlast
 * is set, change nothing; resumeAnimations restarts Walk at normal speed on every living enemy.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    public bool isHit, isHitInHead, isHitInBody, killByBlast;
    public int health = 1;

    void Start()
    {
        transform.GetChild(0).animation.Play("Walk");
    }

    void Update()
    {
        if (killByBlast) HitMe();
    }

    public void decreaseHealth() { health--; }
    public int GetHealth() { return health; }

    public void HitMe()
    {
        if (isHit) return;
        isHit = true;
        Animation model = transform.GetChild(0).animation;
        model.Stop();
        model.Play("Death");
    }

    public static void resumeAnimations()
    {
        foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
        {
            if (enemy.GetComponent<Enemy>().isHit) continue;
            Animation model = enemy.transform.GetChild(0).animation;
            model["Walk"].speed = 1;
            model.Play("Walk");
        }
    }
}
