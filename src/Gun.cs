/*
 * Holds the damage per hit of one gun, set by the scene.
 */
using UnityEngine;

public class Gun : MonoBehaviour {

    public float damage;
}
