/*
 * Each physics step a PlayerWorm-tagged collider's parent stays in this trigger, pulls its
 * rigidbody toward this object while enabled.
 */
using UnityEngine;



public class Gravity : MonoBehaviour
{
    public bool enable = true;
  public float maxGravity;
  public Sprite closed;
  public Sprite open;
    void OnTriggerStay2D(Collider2D other)
    {
        if (other.transform != null && other.transform.parent != null)
        {
            if (other.transform.parent.tag == "PlayerWorm" && enable)
            {
                float dist = Vector3.Distance( other.transform.parent.transform.position, transform.position);
                Vector3 dir = transform.position - other.transform.parent.transform.position;

                
                // Pull is maxGravity/2 divided by distance, capped at maxGravity: with maxGravity
                // 10, distance 2 gives 2.5, distance 0.25 is clamped to 10.
                Vector3 force = Vector3.ClampMagnitude(dir.normalized * (maxGravity/2 / dist), maxGravity);
                other.transform.parent.gameObject.GetComponent<Rigidbody2D>().AddForce(force);
            }
        }
    }

    void Update()
    {
        
    }
}
