/*
 * xUnit tests drive the game through Host as the example's standard input does, then check the
 * printed Debug.Log lines and where objects stand. Play sends console output to a StringWriter,
 * restarts the game in a scene and runs commands. Run runs further commands and returns only the
 * text printed since the previous call, so each assertion sees one step's output. Reach and Step
 * run single frames to watch movement. Because Engine, Input, Time and PlayerPrefs are static, the
 * tests run one at a time and each begins with Host.Start.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	StringWriter output = new StringWriter();

	// Starts the game in SCENE, as the example does, and runs the commands.
	string Play(string scene, params string[] commands)
	{
		// The stub's Debug.Log writes to the console, so every log line lands in this writer.
		Console.SetOut(output);
		Host.Start(scene);
		return Run(commands);
	}

	// Runs the commands and returns what was printed since the last call.
	string Run(params string[] commands)
	{
		foreach (var command in commands)
			Host.Run(command);
		var printed = output.ToString();
		// Clearing the buffer makes the next call return only its own output.
		output.GetStringBuilder().Clear();
		return printed;
	}

	/// <summary>
	/// GameObject.Find skips inactive objects, so a hidden or destroyed name throws a
	/// NullReferenceException here.
	/// </summary>
	static Transform Find(string name) { return GameObject.Find(name).transform; }

	/// <summary>
	/// Counts lines equal to the text, not lines containing it.
	/// </summary>
	static int Count(string printed, string line) { return printed.Split('\n').Count(l => l == line); }

	// Runs frames until NAME comes within the given distance of TARGET.
	void Reach(string name, string target, float within)
	{
		// Fails after 300 frames, which are 6 seconds of game time at 0.02 a frame, so a walker
		// that never arrives ends the test.
		for (int frame = 0; Vector3.Distance(Find(name).position, Find(target).position) >= within; frame++)
		{
			Assert.True(frame < 300, name + " never reached " + target);
			Run("wait 1");
		}
	}

	// One frame's step of NAME on the ground.
	float Step(string name)
	{
		var before = Find(name).position;
		Run("wait 1");
		// Gives the distance covered in exactly one frame, to compare with the speed the host set,
		// such as 0.2 for the dog.
		return Vector3.Distance(before, Find(name).position);
	}

	[Fact]
	public void MainMenuButtonsPlayOpenAndExit()
	{
		Assert.Contains("sound touch\nOpenURL https://play.google.com/store/apps/developer?id=Example+Dev+Team\n", Play("0", "click Moreapps"));
		Assert.Contains("sound touch\nOpenURL market://details?id=com.exampledev.carTransporter3d\n", Run("click rateus"));

		// Escape only opens the dialog on Android, the platform Start sets.
		Assert.Contains("ExitDialoge active True\n", Run("key Escape"));
		Assert.All(new[] { "play", "Moreapps", "rateus" }, b => Assert.False(Find(b).GetComponent<Button>().interactable));
		// While the dialog is open the buttons are not interactable, so clicking play runs a frame
		// but loads nothing.
		Assert.DoesNotContain("LoadLevel", Run("click play"));
		Assert.Contains("sound touch\nExitDialoge active False\n", Run("click No"));
		Assert.All(new[] { "play", "Moreapps", "rateus" }, b => Assert.True(Find(b).GetComponent<Button>().interactable));
		Assert.Contains("sound touch\nQuit\n", Run("click Yes"));

		// LevelSelection exists at once because Host.Frame rebuilds scene 1 right after the frame
		// that asked for it.
		Assert.Contains("sound touch\nLoadLevel 1\n", Run("click play"));
		Assert.NotNull(GameObject.Find("LevelSelection"));
	}

	[Fact]
	public void BackKeyOffAndroidOpensNoDialog()
	{
		Play("0");
		// Set after Play, since Start always sets Android.
		Application.platform = RuntimePlatform.WindowsEditor;
		Assert.DoesNotContain("ExitDialoge", Run("key Escape"));
	}

	[Fact]
	public void MenuSceneShowsAdsAndTheDogCatchesTheThief()
	{
		var start = Play("0", "wait 1");
		Assert.Contains("ad: banner SmartBanner loaded at Bottom\nad: banner shown\n", start);
		Assert.Contains("ad: interstitial loaded\nad: leadbolt interstitial shown\n", start);
		Assert.Contains("Thief plays Death\n", start);
		Assert.Equal(0.5f, Find("Pivot").rotation.y, 3);
		Assert.Equal(0.2f, Step("Dog"), 3);
		Assert.Equal(0.1f, Step("Thief"), 3);

		Assert.Contains("Dog plays jump\nThief plays Death\n", Run("wait 400"));
		Assert.InRange(Vector3.Distance(Find("Dog").position, Find("Thief").position), 13.8f, 14);
		// A sum of zero means both have stopped, so the chase is over.
		Assert.Equal(0, Step("Dog") + Step("Thief"));
	}

	[Fact]
	public void MenuCameraTurnsAndEasesBetweenItsTwoViews()
	{
		Play("0", "wait 100");
		var follow = GameObject.Find("Main Camera").GetComponent<SmoothFollow>();
		Assert.Equal(30, Find("CameraPivot").rotation.y, 1);
		Assert.Equal((8, 5), (follow.distance, follow.height));

		Run("wait 200");
		Assert.InRange(follow.distance, 14, 15);
		Assert.InRange(follow.height, 7.5f, 8);

		Run("wait 200");
		Assert.InRange(follow.distance, 8, 8.5f);
		Assert.InRange(follow.height, 5, 5.5f);
	}

	[Fact]
	public void PickerUnlocksTheFirstLevelAndLoadsOnlyUnlockedOnes()
	{
		Assert.Contains("ad: interstitial loaded\n", Play("1", "wait 1"));
		Assert.Equal(1, PlayerPrefs.GetInt("levels"));

		Assert.Equal("CenterImage shows Level2\nLocks active True\nsound touch\n", Run("click Right"));
		// Only level 1 is unlocked, so selecting the second image gives just the touch sound.
		Assert.Equal("sound touch\n", Run("click Select"));
		Assert.Equal("CenterImage shows Level1\nLocks active False\nsound touch\n", Run("click Left"));
		// Selecting the first image saves level 2 and loads scene 2, which Build makes into the
		// playing level with the enemy.
		Assert.Equal("sound touch\nLoading active True\nLoadLevel 2\n", Run("click Select"));
		Assert.Equal(2, PlayerPrefs.GetInt("level"));
		Assert.NotNull(GameObject.Find("Enemy"));
	}

	[Fact]
	public void PickerStopsAtBothEndsAndGoesBack()
	{
		Play("1", "wait 1");
		// At either end an arrow does nothing at all, not even the touch sound.
		Assert.Equal("", Run("click Left"));
		Run("click Right", "click Right");
		Assert.Equal("", Run("click Right"));
		Assert.Equal("sound touch\nLoadLevel 0\n", Run("click BackButton"));
		Assert.NotNull(GameObject.Find("Dog"));
	}

	[Fact]
	public void EnemyFiresAtThePlayerThenRunsThenWalksBackToIt()
	{
		Play("2", "wait 1");
		Assert.Equal(0, Find("Enemy").rotation.y, 1);
		// Over frames 2 to 100 exactly one shot is fired, and its bullet spawns 0.2 along z from
		// the enemy at the origin.
		var firing = Run("wait 99");
		Assert.Equal(1, Count(firing, "sound gunshot"));
		Assert.Equal(1, Count(firing, "Bullet(Clone) spawned at (0.0, 0.0, 0.2)"));

		Run("wait 50");
		Assert.Equal(0.9f, Step("Enemy"), 3);
		Assert.DoesNotContain("gunshot", Run("wait 190"));

		Assert.Equal(1, Count(Run("wait 20"), "sound gunshot"));
		var enemy = Find("Enemy");
		Assert.Equal(1, Vector3.Dot(enemy.forward, (Find("Player").position - enemy.position).normalized), 3);
		Assert.Equal(0, Step("Enemy"));
	}

	[Fact]
	public void EnemyWalksItsWaypointsInALoopWhileThePlayerIsAway()
	{
		Play("2");
		// With the player at z 200, only the waypoints steer the enemy.
		Find("Player").position = new Vector3(0, 0, 200);
		Assert.Equal(0.2f, Step("Enemy"), 3);
		foreach (var waypoint in new[] { "Waypoint1", "Waypoint2", "Waypoint3", "Waypoint1" })
			Reach("Enemy", waypoint, 3);
	}

	[Fact]
	public void EnemyIgnoresAPlayerStraightBehindIt()
	{
		Play("2");
		Find("Player").position = new Vector3(-40, 0, 0);
		Assert.DoesNotContain("gunshot", Run("wait 60"));
	}

	[Fact]
	public void EnemyStopsOnPlayerDeathAndTimeScaleEasesBack()
	{
		Play("2", "wait 1");
		// PlayerDeath is called directly and timeScale is lowered by hand. One frame later
		// timeScale has moved 0.4 percent of the way from 0.5 to 1, giving 0.502.
		GameObject.Find("Enemy").GetComponent<EnemyScript>().PlayerDeath();
		Time.timeScale = 0.5f;
		Assert.Contains("Enemy plays Death\n", Run("wait 1"));
		Assert.Equal(0.5f + 0.5f * 0.004f, Time.timeScale, 5);
		Assert.DoesNotContain("gunshot", Run("wait 400"));
		Assert.Equal(0, Step("Enemy"));
	}

	[Fact]
	public void EachHitTakesABarSegmentAndTheNextAfterZeroEndsTheGame()
	{
		// Keeps only sound, activation, Died and Player lines, so the order of events can be
		// compared as a list. Three hits each hide one bar, and the fourth spawns Died at the
		// player's position, destroys the player and shows GameOver.
		var events = Play("2", "wait 1000").Split('\n').Where(l => l.StartsWith("sound") || l.Contains(" active ") || l.StartsWith("Died") || l.StartsWith("Player"));
		Assert.Equal(new[] { "sound gunshot", "Bar1 active False", "sound gunshot", "Bar2 active False", "sound gunshot", "Bar3 active False",
			"sound gunshot", "Died(Clone) spawned at (0.0, 0.0, 40.0)", "Player destroyed", "GameOver active True" }, events);
		Assert.Null(GameObject.Find("Player"));
	}

	[Fact]
	public void TrafficDrivesToItsWaypointsAndLoopsThem()
	{
		Play("2");
		Assert.Equal(0.9f, Step("Car"), 3);
		// Within 9 counts as arriving, and coming back to Street1 shows the route repeats.
		foreach (var waypoint in new[] { "Street1", "Street2", "Street1" })
			Reach("Car", waypoint, 9);
	}

	[Fact]
	public void AdTestButtonsShowAnInterstitialOnlyOnceLoaded()
	{
		// The first frame's output, which includes the Start calls, is not checked.
		Play("testscene", "tap 100 100");
		const string banner = "ad: banner SmartBanner loaded at Bottom\nad: banner shown\n";
		Assert.Equal(banner, Run("tap 100 100"));
		Assert.Equal("ad: interstitial loaded\n", Run("tap 100 200"));
		// This tap also shows the interstitial loaded by the previous tap, and the stub uses it
		// up.
		Assert.Equal(banner + "ad: interstitial shown\n", Run("tap 100 100"));
		Assert.Equal("ad: leadbolt interstitial shown\n", Run("tap 100 300"));
	}

	[Fact]
	public void ImageEffectsBlitThroughTheirMaterials()
	{
		// angle, center and radius print as RenderDistortion stored them, with Vector2 shown to
		// one decimal.
		Assert.Equal("blit source to destination through Sepia\n"
			+ "blit source to destination through Twirl angle=50 center=(0.5, 0.5) radius=(0.3, 0.3)\n"
			+ "blit source to destination through Vortex angle=50 center=(0.5, 0.5) radius=(0.4, 0.4)\n", Play("effects", "wait 1"));
	}
}
