/*
 * Checks menu-side scripts in scenes built in code. Fades are read from the alpha of
 * SceneFadeInOut's fadeImage, scene changes from Application.loadedLevel and loadedLevelName, and
 * quitting from Host.quit. Console output is captured through a swapped writer. Menu builds scene
 * 1 around MainMenuFunctions with its panels and sliders, steps once and returns it. Some tests
 * call Menu again to reload the scene and see what PlayerPrefs kept.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
	/// <summary>
	/// The named object must carry SceneFadeInOut; the alpha rises from 0 as the screen goes black.
	/// </summary>
	static float Fade(string name) { return GameObject.Find(name).GetComponent<SceneFadeInOut>().fadeImage.color.a; }

	static MainMenuFunctions Menu()
	{
		Scene(1, () => {
			MainMenuFunctions m = Make("Scripts", typeof(SceneFadeInOut), typeof(MainMenuFunctions)).GetComponent<MainMenuFunctions>();
			m.settingsMenu = Make("Settings");
			m.cosmeticsMenu = Make("Cosmetics");
			m.musicVolumeSlider = Make("Music", typeof(Slider));
			m.effectsVolumeSlider = Make("Effects", typeof(Slider));
			// The object is tagged "Gestures" so the menu can fill gestureControls from it, as the
			// panel test relies on.
			Make("Gestures").tag = "Gestures";
		});
		Host.Step();
		return GameObject.Find("Scripts").GetComponent<MainMenuFunctions>();
	}

	[Fact]
	public void SplashFadesToBlackAfterTwoSecondsThenLoadsTheMenu()
	{
		Scene(0, () => Make("SplashScript", typeof(SceneFadeInOut), typeof(GoToMenu)));
		Host.Run(2f);
		// For the first 2 s there is no fade. Over the next 0.9 s the alpha passes 0.8 while scene
		// 0 is still loaded, and the menu loads about 0.2 s later.
		Assert.Equal(0, Fade("SplashScript"));
		Host.Run(0.9f);
		Assert.True(Fade("SplashScript") > 0.8f);
		Assert.Equal(0, Application.loadedLevel);
		Host.Run(0.2f);
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void TitleButtonsStartAndExit()
	{
		Scene(0, () => Make("Title", typeof(Game)));
		GameObject.Find("Title").GetComponent<Game>().ClickStart();
		Host.Step();
		Assert.Equal(1, Application.loadedLevel);
		// This object is made straight into the scene that ClickStart just loaded.
		Make("Title", typeof(Game)).GetComponent<Game>().ClickExit();
		Assert.True(Host.quit);
	}

	[Fact]
	public void MainMenuPlayAndCreditsFadeThenLoadAndFacebookOpensThePage()
	{
		Menu().Play();
		Host.Run(0.5f);
		// Play fades almost fully over 0.5 s and then loads scene 2. Credits loads its scene
		// within 0.6 s.
		Assert.True(Fade("Scripts") > 0.9f);
		Host.Run(0.1f);
		Assert.Equal(2, Application.loadedLevel);
		Menu().Credits();
		Host.Run(0.6f);
		Assert.Equal("Credits", Application.loadedLevelName);
		StringWriter output = new StringWriter();
		// FacebookLink's target is expected to appear on the console, so the output is captured
		// here.
		System.Console.SetOut(output);
		Menu().FacebookLink();
		Assert.Contains("facebook.com/solrelin", output.ToString());
	}

	[Fact]
	public void PanelsToggleCloseEachOtherAndHideTheGestures()
	{
		MainMenuFunctions menu = Menu();
		menu.Cosmetics();
		Assert.True(menu.cosmeticsMenu.activeSelf);
		// Opening a panel hides the gesture controls. Opening the other panel closes the first,
		// and toggling a panel shut shows the gestures again.
		Assert.False(menu.gestureControls.activeSelf);
		menu.Settings();
		Assert.False(menu.cosmeticsMenu.activeSelf);
		Assert.True(menu.settingsMenu.activeSelf);
		menu.Settings();
		Assert.False(menu.settingsMenu.activeSelf);
		Assert.True(menu.gestureControls.activeSelf);
		// With the gesture object destroyed, opening a panel must still work.
		Object.Destroy(menu.gestureControls);
		Host.Step();
		menu.Cosmetics();
		Assert.True(menu.cosmeticsMenu.activeSelf);
	}

	[Fact]
	public void VolumesStartAt100AndChangesAreStoredOnlyWhileSettingsAreOpen()
	{
		MainMenuFunctions menu = Menu();
		Assert.Equal(100, PlayerPrefs.GetInt("EffectsVolume"));
		// With nothing saved, both volumes start at 100.
		Assert.Equal(100, menu.musicVolumeSlider.GetComponent<Slider>().value);
		menu.musicVolumeSlider.GetComponent<Slider>().value = 40;
		// While Settings is closed, the slider change is not saved.
		menu.MusicVolumeChanged();
		Assert.Equal(100, PlayerPrefs.GetInt("MusicVolume"));
		menu.Settings();
		menu.MusicVolumeChanged();
		menu.effectsVolumeSlider.GetComponent<Slider>().value = 30;
		menu.EffectsVolumeChanged();
		// A music value of 40 becomes listener volume 0.4, that is the slider value over 100.
		Assert.Equal(0.4f, AudioListener.volume, 0.001f);
		// A fresh menu loads the saved effects value of 30 back into its slider.
		Assert.Equal(30, Menu().effectsVolumeSlider.GetComponent<Slider>().value);
	}

	[Fact]
	public void BackFadesThenLoadsItsSceneOnceAndExitGameQuits()
	{
		// With a fade, Escape darkens the screen past half in 0.3 s, and the main menu (scene 1)
		// loads by 0.7 s.
		Scene(5, () => Make("Back", typeof(Back), typeof(SceneFadeInOut)).GetComponent<Back>().option = Back.BackOption.MainMenu);
		Host.keysDown.Add(KeyCode.Escape);
		Host.Run(0.3f);
		Assert.True(Fade("Back") > 0.5f);
		Host.Run(0.4f);
		Assert.Equal(1, Application.loadedLevel);
		// Without SceneFadeInOut, the WorldMap option loads scene 2 within 0.12 s.
		Scene(5, () => Make("Back", typeof(Back)).GetComponent<Back>().option = Back.BackOption.WorldMap);
		Host.keysDown.Add(KeyCode.Escape);
		Host.Run(0.12f);
		Assert.Equal(2, Application.loadedLevel);
		// This object is made in scene 2 after the load and quits on Escape.
		Make("Back", typeof(Back)).GetComponent<Back>().option = Back.BackOption.ExitGame;
		Host.keysDown.Add(KeyCode.Escape);
		Host.Run(0.2f);
		Assert.True(Host.quit);
	}

	[Fact]
	public void MusicObjectPersistsAndPlaysTheTrackOfEachScene()
	{
		AudioClip theme = Clip(60), background = Clip(60);
		Scene(0, () => {
			Music first = Make("Music", typeof(Music)).GetComponent<Music>();
			// The first Music object spawns this prefab, which is later found as "MusicObject" and
			// keeps playing across loads.
			first.prefabMusicObject = Host.Prefab(Make("Player", typeof(Music), typeof(AudioSource)));
			first.prefabMusicObject.GetComponent<AudioSource>().clip = theme;
			first.theme = theme;
			first.backgroundSound = background;
		});
		Host.Run(0.1f);
		AudioSource player = GameObject.Find("MusicObject").GetComponent<AudioSource>();
		Assert.True(player.isPlaying);
		Application.LoadLevel(1);
		Host.Step();
		Assert.True(player.isPlaying);
		Application.LoadLevel(3);
		Host.Step();
		// Scene 3 switches to the background clip, scene 2 switches back to the theme, and scene
		// 35 stops playback.
		Assert.Same(background, player.clip);
		Application.LoadLevel(2);
		Host.Step();
		Assert.Same(theme, player.clip);
		Assert.True(player.isPlaying);
		Application.LoadLevel(35);
		Host.Step();
		Assert.False(player.isPlaying);
	}

	[Fact]
	public void CreditsPlayTheIntroThenTheLoop()
	{
		AudioClip intro = Clip(1), loop = Clip(10);
		Scene(35, () => {
			Credits credits = Make("Credits", typeof(Credits), typeof(AudioSource)).GetComponent<Credits>();
			credits.start = intro;
			credits.loop = loop;
		});
		// The 1 s intro clip plays first and is replaced by the looping clip between 0.9 s and 1.1
		// s.
		Host.Run(0.9f);
		AudioSource source = GameObject.Find("Credits").GetComponent<AudioSource>();
		Assert.Same(intro, source.clip);
		Host.Run(0.2f);
		Assert.Same(loop, source.clip);
		Assert.True(source.isPlaying);
	}

	[Fact]
	public void AWormTouchingTheFadeOutTriggerLoadsTheWorldMap()
	{
		Scene(3, () => {
			Worms(0, 0);
			GameObject.Find("Scripts").AddComponent<SceneFadeInOut>();
			// The exit trigger overlaps the worm at the origin, so the fade starts at once. Scene
			// 3 is still loaded after 1 s, and scene 2 loads 0.2 s later.
			Make("Exit", typeof(CollideAndFadeToBlack), typeof(BoxCollider2D)).GetComponent<BoxCollider2D>().isTrigger = true;
		});
		Host.Run(1f);
		Assert.True(Fade("Scripts") > 0.9f);
		Assert.Equal(3, Application.loadedLevel);
		Host.Run(0.2f);
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void ScreenSleepIsTurnedOffAndBackOn()
	{
		Make("Awake", typeof(ScreenDisableSleep));
		// Each setting is checked right after Make, with no step in between.
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		Make("Asleep", typeof(ScreenEnableSleep));
		Assert.Equal(SleepTimeout.SystemSetting, Screen.sleepTimeout);
	}
}
