/*
 * Per-worm component that adds itself to the shared statistics dictionary under its instance id in
 * Start and removes itself in OnDestroy; the camera and drag scripts iterate that dictionary.
 * Start also randomizes head and body scale and tint and attaches the saved hat and face, and each
 * frame the body sprite is flipped so it stays upright. Visibility changes are reported to
 * ScreenIndicator, and Die replaces the worm with a death prefab that carries on its motion, then
 * destroys the parent object.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

[RequireComponent(typeof(KillType))]
public class Worm : MonoBehaviour {
	public GameObject AttachmentPointHat;
	public GameObject Hat;
	public GameObject AttachmentPointFace;
	public GameObject Face;
	
	public GameObject Head;
	public GameObject Body;
	public GameObject Tail;
	public GameObject Parent;
	public Rigidbody2D ParentRigidbody;
	/// <summary>
	/// Read by the drag and pinch gestures, which skip this worm when it is false.
	/// </summary>
	public bool MovementEnabled = true;
	public Vector3 BodyRotation;
	private Vector3 BodyScale;

	private Scripts scripts;

	private GameObject scriptObject;

	public AudioClip AudioClipCollision;
	private AudioSource audio;

	public GameObject HatPrefab;
	public GameObject FacePrefab;

	public bool IsDead { get; set; }

	// Use this for initialization
	void Awake() {
		audio = GetComponent<AudioSource>();
	}

	void Start () {
		scripts = GameObject.Find("Scripts").GetComponent<Scripts>();
		scripts.statistics.wormsDictionary.Add(GetInstanceID(), gameObject.GetComponent<Worm>());
		scriptObject = GameObject.Find ("Scripts");

		// Sets depth to 0 so every worm sits on the same plane.
		transform.position = new Vector3 (transform.position.x, transform.position.y, 0);
	
		this.UpdateCosmetics ();
		// One random value widens the head and, halved, thickens the body, so larger heads get
		// thicker bodies.
		float headScaleRandom = Random.Range (0f, 0.2f);
		Head.gameObject.transform.localScale += new Vector3 (headScaleRandom, Random.Range (0f, 0.05f), 1);
		Body.gameObject.transform.localScale += new Vector3 (Random.Range (0f, 0.1f), headScaleRandom / 2, 1);

		// Roughly equal thirds: keep the prefab colors, tint head and tail light yellow, or tint
		// them light pink.
		float wormColor = Random.value;
		if (wormColor > 0.66f)
		{
		}
		else if (wormColor > 0.33f)
		{
			Head.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 0.68f);
			Tail.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 0.68f);
		}
		else
		{
			Head.GetComponent<SpriteRenderer>().color = new Color(1f, 0.7f, 0.7f);
			Tail.GetComponent<SpriteRenderer>().color = new Color(1f, 0.7f, 0.7f);
		}

		BodyScale = Body.transform.localScale;
	
		IsDead = false;
	}

	public void UpdateCosmetics()
	{
		string name = PlayerPrefs.GetString (CosmeticsManager.CosmeticsType.hat.ToString ());
		// If the saved name loads nothing, the prefab already assigned is kept and instantiated
		// again.
		HatPrefab = Resources.Load(name) as GameObject ?? HatPrefab;
		if (HatPrefab)
		{
			if (Hat) Destroy(Hat);
			// Parented to the attachment point so the item moves with the worm.
			Hat = Instantiate(HatPrefab, AttachmentPointHat.transform.position, Quaternion.identity) as GameObject;
			Hat.transform.parent = AttachmentPointHat.transform;
			Hat.GetComponent<CosmeticItemDescription>().ApplyPosition();
		}

		name = PlayerPrefs.GetString (CosmeticsManager.CosmeticsType.face.ToString ());
		FacePrefab = Resources.Load(name) as GameObject ?? FacePrefab;
		if (FacePrefab)
		{
			if (Face) Destroy(Face);
			Face = Instantiate(FacePrefab, AttachmentPointFace.transform.position, Quaternion.identity) as GameObject;
			Face.transform.parent = AttachmentPointFace.transform;
			Face.GetComponent<CosmeticItemDescription>().ApplyPosition();
		}
	}

	public void Die(Transform cause) {
		// DeathBy is nullable; with no value, or with no Scripts object found, no death prefab is
		// spawned.
		DeathBy? deathBy = cause.GetComponent<KillType>().DeathBy;
		GameObject deathByObject = null;
		if (deathBy != null && scriptObject) {
			deathByObject = scriptObject.GetComponent<DeathType>().GetDeathByPrefab(deathBy.Value);
		}

		//change the tag to differentiate from Checkpoint1 worms
		cause.gameObject.tag = "PlayerWormDead";

		if (deathByObject != null) {
			// Spawned 2 units further along z and given the worm's velocity, spin and rotations,
			// so the corpse carries on the motion.
			GameObject deathWorm = Instantiate(deathByObject, transform.position + new Vector3(0, 0, 2), Quaternion.identity) as GameObject;
			deathWorm.GetComponent<Rigidbody2D>().velocity = ParentRigidbody.velocity;
			deathWorm.GetComponent<Rigidbody2D>().angularVelocity = ParentRigidbody.angularVelocity;
			deathWorm.transform.rotation = Parent.transform.rotation;
			deathWorm.transform.FindChild("Body").transform.rotation = Body.transform.rotation;
		}
		// Destroys the whole parent worm, which also triggers OnDestroy here and removes the
		// dictionary entry.
		DestroyObject(transform.parent.gameObject);
	}

	public void Kill(Transform cause) {

	}

	void OnBecameVisible() 
	{
		// scriptObject is only set in Start, so visibility events before Start are ignored.
		if(scriptObject != null)
		{
			scriptObject.GetComponent<ScreenIndicator>().removeWorm(this.gameObject);
		}
	}
	
	void OnBecameInvisible() 
	{
		if(scriptObject != null)
		{
			scriptObject.GetComponent<ScreenIndicator>().addWorm(this.gameObject);
		}
	}

	void OnDestroy()
	{
		// A null scriptObject means Start never ran, so nothing was registered.
		if(scriptObject != null)
		{
			scripts.statistics.wormsDictionary.Remove(GetInstanceID());		//been declare in OnDestroy since the Parent's GameObject does not bubble this function
			scriptObject.GetComponent<ScreenIndicator>().removeWorm(this.gameObject);	//Note: Called also when destroying the Checkpoint1's worm parent
		}
	}

	void Update(){
		// Angles in (90, 270] mean the body faces left, and a negative y scale flips the sprite so
		// it is not upside down; for example, 180 gives y = -|y| and 45 gives +|y|.
		if((Body.transform.eulerAngles.z > 90 && 
		    Body.transform.eulerAngles.z <= 270))
		{
			BodyRotation.x = Body.transform.localScale.x;
			BodyRotation.y = -Mathf.Abs(Body.transform.localScale.y);
			BodyRotation.z = Body.transform.localScale.z;
			
			Body.transform.localScale = BodyRotation;
		}
		else
		{
			BodyRotation.x = Body.transform.localScale.x;
			BodyRotation.y = Mathf.Abs(Body.transform.localScale.y);
			BodyRotation.z = Body.transform.localScale.z;
			
			Body.transform.localScale = BodyRotation;
		}
		
	}
	public void hideAndDisable(){
		// Only the sprite renderer is turned off.
		this.gameObject.GetComponent<SpriteRenderer> ().enabled = false;
	}

	void OnCollisionEnter2D(Collision2D info) {
		// Plays the collision sound only for impacts with a relative speed above 5.
		if (info.relativeVelocity.magnitude > 5) {
			audio.PlayOneShot(AudioClipCollision);
		}
	}
}
