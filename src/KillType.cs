/*
 * Holds one DeathBy value, set in the inspector, for other scripts to read.
 */
using UnityEngine;

public class KillType : MonoBehaviour {
    public DeathBy DeathBy;
}
