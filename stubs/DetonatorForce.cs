// Stand-in for the Detonator explosion pack's force component: an effect that holds the power and
// radius the game gives its explosion. Nothing is simulated.
using UnityEngine;

public class DetonatorForce : MonoBehaviour
{
    public float power, radius;
}
