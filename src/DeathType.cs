/*
 * Maps death causes to prefabs assigned in the inspector. Awake rebuilds the static table from
 * this instance's four fields, so the last DeathType to wake defines the shared lookup.
 */
using UnityEngine;
using System.Collections.Generic;

public class DeathType : MonoBehaviour {
    public static IDictionary<DeathBy, GameObject> DeathByPrefabObjects;
    public GameObject DeathByAcid;
    public GameObject DeathByBurn;
    public GameObject DeathByCold;
    public GameObject DeathByCrush;

    void Awake() {
        DeathByPrefabObjects = new Dictionary<DeathBy, GameObject>();
        DeathByPrefabObjects.Add(DeathBy.Acid, DeathByAcid);
        DeathByPrefabObjects.Add(DeathBy.Burn, DeathByBurn);
        DeathByPrefabObjects.Add(DeathBy.Cold, DeathByCold);
        DeathByPrefabObjects.Add(DeathBy.Crush, DeathByCrush);
    }

    public GameObject GetDeathByPrefab(DeathBy cause) {
        // A cause that is not one of the four keys throws KeyNotFoundException; an unassigned
        // field returns null.
        return DeathByPrefabObjects[cause];
    }
}
