// The host's part for a level scene: the game's scenes named by index, and Level 1 (scene 3) built in
// code as a level scene is made. The start (Program) plays it; the tests build on the same pieces.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Level
{
	public static GameObject Victory;

	public static void NameScenes()
	{
		Host.Scene(0, "SplashScreen");
		Host.Scene(1, "Menu");
		Host.Scene(2, "WorldMap");
		for (int i = 3; i <= 34; i++)
			Host.Scene(i, "Level " + (i - 2));
		Host.Scene(35, "Credits");
	}

	public static GameObject Make(string name, GameObject parent, params Type[] types)
	{
		GameObject go = new GameObject(name, types);
		if (parent)
			go.transform.parent = parent.transform;
		return go;
	}

	// The scene's "Scripts" object with its canvases, the gesture container and the main camera.
	public static GameObject Base()
	{
		GameObject scripts = Make("Scripts", null, typeof(Scripts), typeof(ScoringSystem), typeof(SceneFadeInOut), typeof(DeathType), typeof(ScreenIndicator), typeof(UIScript));
		scripts.tag = "Script";
		DeathType deathType = scripts.GetComponent<DeathType>();
		deathType.DeathByAcid = Corpse("AcidCorpse");
		deathType.DeathByBurn = Corpse("BurnCorpse");
		deathType.DeathByCold = Corpse("ColdCorpse");
		deathType.DeathByCrush = Corpse("CrushCorpse");
		scripts.GetComponent<ScreenIndicator>().indicatorPrefab = Host.Prefab(Make("Indicator", null));

		UIScript ui = scripts.GetComponent<UIScript>();
		ui.UIHUBObject = Make("HUD", null, typeof(Canvas));
		ui.UIHUBWormsAliveCount = Make("WormsAlive", ui.UIHUBObject, typeof(Text)).GetComponent<Text>();
		ui.defeatViewObject = Make("Defeat", null, typeof(Canvas));
		ui.IntroLayerObject = Make("Intro", null, typeof(Canvas));
		Make("Backdrop", ui.IntroLayerObject, typeof(Image));
		ui.Level = Make("Level", ui.IntroLayerObject, typeof(Text)).GetComponent<Text>();
		ui.Title = Make("Title", ui.IntroLayerObject, typeof(Text)).GetComponent<Text>();
		ui.TitleText = "First Steps";
		Victory = Make("VictoryCanvas", null, typeof(Canvas), typeof(VictoryScreen));
		VictoryScreen victory = Victory.GetComponent<VictoryScreen>();
		victory.Score = Make("Score", Victory, typeof(Text)).GetComponent<Text>();
		for (int i = 0; i < 3; i++)
			victory.Stars[i] = Make("Star", Victory, typeof(Image)).GetComponent<Image>();
		victory.StarLit = new Sprite { name = "StarLit" };

		ui.GestureContainer = Make("Gestures", null, typeof(TouchGestureDrag));
		ui.GestureContainer.GetComponent<TouchGestureDrag>().OriginPrefab = Host.Prefab(Make("Origin", null));
		ui.GestureContainer.GetComponent<TouchGestureDrag>().DragPrefab = Host.Prefab(Make("Drag", null));

		GameObject cam = Make("Main Camera", null, typeof(Camera), typeof(FollowCameraGroup));
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 0, -10);
		return scripts;
	}

	static GameObject Corpse(string name)
	{
		GameObject corpse = Make(name, null, typeof(Rigidbody2D), typeof(DeadWormPersistence));
		Make("Body", corpse);
		return Host.Prefab(corpse);
	}

	// A worm as the game builds it: the parent tagged PlayerWorm, moved by its Rigidbody2D, and its parts.
	public static Worm Worm(Vector3 position)
	{
		GameObject parent = Make("Worm", null, typeof(Rigidbody2D));
		parent.tag = "PlayerWorm";
		Worm worm = Make("Head", parent, typeof(Worm), typeof(CircleCollider2D), typeof(SpriteRenderer), typeof(AudioSource)).GetComponent<Worm>();
		worm.Head = worm.gameObject;
		worm.Body = Make("Body", parent, typeof(SpriteRenderer));
		worm.Tail = Make("Tail", parent, typeof(SpriteRenderer));
		worm.Parent = parent;
		worm.ParentRigidbody = parent.GetComponent<Rigidbody2D>();
		worm.AudioClipCollision = new AudioClip { name = "collision", length = 0.3f };
		parent.transform.position = position;
		return worm;
	}

	// Level 1: three worms, an acid pool across the top one's way and the exit ahead of the others.
	public static void Build()
	{
		Base();
		for (int i = -1; i <= 1; i++)
			Worm(new Vector3(0, 1.5f * i));
		GameObject acid = Make("Acid", null, typeof(Acid), typeof(KillType), typeof(BoxCollider2D), typeof(AudioSource));
		acid.transform.position = new Vector3(3, 1.5f);
		acid.GetComponent<KillType>().DeathBy = DeathBy.Acid;
		acid.GetComponent<BoxCollider2D>().isTrigger = true;
		acid.GetComponent<Acid>().ac_acid = new AudioClip { name = "acid", length = 0.5f };
		GameObject end = Make("End", null, typeof(EndScript), typeof(CircleCollider2D));
		end.transform.position = new Vector3(7, -0.75f);
		end.GetComponent<CircleCollider2D>().isTrigger = true;
		end.GetComponent<CircleCollider2D>().radius = 1.5f;
	}
}
