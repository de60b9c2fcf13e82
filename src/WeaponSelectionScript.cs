/*
 * Holds the weapon type enum, whose only value is M16.
 */
using UnityEngine;

public class WeaponSelectionScript : MonoBehaviour
{
    public enum WeaponType { M16 }
}
