/*
 * Checks the world map. Map saves progress for levels 3 and 4, builds scene 2 with an overview
 * panel and three level buttons, and returns the overview's DisplayLevelInformation. The static
 * sprite arrays are compared by reference to tell which look a button or star took. Buttons are
 * found again through the WorldMapLevelButton tag by their Level, and a click is simulated with
 * Host's mouse position and mouseDown.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WorldMapTests : Play
{
	/// <summary>
	/// The index follows the names: Looks goes 0 locked, 1 unlocked, 2 completed; StarLooks goes by
	/// star count; Star goes 0 unlit, 1 lit.
	/// </summary>
	static readonly Sprite[] Looks = { new Sprite { name = "locked" }, new Sprite { name = "unlocked" }, new Sprite { name = "completed" } };
	static readonly Sprite[] StarLooks = { new Sprite { name = "1 star" }, new Sprite { name = "2 stars" }, new Sprite { name = "3 stars" } };
	static readonly Sprite[] Star = { new Sprite { name = "unlit" }, new Sprite { name = "lit" } };

	// Scene 2 with level buttons for scenes 3, 4 and 5 at x = -3, 0 and 3; level 3 is completed with a
	// score of 70 and level 4 unlocked.
	static DisplayLevelInformation Map()
	{
		ManageProgress.SetLevelCompleted(3);
		// The score of 70 is expected to give level 3's button the two-star look.
		ManageProgress.SetLevelProgress(3, 70);
		ManageProgress.SetLevelUnlock(4);
		Scene(2, () => {
			Make("Main Camera", typeof(Camera)).tag = "MainCamera";
			Make("WorldMapScript", typeof(SceneFadeInOut));
			DisplayLevelInformation display = Make("Overview", typeof(DisplayLevelInformation)).GetComponent<DisplayLevelInformation>();
			display.Title = Make("Title", typeof(Text)).GetComponent<Text>();
			display.Description = Make("Description", typeof(Text)).GetComponent<Text>();
			for (int i = 0; i < 3; i++)
				display.Stars[i] = Make("Star", typeof(Image)).transform;
			display.StarImage = Star;
			display.ButtonSpriteState = Looks;
			display.ButtonSpriteStateStars = StarLooks;
			display.buttonScript = Make("Play", typeof(UnityEngine.UI.Button)).GetComponent<UnityEngine.UI.Button>();
			for (int level = 3; level <= 5; level++)
			{
				GameObject button = Make("Button", typeof(SpriteRenderer), typeof(LerpSize), typeof(BoxCollider), typeof(LevelInformation));
				button.tag = "WorldMapLevelButton";
				// Levels 3, 4 and 5 land at x = -3, 0 and 3.
				button.transform.position = new Vector3(3 * (level - 4), 0);
				button.GetComponent<LerpSize>().enabled = false;
				button.GetComponent<LerpSize>().curve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 2));
				LevelInformation info = button.GetComponent<LevelInformation>();
				info.Level = level;
				// Only level 3 starts enabled. The saved unlock is expected to enable level 4 at
				// start, while level 5 stays locked.
				info.Enabled = level == 3;
				info.Description = "Level " + level;
				info.displayInfo = display;
			}
		});
		return GameObject.Find("Overview").GetComponent<DisplayLevelInformation>();
	}

	static LevelInformation Button(int level) { return System.Array.Find(GameObject.FindGameObjectsWithTag("WorldMapLevelButton"), b => b.GetComponent<LevelInformation>().Level == level).GetComponent<LevelInformation>(); }

	[Fact]
	public void LevelButtonsShowTheirTitleAndLookFromTheSavedProgress()
	{
		Map();
		// Titles count from the first playable scene: scene 3 is "Level 1" and scene 4 is "Level
		// 2". The description keeps the text set in Map.
		Assert.Equal("Level 1", Button(3).Title);
		Assert.True(Button(3).Completed);
		Assert.Same(StarLooks[1], Button(3).GetComponent<SpriteRenderer>().sprite);
		Assert.True(Button(4).Enabled);
		Assert.Same(Looks[1], Button(4).GetComponent<SpriteRenderer>().sprite);
		Assert.False(Button(5).Enabled);
		Assert.Same(Looks[0], Button(5).GetComponent<SpriteRenderer>().sprite);
	}

	[Fact]
	public void TheOverviewShowsTheLevelAndTheStarsItsProgressEarned()
	{
		DisplayLevelInformation display = Map();
		display.UpdateOverview(Button(4));
		Assert.Equal("Level 2", display.Title.text);
		Assert.Same(Star[0], display.Stars[0].GetComponent<Image>().sprite);
		ManageProgress.SetLevelProgress(3, 100);
		display.UpdateOverview(Button(3));
		Assert.Equal("Level 3", display.Description.text);
		Assert.Same(Star[1], display.Stars[0].GetComponent<Image>().sprite);
		Assert.Same(Star[1], display.Stars[1].GetComponent<Image>().sprite);
		Assert.Same(Star[0], display.Stars[2].GetComponent<Image>().sprite);
		ManageProgress.SetLevelProgress(3, 0);
		// With progress and the cached star count both at 0, updating the overview falls back to
		// the one-star look.
		Button(3).stars = 0;
		display.UpdateOverview(Button(3));
		Assert.Same(StarLooks[0], Button(3).GetComponent<SpriteRenderer>().sprite);
	}

	[Fact]
	public void TheLastSelectedLevelIsSelectedAndAClickSelectsAnother()
	{
		DisplayLevelInformation display = Map();
		Host.Run(0.5f);
		// With nothing else saved, level 3 is selected. Its size pulse is on, it has turned, and
		// its scale sits between 1.1 and 1.5, and Play is usable.
		Assert.Equal(3, display.SelectedLevel);
		Assert.True(Button(3).GetComponent<LerpSize>().enabled);
		Assert.NotEqual(0, Button(3).transform.eulerAngles.z);
		Assert.InRange(Button(3).transform.localScale.x, 1.1f, 1.5f);
		Assert.True(display.buttonScript.interactable);
		// This screen point lies over the button at x = 3, which is level 5.
		Host.mousePosition = new Vector3(400 + 3 / (5 * 800 / 600f) * 400, 300);
		Host.mouseDown = true;
		Host.Step();
		// Level 5 becomes the saved selection, but it is locked, so Play turns off.
		Assert.Equal(5, ManageProgress.GetLastLevelSelect());
		Assert.Equal("Level 3", display.Title.text);
		Assert.False(display.buttonScript.interactable);
		Assert.False(Button(3).GetComponent<LerpSize>().enabled);
		// The deselected button stops pulsing and takes the scale 65 by 65.
		Assert.Equal(new Vector3(65, 65, 1), Button(3).transform.localScale);
		Assert.True(Button(5).GetComponent<LerpSize>().enabled);
	}

	[Fact]
	public void PlayFadesAndLoadsTheSelectedLevel()
	{
		DisplayLevelInformation display = Map();
		Host.Step();
		display.PlayCurrentSelectedLevel();
		Host.Run(0.4f);
		// Play fades the map script's image and then loads the selected scene 3.
		Assert.True(GameObject.Find("WorldMapScript").GetComponent<SceneFadeInOut>().fadeImage.color.a > 0.3f);
		Host.Run(0.2f);
		Assert.Equal(3, Application.loadedLevel);
	}
}
