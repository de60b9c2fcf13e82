/*
 * Flies a bullet toward the given enemy collider. On arrival it kills that collider's parent
 * Enemy, ends slow motion, restarts the living enemies' walk and removes itself, then either ends
 * the mission or re-enables firing through FPS.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public float speed = 10; // slow motion
    private GameObject target;

    public void setTargetObject(GameObject enemyCollider) { target = enemyCollider; }
    public void showCamera() { transform.GetChild(0).gameObject.SetActive(true); }

    void Update()
    {
        Vector3 way = target.transform.position - transform.position;
        // At speed 10 and a 0.02 s frame the bullet moves 0.2 a step; once the target is within
        // that distance, the bullet snaps onto it.
        if (way.magnitude > speed * Time.deltaTime)
        {
            transform.position += way.normalized * speed * Time.deltaTime;
            return;
        }
        transform.position = target.transform.position;
        target.transform.parent.GetComponent<Enemy>().HitMe();
        GameConstants.isSlowMotionBullet = false;
        Enemy.resumeAnimations();
        Destroy(gameObject);
        FPS fps = (FPS)FindObjectOfType(typeof(FPS));
        if (fps.isGameEnd) fps.MissionSuccessfull();
        else fps.SetFireEnable(true);
    }
}
