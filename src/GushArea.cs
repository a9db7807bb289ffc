/*
 * Pushes rigidbodies in its trigger along this object's up axis with strength Force on every
 * physics step they stay. For PlayerWorm children the force goes to the parent's Rigidbody2D, and
 * only while Facing is non-zero; the push direction always comes from transform.up.
 */
using UnityEngine;

public class GushArea : MonoBehaviour
{	
	public Vector2 Facing; // on this object
	public float Force;

	void OnTriggerStay2D(Collider2D other)
	{

		if(other != null && other.transform != null)
		{
			if(other.transform.parent != null && other.transform.parent.tag == "PlayerWorm")
			{	
				if(Facing.normalized != Vector2.zero)
				{
					Vector2 OrientationAndForce = new Vector2(transform.up.x, transform.up.y);
					other.transform.parent.GetComponent<Rigidbody2D>().AddForce(OrientationAndForce*Force);
				}
			}
			else if(other.GetComponent<Rigidbody2D>() != null)
			{
				Vector2 OrientationAndForce = new Vector2(transform.up.x, transform.up.y);
				other.GetComponent<Rigidbody2D>().AddForce(OrientationAndForce*Force);
			}
		}
	}
}
