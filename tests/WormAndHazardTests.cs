/*
 * Each test builds a scene through Scene with a setup callback, then advances time with Host.Step
 * or Host.Run and asserts on the objects that result. Worms, acid, spikes, the Spikey shooter,
 * viruses, the beam shooter and persistent corpses are each checked through their timing,
 * collisions, spawned clones and effects on the Scripts statistics. Objects are made by Make from
 * component types, and prefabs are built with Host.Prefab.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WormAndHazardTests : Play
{
	/// <summary>
	/// Only objects tagged "Untagged" are searched, so a clone whose tag changes drops out of the
	/// count; the name must match exactly, including the "(Clone)" suffix.
	/// </summary>
	static int Count(string name) { return GameObject.FindGameObjectsWithTag("Untagged").Count(g => g.name == name); }

	static GameObject Trigger(string name, params System.Type[] types)
	{
		// One of the given types must be a Collider2D, or the next line's GetComponent returns
		// null and setting isTrigger throws.
		GameObject go = Make(name, types);
		go.GetComponent<Collider2D>().isTrigger = true;
		return go;
	}

	[Fact]
	public void AWormRegistersGetsItsLookFlipsWhenFacingLeftAndSoundsOnHardHits()
	{
		Worm[] worms = null;
		// Both worms[0] and worms[1] are used below, so this setup must yield at least two worms.
		Scene(3, () => worms = Worms(0, 0, 5, 0));
		Host.Step();
		Scripts scripts = GameObject.Find("Scripts").GetComponent<Scripts>();
		Assert.Same(worms[0], scripts.statistics.wormsDictionary[worms[0].GetInstanceID()]);
		Assert.InRange(worms[0].Head.transform.localScale.x, 1, 1.2f);
		// A 180 degree body rotation counts as facing left, which the next step is expected to
		// answer with a negative y scale.
		worms[0].Body.transform.eulerAngles = new Vector3(0, 0, 180);
		Host.Step();
		Assert.True(worms[0].Body.transform.localScale.y < 0);
		// The first pass is a slow hit of speed 3 on the second worm and must stay silent; the
		// second pass, at speed 10 on the first worm, is a hard hit and must play its sound.
		GameObject rock = Make("Rock", typeof(Rigidbody2D), typeof(CircleCollider2D));
		rock.transform.position = new Vector3(4, 0);
		rock.GetComponent<Rigidbody2D>().velocity = new Vector2(3, 0);
		Host.Step();
		Assert.False(worms[1].GetComponent<AudioSource>().isPlaying);
		rock.transform.position = new Vector3(-1, 0);
		rock.GetComponent<Rigidbody2D>().velocity = new Vector2(10, 0);
		Host.Step();
		Assert.True(worms[0].GetComponent<AudioSource>().isPlaying);
		// Destroying the parent should drop that worm's dictionary entry, leaving one.
		Object.Destroy(worms[0].Parent);
		Host.Step();
		Assert.Single(scripts.statistics.wormsDictionary);
	}

	[Fact]
	public void AcidAndSpikeKillAWormLeavingTheCorpseOfTheirKind()
	{
		Worm[] worms = null;
		Scene(3, () => {
			Level.Base();
			worms = new[] { Level.Worm(new Vector3(0, 0)), Level.Worm(new Vector3(0, 5)) };
			GameObject acid = Trigger("Acid", typeof(Acid), typeof(KillType), typeof(BoxCollider2D), typeof(AudioSource));
			acid.transform.position = new Vector3(2, 0);
			acid.GetComponent<Acid>().ac_acid = Clip(1);
			GameObject spike = Trigger("Spike", typeof(Spike), typeof(KillType), typeof(BoxCollider2D));
			spike.transform.position = new Vector3(0, 6);
			spike.GetComponent<KillType>().DeathBy = DeathBy.Crush;
		});
		Host.Step();
		// Velocity and tilt are set just before contact so the corpse can be checked for
		// inheriting them; at 50 units per second, 0.06 s covers 3 units, enough to reach the acid
		// at x = 2.
		worms[0].ParentRigidbody.velocity = new Vector2(50, 0);
		worms[0].Body.transform.eulerAngles = new Vector3(0, 0, 30);
		Host.Run(0.06f);
		GameObject corpse = GameObject.Find("AcidCorpse(Clone)");
		Assert.Equal(new Vector2(50, 0), corpse.GetComponent<Rigidbody2D>().velocity);
		Assert.Equal(30, corpse.transform.FindChild("Body").eulerAngles.z, 3);
		// A destroyed Unity object converts to false, so this checks that the worm is gone.
		Assert.False(worms[0]);
		Assert.True(GameObject.Find("Acid").GetComponent<AudioSource>().isPlaying);
		// The second worm at (0, 5) reaches the spike at (0, 6), and DeathBy.Crush selects the
		// crush corpse; the spike itself is expected to be removed.
		Assert.NotNull(GameObject.Find("CrushCorpse(Clone)"));
		Assert.False(worms[1]);
		Assert.Null(GameObject.Find("Spike"));
	}

	[Fact]
	public void SpikeyShootsSixMissilesEveryThreeSecondsThatLastFive()
	{
		Scene(3, () => Make("Spikey", typeof(Spikey)).GetComponent<Spikey>().MissilePrefab = Host.Prefab(Make("Missile", typeof(Rigidbody2D))));
		Host.Run(2.98f);
		Assert.Equal(0, Count("Missile(Clone)"));
		Host.Run(0.06f);
		GameObject[] missiles = GameObject.FindGameObjectsWithTag("Untagged").Where(g => g.name == "Missile(Clone)").ToArray();
		// Rounding absorbs float error in eulerAngles, and the six angles are 60 degrees apart
		// starting at 30.
		Assert.Equal(new float[] { 30, 90, 150, 210, 270, 330 }, missiles.Select(m => (float)Mathf.RoundToInt(m.transform.eulerAngles.z)));
		Assert.All(missiles, m => Assert.Equal(m.transform.right.normalized, ((Vector3)m.GetComponent<Rigidbody2D>().velocity).normalized));
		Host.Run(3);
		Assert.Equal(12, Count("Missile(Clone)"));
		Host.Run(2);
		// At 8.04 s the first volley, fired near 3 s, is older than 5 s and gone, while the
		// second, fired near 6 s, remains.
		Assert.Equal(6, Count("Missile(Clone)"));
	}

	[Fact]
	public void AVirusInfectsAWormThenKillsItAndSplitsInTwo()
	{
		Worm[] worms = null;
		Scene(3, () => {
			Level.Base();
			worms = new[] { Level.Worm(new Vector3(0, 0)) };
			GameObject virus = Trigger("Virus", typeof(Virus), typeof(CircleCollider2D), typeof(SpriteRenderer), typeof(AudioSource));
			virus.GetComponent<Virus>().ac_infect = Clip(0.5f);
			virus.GetComponent<Virus>().ac_duplication = Clip(0.5f);
			virus.GetComponent<Virus>().PrefabObject = Host.Prefab(Make("Spawn", typeof(SpriteRenderer)));
		});
		// Infection lands between 0.4 s and 0.6 s, after which movement stops, the sprite turns
		// red and the tag changes.
		Host.Run(0.4f);
		Assert.True(worms[0].MovementEnabled);
		Host.Run(0.2f);
		Assert.False(worms[0].MovementEnabled);
		Assert.Equal(Color.red, worms[0].GetComponent<SpriteRenderer>().color);
		Assert.Equal("PlayerWormInfected", worms[0].Parent.tag);
		Host.Run(2);
		Assert.False(worms[0]);
		Assert.Equal(2, Count("Spawn(Clone)"));
		Assert.True(GameObject.Find("Virus").GetComponent<AudioSource>().isPlaying);
		Host.Run(0.5f);
		// The virus lasts about as long as the 0.5 s duplication clip before it is removed.
		Assert.Null(GameObject.Find("Virus"));
	}

	[Fact]
	public void VirusAIChasesANearWormAndDriftsToAStopWithoutWorms()
	{
		Worm[] worms = null;
		Scene(3, () => {
			worms = Worms(2, 0);
			Make("Virus", typeof(VirusAI), typeof(Rigidbody2D)).GetComponent<Rigidbody2D>().drag = 1;
		});
		Rigidbody2D body = GameObject.Find("Virus").GetComponent<Rigidbody2D>();
		Host.Run(0.3f);
		// Drag is 0 while chasing and rises to 4 once no worm is left.
		Assert.Equal(0, body.drag);
		Assert.NotEqual(Vector2.zero, body.velocity);
		Object.Destroy(worms[0].Parent);
		Host.Run(0.3f);
		Assert.Equal(4, body.drag);
	}

	[Fact]
	public void TheBeamRunsToTheFirstBackgroundHitAndGoesOffForHalfOfEachPeriod()
	{
		// The beam only stops at layer 8, which is named Background here.
		Host.Layer("Background", 8);
		Scene(3, () => {
			Make("Wall", typeof(BoxCollider2D)).layer = 8;
			GameObject.Find("Wall").transform.position = new Vector3(0, 5);
			Make("Edge", typeof(EdgeCollider2D)).layer = 8;
			GameObject.Find("Edge").GetComponent<EdgeCollider2D>().points = new[] { new Vector2(-1, 3), new Vector2(1, 3) };
			Make("Ball", typeof(CircleCollider2D)).layer = 8;
			GameObject.Find("Ball").transform.position = new Vector3(0, 2);
			GameObject beam = Make("Beam", typeof(Brimetro2DT_PathTerrain), typeof(EdgeCollider2D));
			// Two placeholder vertices make index 1 exist before the first update.
			beam.GetComponent<Brimetro2D_Path>().pathVerts.AddRange(new[] { Vector2.zero, Vector2.zero });
			BeamShooter shooter = Make("Shooter", typeof(BeamShooter)).GetComponent<BeamShooter>();
			shooter.beam = Host.Prefab(beam);
			shooter.onAndOff = true;
			shooter.frequency = 1;
			shooter.startTimer = -1.5f;
		});
		GameObject shot = GameObject.Find("Beam(Clone)");
		Host.Step();
		// With default sizes the ball at y = 2 has radius 0.5, so the beam stops at 1.5; the edge
		// gives 3, and the wall's bottom at 4.5.
		Assert.Equal(new Vector2(0, 1.5f), shot.GetComponent<Brimetro2D_Path>().pathVerts[1]);
		GameObject.Find("Ball").SetActive(false);
		Host.Step();
		Assert.Equal(new Vector2(0, 3), shot.GetComponent<EdgeCollider2D>().points[1]);
		GameObject.Find("Edge").SetActive(false);
		Host.Run(0.6f);
		// With startTimer -1.5 and frequency 1, the beam is off at this point and on again after
		// one more second.
		Assert.Equal(Vector2.zero, shot.GetComponent<Brimetro2D_Path>().pathVerts[1]);
		Host.Run(1);
		Assert.Equal(new Vector3(0, 4.5f), shot.GetComponent<MeshFilter>().mesh.vertices[1]);
	}

	[Fact]
	public void CorpsesStayThroughThreeReloadsOfTheirLevel()
	{
		Scene(3, null);
		GameObject corpse = Make("Corpse", typeof(DeadWormPersistence));
		for (int i = 0; i < 3; i++)
		{
			Application.LoadLevel(3);
			Host.Step();
		}
		Assert.True(corpse);
		Application.LoadLevel(3);
		// The fourth reload goes past the limit of three, so the corpse is destroyed shortly after
		// loading.
		Host.Run(0.04f);
		Assert.False(corpse);
		corpse = Make("Corpse", typeof(DeadWormPersistence));
		Host.Step();
		// Loading a different level removes a corpse at once, without any count.
		Application.LoadLevel(4);
		Host.Run(0.04f);
		Assert.False(corpse);
	}
}
