/*
 * Checks level objects one at a time. Each is built next to a single worm at the origin by With,
 * or alone in scene 3, then run for short stretches of game time. Results are judged by
 * velocities, sprites, alphas and transforms. With stores that worm in a static field so the test
 * body can move or destroy it. Trigger makes the object's 2D collider a trigger so overlapping
 * worms fire trigger events. Expected velocities are written as multiples of Time.deltaTime.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelObjectTests : Play
{
	/// <summary>
	/// Overwritten on each With call, so it always holds the worm of the latest scene.
	/// </summary>
	static Worm worm;

	// A level with one worm at the origin and the object that the builder makes.
	static T With<T>(System.Func<GameObject> build)
	{
		GameObject made = null;
		Scene(3, () => {
			worm = Worms(0, 0)[0];
			made = build();
		});
		// One step runs start-up code before the component is handed back.
		Host.Step();
		return made.GetComponent<T>();
	}

	static GameObject Trigger(string name, Vector3 position, params System.Type[] types)
	{
		GameObject go = Make(name, types);
		go.transform.position = position;
		// The types must include a 2D collider, otherwise GetComponent returns null and this line
		// throws.
		go.GetComponent<Collider2D>().isTrigger = true;
		return go;
	}

	[Fact]
	public void GravityPullsWormsToItsCentreAndGushAreasPushAlongTheirUp()
	{
		Gravity gravity = With<Gravity>(() => {
			// The field's centre is 2 units right of the worm, well inside its radius of 5, so the
			// worm is pulled toward +x.
			GameObject g = Trigger("Gravity", new Vector3(2, 0), typeof(Gravity), typeof(CircleCollider2D));
			g.GetComponent<CircleCollider2D>().radius = 5;
			g.GetComponent<Gravity>().maxGravity = 10;
			return g;
		});
		Host.Run(0.04f);
		Assert.Equal(2.5f * Time.deltaTime, worm.ParentRigidbody.velocity.x, 4);
		// With the field switched off, the expected velocity becomes 5 times deltaTime.
		gravity.enable = false;
		Host.Run(0.04f);
		Assert.Equal(5 * Time.deltaTime, worm.ParentRigidbody.velocity.x, 4);

		GameObject rock = null;
		GushArea gush = With<GushArea>(() => {
			rock = Make("Rock", typeof(Rigidbody2D), typeof(CircleCollider2D));
			GameObject g = Trigger("Gush", Vector3.zero, typeof(GushArea), typeof(BoxCollider2D));
			// Turning the area 90° makes its up direction -x. The rock is pushed that way at Force
			// times deltaTime, while the worm stays still.
			g.transform.eulerAngles = new Vector3(0, 0, 90);
			g.GetComponent<GushArea>().Force = 10;
			return g;
		});
		Host.Run(0.04f);
		Assert.Equal(Vector2.zero, worm.ParentRigidbody.velocity);
		Assert.Equal(-10 * Time.deltaTime, rock.GetComponent<Rigidbody2D>().velocity.x, 4);
		// Once Facing is set, the worm is pushed along -x as well.
		gush.Facing = new Vector2(0, 1);
		Host.Run(0.04f);
		Assert.Equal(-10 * Time.deltaTime, worm.ParentRigidbody.velocity.x, 4);
	}

	[Fact]
	public void APressureButtonIsPressedWhileWormsStandOnItAndMarkedActivatedOnce()
	{
		Sprite[] looks = { new Sprite(), new Sprite(), new Sprite() };
		Button button = With<Button>(() => {
			GameObject b = Trigger("Button", Vector3.zero, typeof(Button), typeof(BoxCollider2D), typeof(SpriteRenderer), typeof(AudioSource));
			// The sprites mean: index 0 idle, 1 while a worm stands on the button, 2 after
			// markActivated.
			b.GetComponent<Button>().spriteState = looks;
			b.GetComponent<Button>().ac_enter = Clip(0.1f);
			b.GetComponent<Button>().ac_activation = Clip(0.1f);
			// A second worm just above the first keeps the button pressed after the first worm
			// walks off.
			Level.Worm(new Vector3(0, 0.4f)).Parent.name = "Second";
			return b;
		});
		Assert.Same(looks[1], button.GetComponent<SpriteRenderer>().sprite);
		Assert.True(button.GetComponent<AudioSource>().isPlaying);
		worm.Parent.transform.position = new Vector3(5, 0);
		Host.Run(0.2f);
		Assert.Same(looks[1], button.GetComponent<SpriteRenderer>().sprite);
		GameObject.Find("Second").transform.position = new Vector3(5, 3);
		// After both worms leave, the pressed look holds for 0.06 s and has gone back to idle 0.1
		// s later.
		Host.Run(0.06f);
		Assert.Same(looks[1], button.GetComponent<SpriteRenderer>().sprite);
		Host.Run(0.1f);
		Assert.Same(looks[0], button.GetComponent<SpriteRenderer>().sprite);
		button.markActivated();
		Assert.Same(looks[2], button.GetComponent<SpriteRenderer>().sprite);
		Host.Run(0.2f);
		// Calling markActivated again after the first sound has ended does not start the sound
		// again.
		button.markActivated();
		Assert.False(button.GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void APowerUpCountsAWormAndIsTakenByTheFirstWormToTouchIt()
	{
		PowerUp power = With<PowerUp>(() => {
			// The power-up finds the scoring system through the "Script" tag, so the tag and the
			// component must be in place before the button is made.
			GameObject.Find("Scripts").tag = "Script";
			GameObject.Find("Scripts").AddComponent<ScoringSystem>();
			GameObject p = Trigger("PowerUp", new Vector3(3, 0), typeof(PowerUp), typeof(CircleCollider2D), typeof(SpriteRenderer), typeof(AudioSource));
			p.GetComponent<PowerUp>().ac_powerup = Clip(0.5f);
			p.GetComponent<PowerUp>().effect = Level.Make("Effect", p);
			p.GetComponent<PowerUp>().effect.SetActive(false);
			p.GetComponent<PowerUp>().prefab = Host.Prefab(Make("Extra"));
			return p;
		});
		ScoringSystem scoring = GameObject.Find("Scripts").GetComponent<ScoringSystem>();
		// The total counts two: the one worm plus the power-up.
		Assert.Equal(2, scoring.getTotalWorms());
		worm.Parent.transform.position = new Vector3(3, 0);
		// Once the worm overlaps it, the power-up shows its effect, spawns its prefab, hides its
		// sprite and plays its clip.
		Host.Step();
		Assert.True(power.effect.activeSelf);
		Assert.NotNull(GameObject.Find("Extra(Clone)"));
		Assert.False(power.GetComponent<Renderer>().enabled);
		Assert.True(power.GetComponent<AudioSource>().isPlaying);
		// It is destroyed once its 0.5 s clip has run.
		Host.Run(0.5f);
		Assert.False(power);
	}

	[Fact]
	public void APowerUpEffectFadesItsTextThenGoes()
	{
		Text text = null;
		// The text's alpha is about half after 1.5 s, and the text is gone 0.6 s later.
		Scene(3, () => text = Level.Make("Text", Make("Effect", typeof(PowerUpEffect)), typeof(Text)).GetComponent<Text>());
		Host.Run(1.5f);
		Assert.InRange(text.color.a, 0.4f, 0.6f);
		Host.Run(0.6f);
		Assert.False(text);
	}

	[Fact]
	public void TheForegroundDimsWhileAWormIsInsideAndRestoresWhenItLeaves()
	{
		GameObject included = null;
		SpriteRenderer sprite = null;
		DimForeground dim = With<DimForeground>(() => {
			sprite = Trigger("Sprite", Vector3.zero, typeof(DimForeground), typeof(SpriteRenderer), typeof(BoxCollider2D)).GetComponent<SpriteRenderer>();
			// The worm at the origin starts inside both dimmers. One fades its own path terrain
			// and listed objects, the other fades its sprite.
			GameObject fore = Trigger("Foreground", Vector3.zero, typeof(DimForeground), typeof(Brimetro2DT_PathTerrain), typeof(BoxCollider2D));
			included = Make("Included", typeof(Brimetro2DT_PathTerrain));
			fore.GetComponent<DimForeground>().includedObjects = new[] { included };
			return fore;
		});
		Host.Run(0.6f);
		// After 0.6 s inside, every dimmed alpha sits near 0.5.
		Assert.InRange(dim.GetComponent<Brimetro2DT_PathTerrain>().vertexColor.a, 0.5f, 0.55f);
		Assert.InRange(included.GetComponent<Brimetro2DT_PathTerrain>().vertexColor.a, 0.5f, 0.55f);
		Assert.InRange(sprite.color.a, 0.5f, 0.55f);
		// Moving the worm out restores the alphas to nearly 1 within 0.6 s.
		worm.Parent.transform.position = new Vector3(5, 0);
		Host.Run(0.6f);
		Assert.InRange(dim.GetComponent<Brimetro2DT_PathTerrain>().vertexColor.a, 0.95f, 1);
		Assert.InRange(sprite.color.a, 0.95f, 1);
	}

	[Fact]
	public void AWormOutOfViewGetsAnIndicatorOnTheEdgeUntilSeenOrGone()
	{
		// An empty builder leaves only the worm and the ScreenIndicator that Worms puts on
		// Scripts.
		With<Transform>(() => Make("Nothing"));
		worm.Parent.transform.position = new Vector3(20, 0);
		Host.Run(0.04f);
		GameObject indicator = GameObject.Find("Indicator(Clone)");
		// At x = 20 the worm is out of view to the right. Its indicator clone sits on the view's
		// right edge at the worm's height of 0.
		Assert.Equal(new Vector3(5 * 800 / 600f, 0), indicator.transform.position);
		worm.Parent.transform.position = new Vector3(0, -20);
		Host.Step();
		// With the worm straight below, the indicator turns to 270°.
		Assert.Equal(270, indicator.transform.eulerAngles.z, 3);
		worm.Parent.transform.position = Vector3.zero;
		Host.Run(0.04f);
		// Back in view, the indicator is destroyed, and a destroyed worm leaves no indicator
		// behind.
		Assert.False(indicator);
		worm.Parent.transform.position = new Vector3(20, 0);
		Host.Run(0.04f);
		Object.Destroy(worm.Parent);
		Host.Run(0.04f);
		Assert.Null(GameObject.Find("Indicator(Clone)"));
	}

	[Fact]
	public void BounceLerpAndSelfDestructMoveByTheClock()
	{
		AnimationCurve curve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(2, 3));
		Scene(3, () => {
			Make("Bounce", typeof(BounceOnce)).GetComponent<BounceOnce>().curve = curve;
			Make("Pulse", typeof(LerpSize)).GetComponent<LerpSize>().curve = curve;
			Make("Gone", typeof(SelfDestruct)).GetComponent<SelfDestruct>().lifeTime = 0.5f;
		});
		Host.Run(0.5f);
		// BounceOnce keeps its scale until Trigger is called, and the object with a 0.5 s lifeTime
		// is gone after 0.5 s.
		Assert.Equal(Vector3.one, GameObject.Find("Bounce").transform.localScale);
		Assert.Null(GameObject.Find("Gone"));
		// LerpSize is expected to follow 1 + |sin t| / 2: at t = 0.5 that is about 1.24.
		Assert.Equal(1 + Mathf.Abs(Mathf.Sin(0.5f)) / 2, GameObject.Find("Pulse").transform.localScale.x, 4);
		GameObject.Find("Bounce").GetComponent<BounceOnce>().Trigger();
		Host.Run(0.5f);
		Assert.Equal(new Vector3(1.5f, 1.5f, 1), GameObject.Find("Bounce").transform.localScale);
	}

	[Fact]
	public void SplinesCarryTheirDecorationsEvenlyAndCurvesAnswerInWorldSpace()
	{
		Scene(3, () => {
			foreach (bool loop in new[] { false, true })
			{
				BezierSpline spline = Make("Spline", typeof(BezierSpline)).GetComponent<BezierSpline>();
				// Reset gives the spline its default points, and the spline is then raised to y =
				// 5.
				spline.Reset();
				spline.transform.position = new Vector3(0, 5);
				spline.Loop = loop;
				SplineDecorator decorator = Make(loop ? "Loop" : "Open", typeof(SplineDecorator)).GetComponent<SplineDecorator>();
				decorator.spline = spline;
				decorator.frequency = 2;
				decorator.lookForward = true;
				// Frequency 2 with two items places four clones, alternating A and B.
				decorator.items = new[] { Host.Prefab(Make("A")), Host.Prefab(Make("B")) };
			}
		});
		Transform open = GameObject.Find("Open").transform, loop = GameObject.Find("Loop").transform;
		Assert.Equal(4, open.childCount);
		Assert.Equal(new Vector3(1, 5), open.GetChild(0).position);
		// lookForward turns each clone to the spline's direction, which at this point runs along
		// +x.
		Assert.Equal(0, open.GetChild(1).eulerAngles.z, 3);
		Assert.Equal(new Vector3(4, 5), open.GetChild(3).position);
		Assert.Equal("B(Clone)", open.GetChild(3).name);
		Assert.Equal(new Vector3(1, 5), loop.GetChild(0).position);
		Assert.Equal(new Vector3(2.125f, 5), loop.GetChild(2).position);
		BezierCurve curve = GameObject.Find("Spline").GetComponent<BezierCurve>();
		// After a 90° turn, the curve's answers come back rotated into world space, and points are
		// also moved by the y = 5 offset.
		curve.transform.eulerAngles = new Vector3(0, 0, 90);
		Assert.Equal(new Vector3(0, 6), curve.GetPoint(0));
		Assert.Equal(new Vector3(0, 3), curve.GetVelocity(0));
		Assert.Equal(new Vector3(0, 1), curve.GetDirection(1));
	}

	[Fact]
	public void LambdaComparerSortsByItsFunction()
	{
		List<string> words = new List<string> { "ccc", "a", "bb" };
		// A negative difference puts the shorter string first, so the list ends up sorted by
		// length.
		words.Sort(new Brimetro.LambdaComparer<string>((x, y) => x.Length - y.Length));
		Assert.Equal(new[] { "a", "bb", "ccc" }, words);
	}
}
