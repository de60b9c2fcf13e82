/*
 * Spins this object about its local Z axis by -1.5 degrees each frame.
 */
using UnityEngine;

public class FireButtonRotationScript1 : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update ()
	{
        transform.Rotate(0, 0, -1.5f);
	}
}
