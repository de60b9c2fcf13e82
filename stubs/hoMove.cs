// Stand-in for Simple Waypoint System's path mover: once StartMove is called, its object moves along
// its waypoints at its speed.
using UnityEngine;

public class hoMove : MonoBehaviour
{
    public Transform[] waypoints = new Transform[0];
    public float speed = 5;
    int next = -1;

    public void StartMove() { next = 0; }

    void Update()
    {
        if (next < 0 || next >= waypoints.Length) return;
        Vector3 way = waypoints[next].position - transform.position;
        if (way.magnitude <= speed * Time.deltaTime) transform.position = waypoints[next++].position;
        else transform.position += way.normalized * speed * Time.deltaTime;
    }
}
