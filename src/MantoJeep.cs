/*
 * Empty component: its Start and Update do nothing.
 */
using UnityEngine;

public class MantoJeep : MonoBehaviour {

	void Start () {
	}

	void Update () {
	
	}
}
