/*
 * Drives the example's scenes through Host and the engine loop under xUnit. Each game script is
 * checked by the positions, speeds, flags and logged lines it leaves behind. Engine, Time, Input
 * and PlayerPrefs are static, so the assembly attribute turns off parallel runs. For each test the
 * constructor resets that state, clears the scripts' static fields and redirects Console into a
 * fresh log. Most tests lay out the race and run its first frame, then set TranslateA.speed or
 * input directly and run some 1/30 second frames before reading state back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A test for each part of the game, through the example's scenes as the start lays them out; the engine's state is static.
public class GameTests
{
	/// <summary>
	/// Debug.Log writes to Console, so every logged line lands here; Lines gives the non-empty
	/// lines, trimmed.
	/// </summary>
	readonly StringWriter log = new StringWriter();

	public GameTests()
	{
		// Reset does not know the scripts' own static fields, so the next three are cleared by
		// hand.
		Engine.Reset();
		TranslateA.speed = 0;
		RainManager.rainFog = false;
		Velocimeter.frenandose = false;
		Console.SetOut(log);
	}

	// Lays out the race and runs its first frame (Awake, Start).
	static void Race(string setting = "none", int value = 0, bool movil = false)
	{
		// With no setting given, a key named none is written, so car, freno and vol all read 0.
		PlayerPrefs.SetInt(setting, value);
		Host.Race(movil);
		Host.Run(1 / 30f);
	}

	static GameObject Find(string name) => GameObject.Find(name);
	static string Sparks() => string.Join(",", new[] { "SparksIZQ", "SparksIZQ2", "SparksDCH", "SparksDCH2" }.Where(n => Find(n).particleEmitter.emit));
	string[] Lines() => log.ToString().Split('\n').Select(l => l.Trim()).Where(l => l != "").ToArray();
	/// <summary>
	/// Two touches, of which only the first, at 120,40, places the brake icon.
	/// </summary>
	static void Touch() => Input.touches = new[] { new Touch { position = new Vector2(120, 40) }, new Touch { position = new Vector2(300, 200) } };

	[Theory]
	[InlineData(1, 12, false)]
	[InlineData(2, 10, false)]
	[InlineData(3, 8, true)]
	[InlineData(0, 15, false)]
	public void Steering_KeysOrTiltMoveTheCarByRoadSpeedOverTheVolRate(int vol, float rate, bool movil)
	{
		Race("vol", vol, movil);
		TranslateA.speed = -101;
		Input.horizontal = 0.5f;
		Input.acceleration = new Vector3(-0.5f, 0, 0);
		Host.Run(1 / 30f);
		// Expected x is input / 30 * speed * 4.5 / rate. For vol 1 the rate is 12: 0.5/30 * -101 *
		// 4.5/12 ≈ -0.631. In movil mode the tilt of -0.5 is used instead of the key, so the sign
		// flips.
		Assert.Equal((movil ? -0.5f : 0.5f) / 30 * -101 * 4.5f / rate, Find("Player").transform.position.x, 3);
	}

	[Theory]
	[InlineData(1, -4, "SparksDCH,SparksDCH2")]
	[InlineData(-1, 4, "SparksIZQ,SparksIZQ2")]
	public void GuardRail_HoldsTheCarWithSoundAndSparks_AndBrakesAtMost50(float key, float x, string sparks)
	{
		Race();
		TranslateA.speed = -101;
		Input.horizontal = key;
		// Because the road speed is negative, key 1 moves x down, so ten seconds carry the car to
		// the -4 rail, whose sparks are the DCH pair.
		Host.Run(10);
		var player = Find("Player");
		Assert.Equal(x, player.transform.position.x);
		Assert.Equal(1, player.GetComponent<Player>().guardaRailSoundGO.audio.volume);
		Assert.Equal(sparks, Sparks());
		// After ten seconds against the rail, the speed is held between -51.2 and -50.8, far above
		// the -101 it started at.
		Assert.InRange(TranslateA.speed, -51.2f, -50.8f);
		Input.horizontal = -key;
		// Steering back for 0.2 seconds, 6 frames, takes the car off the rail; sound, sparks and
		// the braking flag all clear.
		Host.Run(0.2f);
		Assert.Equal(0, player.GetComponent<Player>().guardaRailSoundGO.audio.volume);
		Assert.Equal("", Sparks());
		Assert.False(Velocimeter.frenandose);
	}

	[Fact]
	public void BrakeIcon_ShowsAtTheFirstTouchWhileThereIsOne()
	{
		Race();
		var icon = Find("Freno").GetComponent<GUITexture>();
		Touch();
		Host.Run(0.1f);
		Assert.True(icon.enabled);
		Assert.Equal((120f, 40f), (icon.pixelInset.x, icon.pixelInset.y));
		Input.touches = new Touch[0];
		Host.Run(0.1f);
		Assert.False(icon.enabled);
	}

	[Theory]
	[InlineData("car", 1, 7, 15, 101)]
	[InlineData("car", 2, 9, 15, 101)]
	[InlineData("car", 3, 13, 15, 111)]
	[InlineData("car", 4, 15, 15, 121)]
	[InlineData("car", 5, 5, 15, 101)]
	[InlineData("freno", 1, 5, 17, 101)]
	[InlineData("freno", 2, 5, 19, 101)]
	[InlineData("freno", 3, 5, 21, 101)]
	[InlineData("freno", 4, 5, 23, 101)]
	[InlineData("freno", 5, 5, 15, 101)]
	public void RoadSpeed_FallsByTheCarsRateToItsTopSpeed_AndATouchBrakesByFrenoAtMost50(string setting, int value, float aceleracion, float freno, float top)
	{
		Race(setting, value);
		// After the first frame the speed is one frame's acceleration. The table gives aceleracion
		// 7, 9, 13 and 15 for car 1 to 4, and 5 for car 5 as for no setting.
		Assert.Equal(-aceleracion / 30, TranslateA.speed, 4);
		// Starting one unit short of the top, a second of frames must reach the top speed and pass
		// it by no more than one frame's step.
		TranslateA.speed = 1 - top;
		Host.Run(1);
		Assert.InRange(TranslateA.speed, -top - aceleracion / 30, -top);
		TranslateA.speed = -60;
		Touch();
		Host.Run(1 / 30f);
		// A touch brakes while the car still accelerates, so one frame moves the speed by (freno -
		// aceleracion)/30. With freno 1, that is -60 + (17 - 5)/30 = -59.6.
		Assert.Equal(-60 + (freno - aceleracion) / 30, TranslateA.speed, 4);
		Host.Run(15);
		Assert.True(TranslateA.speed < -10 + freno / 30);
	}

	[Fact]
	public void EndlessRoad_APiecePast400SpawnsOne950Behind_Once_AndDestruirRemovesIt()
	{
		Race();
		TranslateA.speed = -101;
		var road = Find("Road").transform;
		// At 399 the moving piece passes 400 within the second. Both pieces move at the same
		// speed, so the clone stays 950 behind. Only one clone appears, even though the piece
		// stays past 400 for many frames.
		road.position = new Vector3(0, 0, 399);
		Host.Run(1);
		Assert.Equal(2, Host.All<TranslateA>().Count());
		Assert.Equal(road.position.z - 950, Find("Autovia(Clone)").transform.position.z, 2);
		// SendMessage runs Destruir at once and the stub removes the object at once, so the count
		// drops without a frame.
		road.gameObject.SendMessage("Destruir");
		Assert.Equal(1, Host.All<TranslateA>().Count());
	}

	[Fact]
	public void TrafficManager_SpawnsAWaveEveryTimeSeconds_AndANitroAtAnIntervalDrawnOnce()
	{
		Race();
		var nitros = new List<float>();
		// Runs single frames up to 13 seconds and notes the time each new nitro clone appears;
		// with manager.time 4, four waves are expected by then.
		while (Time.time < 13)
		{
			Host.Run(1 / 30f);
			if (Engine.scene.Count(g => g.name == "Nitro(Clone)") > nitros.Count)
				nitros.Add(Time.time);
		}
		Assert.Equal(4, Engine.scene.Count(g => g.name == "Tanda(Clone)"));
		// The first nitro gap lies within nitroTimeMIN to nitroTimeMAX, 3 to 6. The next gap must
		// match it to one decimal place, as the interval is drawn once.
		Assert.InRange(nitros[1] - nitros[0], 3, 6);
		Assert.Equal(nitros[1] - nitros[0], nitros[2] - nitros[1], 1);
	}

	[Fact]
	public void TrafficCars_MoveAgainstTheRoad_AreDestroyedPastThePlayer_AndShakeAndLightWhenHit()
	{
		Race();
		// The extra 0.1 seconds let the first wave appear. Find skips the prefab's inactive Car2,
		// so it finds the one in the wave's clone.
		Host.Run(0.1f);
		TranslateA.speed = -101;
		var car = Find("Car2");
		var z = car.transform.position.z;
		Host.Run(1 / 30f);
		Assert.Equal(z + 86f / 30, car.transform.position.z, 2);
		car.SendMessage("FisicaYLuces");
		Host.Run(0.1f);
		var traffic = car.GetComponent<TranslateCar>();
		Assert.True(traffic.luz1.light.enabled && traffic.luz2.light.enabled);
		// The shake shows as a nonzero x in the local rotation quaternion; half a second later the
		// lights are off and x is back at 0.
		Assert.NotEqual(0, car.transform.localRotation.x);
		Host.Run(0.5f);
		Assert.False(traffic.luz1.light.enabled || traffic.luz2.light.enabled);
		Assert.Equal(0, car.transform.localRotation.x);
		Host.Run(2);
		// Two more seconds carry the wave's cars past the player, where they are removed.
		Assert.Equal(0, Host.All<TranslateCar>().Count());
	}

	[Fact]
	public void MenuCars_GoBackToTheirStartOncePast300()
	{
		Host.Menu();
		TranslateA.speed = -101;
		var car = Find("MenuCar-150").transform;
		// Records z over 60 frames, two seconds. Every value stays between -300 and -150, and -150
		// comes back, so the car was sent back to its start.
		var zs = Enumerable.Range(0, 60).Select(i => { Host.Run(1 / 30f); return car.position.z; }).ToList();
		Assert.All(zs, z => Assert.InRange(z, -300, -150));
		Assert.Contains(-150, zs);
	}

	[Fact]
	public void Police_Go2Point5TimesFasterBeyondDistanceMAX()
	{
		Race();
		TranslateA.speed = -101;
		var police = Find("Police").transform;
		var z = police.position.z;
		Host.Run(1 / 30f);
		Assert.Equal(z - 11.5f / 30, police.position.z, 2);
		police.position = new Vector3(0, 0, 20);
		Host.Run(1 / 30f);
		Assert.Equal(20 + 56f / 30, police.position.z, 2);
	}

	[Fact]
	public void BulletTime_SlowsTimeWithBlurAndSounds_ThenBack_AndDoesNotStartAgainWhileItRuns()
	{
		Race();
		// TiempoBala takes effect at once, before any frame: time scale 0.3 and the Blur object
		// active.
		Find("Police").SendMessage("TiempoBala");
		Assert.Equal(0.3f, Time.timeScale);
		Assert.NotNull(Find("Blur"));
		Host.Run(1);
		// A second message while slow time runs must not start it again, so the log holds
		// bulletStart, dolor and bulletEnd once each.
		Find("Police").SendMessage("TiempoBala");
		Host.Run(2.5f);
		Assert.Equal(1, Time.timeScale);
		Assert.Null(Find("Blur"));
		Assert.Equal("PlayOneShot bulletStart,PlayOneShot dolor,PlayOneShot bulletEnd", string.Join(",", Lines().Where(l => l.StartsWith("PlayOneShot"))));
	}

	[Fact]
	public void Needle_TurnsWithAccelerationAndBraking_AndSnapsBackNearAStop()
	{
		Race();
		var pivot = Find("Pivot").transform;
		// From the pivot's rest angle of 270, a speed of -50 turns the needle to 262 and braking
		// turns it to 278. A near stop at -0.5 puts it back at 270 within one frame.
		TranslateA.speed = -50;
		Host.Run(1);
		Assert.Equal(262, pivot.localEulerAngles.y, 1);
		Touch();
		Host.Run(1);
		Assert.Equal(278, pivot.localEulerAngles.y, 1);
		TranslateA.speed = -0.5f;
		Host.Run(1 / 30f);
		Assert.Equal(270, pivot.localEulerAngles.y, 1);
	}

	[Theory]
	[InlineData(-1, 0, "left")]
	[InlineData(0, 0.5f, "right")]
	[InlineData(0, 0.05f, "center")]
	public void SteeringWheel_FollowsKeysOrTilt(float key, float tilt, string clip)
	{
		Race();
		Input.horizontal = key;
		// In the same non-movil race the wheel follows key or tilt: key -1 plays left, a tilt of
		// 0.5 plays right, and a tilt of 0.05 with no key plays center.
		Input.acceleration = new Vector3(tilt, 0, 0);
		Host.Run(1 / 30f);
		Assert.Equal(clip, Find("Volante").GetComponent<Animation>().playing);
	}

	[Fact]
	public void Rain_ThunderThenRainAndFog_ThenOffAndFogBack()
	{
		// rainFog is set before the race so that the rain also thickens the fog. The loop runs
		// until one rain has begun and ended, and fails if that goes past 13 seconds.
		RainManager.rainFog = true;
		Race();
		var rain = Find("Rain");
		bool thunder = false, rained = false;
		float fog = 0;
		while (!rained || rain.particleEmitter.emit)
		{
			Host.Run(1 / 30f);
			thunder |= Find("Thunder").light.enabled;
			if (rain.particleEmitter.emit)
			{
				rained = true;
				fog = RenderSettings.fogDensity;
				Assert.Equal(0.8f, rain.audio.volume);
			}
			Assert.InRange(Time.time, 0, 13);
		}
		Assert.True(thunder);
		Assert.Contains("PlayOneShot thunder", log.ToString());
		// The last fog seen while raining lies between 0.03 and the fogMAX of 0.05. Half a second
		// after the rain stops, the fog is lower but still at least 0.02, and the rain sound is
		// off.
		Assert.InRange(fog, 0.03f, 0.05f);
		Host.Run(0.5f);
		Assert.InRange(RenderSettings.fogDensity, 0.02f, fog);
		Assert.Equal(0, rain.audio.volume);
	}

	[Theory]
	[InlineData(5, "00:05 min")]
	[InlineData(12, "00:12 min")]
	public void GameOver_ShowsTheTimeAndPoints_ResetsTheCar_AndLoadsTheMenu(int seconds, string time)
	{
		// Car 3 is stored so the reset to 0 can be seen; the points text shows the number of
		// seconds run.
		Race("car", 3);
		Host.Run(seconds);
		Find("Timer").SendMessage("GameOver");
		Assert.Equal(time, Find("Timer").guiText.text);
		Assert.Equal(seconds + " POINTS", Find("Points").guiText.text);
		// 0.3 seconds let the game over finish: car is reset to 0, level 1 is loaded, the race is
		// removed and Run lays out the menu.
		Host.Run(0.3f);
		Assert.Equal(0, PlayerPrefs.GetInt("car"));
		Assert.Equal(1, Application.loadedLevel);
		Assert.Null(Find("Player"));
		Assert.NotNull(Find("MenuCar0"));
		// Loading level 0 clears the menu; the new race then accelerates at the default 5 a
		// second, since car is now 0.
		Application.LoadLevel(0);
		Race();
		Assert.Equal(-5f / 30, TranslateA.speed, 4);
	}

	[Fact]
	public void Rotate_WheelsTurnWithRoadSpeed_PickupsSpin_AndDestruirRemovesThem()
	{
		Race();
		Host.Run(0.1f);
		var nitro = Find("Nitro(Clone)").transform.localEulerAngles.y;
		var wheel = Find("Wheel").transform.localEulerAngles.x;
		TranslateA.speed = -101;
		Host.Run(1 / 30f);
		// The wheel turns about x by 100 degrees per unit of road speed per second, 101 * 100/30 ≈
		// 336.7 in one frame; the nitro spins 3 degrees a frame about y.
		Assert.Equal(wheel + 101 * 100 / 30f, Find("Wheel").transform.localEulerAngles.x, 1);
		Assert.Equal(nitro + 3, Find("Nitro(Clone)").transform.localEulerAngles.y, 2);
		Find("Nitro(Clone)").SendMessage("Destruir");
		Assert.Null(Find("Nitro(Clone)"));
	}

	[Fact]
	public void PoliceLight_Spins450DegreesASecond()
	{
		Race();
		Host.Run(0.1f);
		// Time is four frames here, the first plus three, so 0.133 seconds and an angle of 60
		// degrees.
		Assert.Equal(450 * Time.time, Find("PoliceLight").transform.localEulerAngles.y, 1);
	}

	[Fact]
	public void GoogleAds_AskedForASecondAfterStart_KeptThroughALevelLoad_AndShown()
	{
		Race();
		// Nothing from the ads is logged 0.9 seconds after the first frame; 0.2 seconds more pass
		// the one-second mark. The message after LoadLevel shows that the Public object survived
		// the load.
		Host.Run(0.9f);
		Assert.DoesNotContain("Google", log.ToString());
		Host.Run(0.2f);
		Application.LoadLevel(1);
		Find("Public").SendMessage("showinter");
		Find("Public").SendMessage("showbaner");
		Assert.Equal("Google ads: banner requested,Google ads: interstitial loaded,LoadLevel 1,Google ads: interstitial shown,Google ads: banner shown", string.Join(",", Lines()));
	}

	[Fact]
	public void RevMobAds_SessionStartsInTestingMode_ThenBannerAndFullscreenShow()
	{
		Race();
		var ads = Find("Publicidad");
		// The three messages run at once, without a frame, so the log holds only their lines, in
		// order.
		ads.SendMessage("Startsesion");
		ads.SendMessage("SHowbaner");
		ads.SendMessage("FullScreen");
		Assert.Equal(new[] {
			"RevMob: session started", "[RevMob Sample App - javascript] Session Started",
			"RevMob: app ids [Android, YOUR_ANDROID_APP_ID], [IOS, YOUR_IOS_APP_ID]", "RevMob: testing mode WITH_ADS",
			"[RevMob Sample App - JavaScript] Show Banner", "RevMob: banner shown", "[RevMob Sample App - JavaScript] Ad displayed",
			"[RevMob Sample App - JavaScript] Show Fullscreen", "RevMob: fullscreen shown", "[RevMob Sample App - JavaScript] Ad displayed",
		}, Lines());
	}
}
