/*
 * Drives whole level flows through time: Host.Run advances the clock by seconds, Host.Step by one
 * frame, and Host.touches, keys and axes stand in for player input. The tests cover the intro fade
 * and skip, the HUD worm count with defeat and restart, and the victory path that stores progress.
 * They also check when ads are shown, through the Shown and Cached lists that the Play constructor
 * clears.
 */
using ChartboostSDK;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FlowTests : Play
{
	/// <summary>
	/// The lookup is repeated after every load, because a reload destroys the previous UIScript.
	/// </summary>
	static UIScript UI() { return GameObject.Find("Scripts").GetComponent<UIScript>(); }

	[Fact]
	public void TheIntroFadesTheTextsInAndOutHandsOverTheControlsAndCanBeSkipped()
	{
		IntroFadeInScript own = null;
		Scene(3, () => {
			Level.Base();
			// A second intro object in the same scene is expected to fade in and switch off its
			// layer together with the one on Scripts.
			own = Make("OwnIntro", typeof(IntroFadeInScript)).GetComponent<IntroFadeInScript>();
			own.IntroLayerObject = Level.Make("Layer", own.gameObject);
			Level.Make("Backdrop", own.IntroLayerObject, typeof(Image));
			own.Level = Level.Make("Level", own.IntroLayerObject, typeof(Text)).GetComponent<Text>();
			own.Title = Level.Make("Title", own.IntroLayerObject, typeof(Text)).GetComponent<Text>();
		});
		UIScript ui = UI();
		Host.Run(0.5f);
		Assert.Equal("Level 1", ui.Level.text);
		Assert.Equal(0, ui.Level.color.a);
		Host.Run(1.5f);
		Assert.Equal(1, ui.Level.color.a);
		Assert.InRange(ui.Title.color.a, 0.7f, 0.9f);
		Assert.Equal(1, own.Level.color.a);
		Assert.False(ui.GestureContainer.activeSelf);
		Host.Run(1.1f);
		Assert.True(ui.GestureContainer.activeSelf);
		// A touch once the controls are visible skips ahead: the title is fully faded 1.2 s later
		// and both intro layers are off 2.8 s after that.
		Host.touches.Add(new Touch());
		Host.Run(1.2f);
		Host.touches.Clear();
		Assert.Equal(0, ui.Title.color.a);
		Host.Run(2.8f);
		Assert.False(ui.IntroLayerObject.activeSelf);
		Assert.False(own.IntroLayerObject.activeSelf);

		Scene(3, () => Level.Base());
		Host.Run(1);
		// A touch at 1 s shows the gesture controls at once, and the level text is then left fully
		// transparent.
		Host.touches.Add(new Touch());
		Host.Step();
		Assert.True(UI().GestureContainer.activeSelf);
		Host.Run(1);
		Assert.Equal(0, UI().Level.color.a);
	}

	[Fact]
	public void TheHudCountsTheWormsAndDefeatRestartsTheLevelOnce()
	{
		Worm[] worms = null;
		Scene(3, () => {
			Level.Base();
			worms = new[] { Level.Worm(Vector3.zero), Level.Worm(new Vector3(0, 2)) };
		});
		UIScript ui = UI();
		Host.Step();
		Assert.Equal("2", ui.UIHUBWormsAliveCount.text);
		// With both worm parents destroyed, the defeat view replaces the HUD within 0.04 s.
		Object.Destroy(worms[0].Parent);
		Object.Destroy(worms[1].Parent);
		Host.Run(0.04f);
		Assert.True(ui.defeatViewObject.activeSelf);
		Assert.False(ui.UIHUBObject.activeSelf);
		Host.keys.Add(KeyCode.Return);
		Host.Run(0.7f);
		Host.keys.Clear();
		// A destroyed Unity object compares as false, so this checks that Return reloaded the
		// level. The new UIScript is then found and still alive 0.3 s later.
		Assert.False(ui);
		ui = UI();
		Host.Run(0.3f);
		Assert.True(ui);
	}

	[Fact]
	public void ArrivingWormsEndTheLevelSaveItAndTheVictoryScreenLeadsOn()
	{
		Scene(3, Level.Build);
		ScoringSystem scoring = GameObject.Find("Scripts").GetComponent<ScoringSystem>();
		Host.Run(3.1f);
		// The intro takes the first 3.1 s; holding right for 4 s more brings two of the three
		// worms to the exit.
		Host.axes["Horizontal"] = 1;
		Host.Run(4);
		Assert.Equal(2, scoring.getWormsAlive());
		Assert.Equal(3, scoring.getTotalWorms());
		Assert.InRange(scoring.getTime(), 6, 6.5f);
		// Progress is the share of worms saved times 100: 2 of 3 gives 66.667, which the victory
		// screen shows as "67%" with two stars lit.
		Assert.Equal(200 / 3f, ManageProgress.GetLevelProgress(3), 3);
		Host.Run(2);
		VictoryScreen victory = Level.Victory.GetComponent<VictoryScreen>();
		Assert.Equal("67%", victory.Score.text);
		Assert.Same(victory.StarLit, victory.Stars[1].sprite);
		Assert.Null(victory.Stars[2].sprite);
		Assert.True(ManageProgress.GetCompletedLevel(3));
		Assert.True(ManageProgress.GetLevelUnlocked(4));
		Assert.Equal(4, ManageProgress.GetLastLevelSelect());
		// Once the level is won, the player worm is scaled to zero.
		Assert.Equal(Vector3.zero, GameObject.FindGameObjectWithTag("PlayerWorm").transform.localScale);
		UI().NextLevel();
		Host.Run(1.5f);
		Assert.Equal(4, Application.loadedLevel);
	}

	[Fact]
	public void AnAdIsShownInLevelsWithNoWormLeftAtMostEveryFiveMinutesAndCachedOnEachLoad()
	{
		Scene(1, () => Make("Ads", typeof(ChartboostPersistentObject)));
		Host.Step();
		Assert.Empty(Chartboost.Shown);
		// Scene 1 shows no ad. Scene 3 built with no worm shows one at GameOver, and the object is
		// kept across loads for the next step.
		Scene(3, () => Object.DontDestroyOnLoad(Make("Ads", typeof(ChartboostPersistentObject))));
		Host.Run(0.1f);
		Assert.Equal(new[] { CBLocation.GameOver }, Chartboost.Shown);
		// Loading another level right away adds one cache request but no second ad.
		Application.LoadLevel(4);
		Host.Run(0.1f);
		Assert.Single(Chartboost.Cached);
		Assert.Single(Chartboost.Shown);
	}
}
