using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	readonly StringWriter output = new StringWriter();

	public GameTests()
	{
		// The scripts, the engine and the ad stand-ins keep static state: flags, handlers and
		// collections are cleared so each test starts from the same one.
		foreach (var type in new[] { typeof(Engine), typeof(Input), typeof(AdMob), typeof(Chartboost), typeof(TPAdmobManager), typeof(TPChartboostManager) })
			foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (field.FieldType == typeof(bool) || typeof(Delegate).IsAssignableFrom(field.FieldType)) field.SetValue(null, null);
				else field.FieldType.GetMethod("Clear", Type.EmptyTypes)?.Invoke(field.GetValue(null), null);
		// Globals and Time are not in the list above; a test that pauses would otherwise leave
		// timeScale near zero for the next test.
		Globals.selectedColor = default;
		Time.timeScale = 1;
		// Every printed line lands in this test's own writer, which Lines splits and Count
		// compares whole lines against.
		Console.SetOut(output);
		// The loop above cleared Engine.scenes, so the scene builders must be registered again
		// before any Load.
		Program.RegisterScenes();
	}

	HUDManager Hud => Engine.Find<HUDManager>();

	Color Paint => Hud.carBody.transform.renderer.materials[1].color;

	string[] Lines => output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);

	/// <summary>
	/// Substring(14) drops the 14-character "level loaded: " prefix, leaving the scene name in load
	/// order.
	/// </summary>
	IEnumerable<string> Levels => Lines.Where(l => l.StartsWith("level loaded: ")).Select(l => l.Substring(14));

	int Count(string line) => Lines.Count(l => l == line);

	/// <summary>
	/// One frame after loading gives the new scene's scripts Awake, Start and one Update before the
	/// test looks at them.
	/// </summary>
	static void Open(string scene)
	{
		Engine.Load(scene);
		Engine.Frame();
	}

	[Fact]
	public void SplashStartsBothNetworksThenOpensTheMenuAfterTwoAndAHalfSeconds()
	{
		Engine.Load("splash");
		// At 30 frames a second, 2.4 s is 72 frames and the splash still shows; 0.2 s more makes
		// 78 frames, past the 75 of 2.5 s.
		Program.Wait(2.4f);
		Assert.Equal("splash", Application.loadedLevelName);
		Assert.True(TPAdmobManager.HasCachedInsterstitial());
		Assert.True(TPChartboostManager.HasCachedInterstitial());
		Program.Wait(0.2f);
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void MenuShowsBannerAndPopupAndPaintsAndStoresTheFirstColourWhenNoneIsPicked()
	{
		Engine.Load("splash");
		// 81 frames carries the run past the switch at 2.5 s, so the menu has loaded and run its
		// scripts.
		Program.Wait(2.7f);
		Assert.Equal(1, Count("AdMob: banner made at TopCenter"));
		Assert.Equal(1, Count("AdMob: interstitial shown"));
		Assert.Equal(Hud.colors[0], Paint);
		Assert.Equal(Hud.colors[0], Globals.selectedColor);
	}

	[Fact]
	public void MenuKeepsAPickedColour()
	{
		var picked = new Color(0.2f, 0.4f, 1);
		Globals.selectedColor = picked;
		Open("menu");
		Assert.Equal(picked, Paint);
		Assert.Equal(picked, Globals.selectedColor);
		Hud.colorPressed4();
		// colors[4] is (0, 0, 1), which differs from the picked (0.2, 0.4, 1), so the reload
		// proves that the new choice was stored.
		Assert.Equal(0, Hud.colors[4].r);
		Open("menu");
		Assert.Equal(Hud.colors[4], Paint);
		Assert.Equal(Hud.colors[4], Globals.selectedColor);
	}

	[Fact]
	public void ColourButtonsPaintTheBodyAndStoreTheColour()
	{
		Open("menu");
		for (int i = 0; i < 6; i++)
		{
			// colorPressed0 to colorPressed5 pair with the six colours that Program gives the HUD.
			typeof(HUDManager).GetMethod("colorPressed" + i).Invoke(Hud, null);
			Assert.Equal(Hud.colors[i], Paint);
			Assert.Equal(Hud.colors[i], Globals.selectedColor);
		}
	}

	[Fact]
	public void PlayGoesThroughTheLoaderToTheGameWithThePickedColour()
	{
		Open("menu");
		Hud.colorPressed2();
		var picked = Hud.colors[2];
		Hud.playPressed();
		// Three frames are enough for the menu, the loader and the game to load, in that order.
		Program.Wait(0.1f);
		Assert.Equal(new[] { "menu", "loader", "game" }, Levels);
		Assert.Equal(picked, Paint);
	}

	[Fact]
	public void EscapePausesAndResumesTheGame()
	{
		Open("game");
		Program.Press("Escape");
		// Pausing leaves timeScale just above zero rather than at zero, so the range starts at
		// float.Epsilon.
		Assert.InRange(Time.timeScale, float.Epsilon, 0.001f);
		Assert.True(Hud.pauseMenuObject.activeSelf);
		Program.Press("Escape");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Hud.pauseMenuObject.activeSelf);
	}

	[Fact]
	public void EscapeInTheMenuDoesNothing()
	{
		Open("menu");
		Program.Press("Escape");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Hud.pauseMenuObject.activeSelf);
	}

	[Theory]
	[InlineData("restartPressed", "game")]
	[InlineData("exitPressed", "menu")]
	public void LeavingAPausedGameGoesThroughTheLoaderAtNormalSpeed(string button, string scene)
	{
		Open("game");
		Program.Press("Escape");
		// The button is pressed while paused; the asserts then check that the next scene runs at
		// full speed with the pause menu hidden.
		typeof(HUDManager).GetMethod(button).Invoke(Hud, null);
		Program.Wait(0.1f);
		Assert.Equal(new[] { "game", "loader", scene }, Levels);
		Assert.Equal(1, Time.timeScale);
		Assert.False(Hud.pauseMenuObject.activeSelf);
	}

	[Fact]
	public void ExitGameQuits()
	{
		Open("game");
		Hud.exitGamePressed();
		Assert.True(Engine.quit);
	}

	[Fact]
	public void PopupPrefersAdMobThenChartboostAndAsksBothToCacheAgain()
	{
		TPAdmobManager.RequestInterstitial(false);
		TPChartboostManager.CacheInterstitial(true);
		Engine.Frame();
		// AdMob has a loaded interstitial, so it takes this popup and Chartboost's cached ad
		// stays.
		PopupAdManager.ShowPopupAd();
		Assert.Equal(1, Count("AdMob: interstitial shown"));
		Assert.True(TPChartboostManager.HasCachedInterstitial());
		// From here AdMob requests fail. The final counts, two Chartboost caches and two AdMob
		// failures, come from the requests each manager made again after the popups.
		AdMob.noFill = true;
		Engine.Frame();
		PopupAdManager.ShowPopupAd();
		Engine.Frame();
		Assert.Equal(1, Count("Chartboost: interstitial shown at cblocation"));
		Assert.Equal(2, Count("Chartboost: interstitial cached at cblocation"));
		Assert.Equal(2, Count("AdMob: interstitial failed to load"));
	}

	[Fact]
	public void F9SavesTheNextFreeScreenshotName()
	{
		var before = Directory.GetCurrentDirectory();
		// Screenshots are written by relative name, so each run gets a fresh temporary folder, and
		// the finally block restores the old one.
		Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory().FullName);
		try
		{
			// An existing screenshot1.png must be left untouched; the two presses take the next
			// free names, 2 and 3.
			File.WriteAllText("screenshot1.png", "earlier");
			Open("game");
			Program.Press("F9");
			Program.Press("F9");
			Assert.Equal("earlier", File.ReadAllText("screenshot1.png"));
			Assert.True(File.Exists("screenshot2.png"));
			Assert.True(File.Exists("screenshot3.png"));
		}
		finally
		{
			Directory.SetCurrentDirectory(before);
		}
	}

	[Fact]
	public void ViewportFitsThePreviewCameraToItsCorners()
	{
		Open("menu");
		var camera = Engine.Find<UIViewport>().GetComponent<Camera>();
		// Corners (100, 500) and (300, 200) on the 800 by 600 screen give x 100/800 = 0.125, y
		// 200/600, width 200/800 = 0.25 and height 300/600 = 0.5.
		Assert.Equal(new Rect(0.125f, 200f / 600, 0.25f, 0.5f), camera.rect);
		Assert.Equal(0.5f, camera.orthographicSize);
	}

	[Fact]
	public void TopBannerIsMadeOnceAndShownAgainAfterHiding()
	{
		TPAdmobManager.ShowTopBanner(false);
		Engine.Frame();
		TPAdmobManager.HideBanner();
		TPAdmobManager.ShowTopBanner(false);
		// The lines must be exactly these three: the second ShowTopBanner shows the hidden banner
		// again instead of making another.
		Assert.Equal(new[] { "AdMob: banner made at TopCenter", "AdMob: banner hidden", "AdMob: banner shown" }, Lines);
	}

	[Fact]
	public void AFailedBannerIsMadeAnew()
	{
		TPAdmobManager.Init();
		AdMob.noFill = true;
		TPAdmobManager.ShowTopBanner(false);
		Engine.Frame();
		TPAdmobManager.ShowTopBanner(false);
		Assert.Equal(2, Count("AdMob: banner made at TopCenter"));
	}

	[Fact]
	public void InterstitialIsRequestedOnlyWhenNoneIsReady()
	{
		TPAdmobManager.RequestInterstitial(false);
		Engine.Frame();
		Assert.True(TPAdmobManager.HasCachedInsterstitial());
		TPAdmobManager.RequestInterstitial(false);
		Engine.Frame();
		Assert.Equal(1, Count("AdMob: interstitial loaded"));
	}

	[Fact]
	public void ForceShowShowsTheNextArrivingInterstitialAtOnce()
	{
		TPAdmobManager.Init();
		TPAdmobManager.RequestInterstitial(false);
		// The forced request, made while the first is still unanswered, shows the arriving ad at
		// once and leaves none cached.
		TPAdmobManager.RequestInterstitial(true);
		Engine.Frame();
		Assert.Equal(1, Count("AdMob: interstitial shown"));
		Assert.False(TPAdmobManager.HasCachedInsterstitial());
	}

	[Fact]
	public void AFailedInterstitialCancelsForceShow()
	{
		TPAdmobManager.Init();
		AdMob.noFill = true;
		TPAdmobManager.RequestInterstitial(false);
		TPAdmobManager.RequestInterstitial(true);
		Engine.Frame();
		AdMob.noFill = false;
		// This ad arrives after the failure, and no popup may follow because the failure cancelled
		// the force.
		AdMob.requestInterstital("later", "later");
		Engine.Frame();
		Assert.Equal(0, Count("AdMob: interstitial shown"));
	}

	[Fact]
	public void ChartboostInterstitialIsCachedWhenNoneIsOrWhenForced()
	{
		TPChartboostManager.CacheInterstitial();
		Engine.Frame();
		TPChartboostManager.CacheInterstitial();
		Engine.Frame();
		Assert.Equal(1, Count("Chartboost: interstitial cached at cblocation"));
		// Forcing caches again even though one ad is already cached, so the count rises to 2.
		TPChartboostManager.CacheInterstitial(true);
		Engine.Frame();
		Assert.Equal(2, Count("Chartboost: interstitial cached at cblocation"));
		TPChartboostManager.DisplayAd();
		Assert.Equal(1, Count("Chartboost: interstitial shown at cblocation"));
		Assert.False(TPChartboostManager.HasCachedInterstitial());
	}

	[Fact]
	public void ChartboostVideoIsCachedOnlyWhenNoneIs()
	{
		TPChartboostManager.CacheVideo();
		Engine.Frame();
		TPChartboostManager.CacheVideo();
		Engine.Frame();
		Assert.Equal(1, Count("Chartboost: rewarded video cached at cblocation_vid"));
		TPChartboostManager.DisplayVideo();
		Assert.Equal(1, Count("Chartboost: rewarded video shown at cblocation_vid"));
		Assert.False(TPChartboostManager.HasCachedVideo());
	}

	[Fact]
	public void MoreAppsTellsItsListenersUntilTheyAreCleared()
	{
		TPChartboostManager.Init();
		int told = 0;
		TPChartboostManager.moreAppsCached += () => told++;
		TPChartboostManager.CacheMoreApps();
		Engine.Frame();
		Assert.Equal(1, told);
		// This removes the counting handler, so the second cache leaves told at 1.
		TPChartboostManager.ClearAllEvents();
		TPChartboostManager.CacheMoreApps();
		Engine.Frame();
		Assert.Equal(1, told);
		TPChartboostManager.ShowMoreApps();
		Assert.Equal(1, Count("Chartboost: more apps shown"));
	}
}
