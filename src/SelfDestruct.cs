/*
 * Destroys this object once lifeTime, counted down each frame, reaches zero.
 */
using UnityEngine;



public class SelfDestruct : MonoBehaviour
{
    public float lifeTime = 5f;
    void Update()
    {
        lifeTime -= Time.deltaTime;
        if (lifeTime <= 0)
        {
            Destroy(gameObject);
        }
    }
}
