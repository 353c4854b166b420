/*
 * Builds the race scene as plain objects and components, then reads commands from standard input
 * one line at a time until input ends. Each command sets input state, sends a message to a named
 * object, or runs frames and prints one status line. Arguments of the form name=number become
 * PlayerPrefs integers before the race is laid out, and an argument movil is handed to the player
 * as ControlMovil. Run steps Engine.Frame at a fixed 30 frames a second. It lays out the menu
 * whenever a frame switches the loaded level to 1, because LoadLevel removes every root object
 * that was not kept. Status finds everything again by the names that Race and Menu give, and only
 * among active objects.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

// The start: plays the host's part, as the engine would. It lays out the scenes that the game's scene
// files would hold, feeds input, runs frames and sends the messages of the scene's triggers and buttons.
public static class Host
{
	public static void Main(string[] args)
	{
		// Command parsing and the status text both use the invariant culture, so numbers are
		// always read and written with a point, whatever the machine's locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Any argument that splits into exactly two parts at '=' is taken as a setting: car=3
		// stores the integer 3 under car. Other arguments, such as movil, are passed over here,
		// and a value that is not an integer makes int.Parse throw before anything is laid out.
		foreach (var setting in args.Select(a => a.Split('=')).Where(s => s.Length == 2))
			PlayerPrefs.SetInt(setting[0], int.Parse(setting[1]));
		Race(args.Contains("movil"));
		// The loop ends when ReadLine gives null at the end of input.
		for (string line; (line = Console.ReadLine()) != null;)
			Command(line);
	}

	public static void Command(string line)
	{
		// Empty entries are dropped, so a blank line gives no words; FirstOrDefault then gives
		// null, the case that does nothing.
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Arguments are read by position; a missing one makes w[i] throw, and a word that is not a
		// number makes float.Parse throw.
		float Arg(int i) => float.Parse(w[i]);
		switch (w.FirstOrDefault())
		{
			case null:
				break;
			case "run":
				Run(Arg(1));
				Console.WriteLine(Status());
				break;
			case "key":
				// Only the Horizontal axis is driven, and the value stays until the next key
				// command, as a held key would.
				Input.horizontal = Arg(1);
				break;
			case "tilt":
				Input.acceleration = new Vector3(Arg(1), 0, 0);
				break;
			case "touch":
				// One touch at the given screen point replaces any earlier touches and stays until
				// release.
				Input.touches = new[] { new Touch { position = new Vector2(Arg(1), Arg(2)) } };
				break;
			case "release":
				Input.touches = new Touch[0];
				break;
			case "send":
				// Find sees only active objects, so an inactive prefab such as Tanda cannot take a
				// message.
				var target = GameObject.Find(w[1]);
				if (target == null)
					Console.WriteLine("no object " + w[1]);
				else
					target.SendMessage(w[2]);
				break;
			default:
				Console.WriteLine("unknown command: " + line);
				break;
		}
	}

	// Frames at 30 a second; when the code loads level 1, the menu scene is laid out.
	public static void Run(float seconds)
	{
		// The frame count is seconds times 30, rounded: run 0.1 gives 3 frames and run 10 gives
		// 300. Math.Round sends halves to the even number.
		for (int i = 0; i < Math.Round(seconds * 30); i++)
		{
			// The level is read before each frame, so only a change into level 1 lays out the
			// menu, once per load; further frames in level 1 leave it alone.
			int level = Application.loadedLevel;
			Engine.Frame(1 / 30f);
			if (level != 1 && Application.loadedLevel == 1)
				Menu();
		}
	}

	public static string Status()
	{
		// Time, level and road speed are printed in every level; the rest depends on which scene
		// is laid out.
		var s = $"t={Time.time:0.0} level={Application.loadedLevel} speed={TranslateA.speed:0.0}";
		if (Application.loadedLevel == 1)
			return s + " menu cars z=" + string.Join(",", All<TranslateCarMenu>().Select(c => c.transform.position.z.ToString("0")));
		var p = All<Player>().First();
		// Lists the names of the emitters that are emitting now, in the order left, left 2, right,
		// right 2.
		var sparks = new[] { p.guardaRailParticlesIZQ, p.guardaRailParticlesIZQ2, p.guardaRailParticlesDCH, p.guardaRailParticlesDCH2 }.Where(g => g.particleEmitter.emit);
		var inset = p.frenoGUI.pixelInset;
		var cars = All<TranslateCar>().ToList();
		var rain = GameObject.Find("Rain");
		var timer = GameObject.Find("Timer").guiText;
		var points = GameObject.Find("Points").guiText;
		// lit counts the traffic cars' lights that are on, two per car. nitros counts Rotate
		// components whose wheel is false, which Race sets only on the nitro prefab; its clones
		// copy that public field.
		return s + $" x={p.transform.position.x:0.00} rail={p.guardaRailSoundGO.audio.volume} sparks={string.Join(",", sparks.Select(g => g.name))}"
			+ $" brake={(p.frenoGUI.enabled ? inset.x + "," + inset.y : "off")} roads={All<TranslateA>().Count()} cars={cars.Count}"
			+ $" lit={cars.Sum(c => (c.luz1.light.enabled ? 1 : 0) + (c.luz2.light.enabled ? 1 : 0))} nitros={All<Rotate>().Count(r => !r.wheel)}"
			+ $" police={TranslatePolice.distance:0.0} scale={Time.timeScale} fog={RenderSettings.fogDensity:0.0000}"
			+ $" rain={rain.particleEmitter.emit},{rain.audio.volume:0.00} thunder={GameObject.Find("Thunder").light.enabled}"
			+ $" wheel={GameObject.Find("Volante").GetComponent<Animation>().playing} needle={GameObject.Find("Pivot").transform.localEulerAngles.y:0.0}"
			+ $" timer={(timer.enabled ? timer.text : "")} points={(points.enabled ? points.text : "")}";
	}

	/// <summary>
	/// Inactive objects, such as prefabs and their children, are left out, and each object gives at
	/// most its first component of type T.
	/// </summary>
	public static IEnumerable<T> All<T>() where T : Component => Engine.scene.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).Where(c => c != null);

	/// <summary>
	/// The new object sits at x and z in its parent's space, turned turn degrees about y; its y is
	/// always 0.
	/// </summary>
	static GameObject Obj(string name, Transform parent = null, float x = 0, float z = 0, float turn = 0)
	{
		var g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.localPosition = new Vector3(x, 0, z);
		g.transform.localRotation = Quaternion.Euler(0, turn, 0);
		return g;
	}

	/// <summary>
	/// Hands back the object rather than the component, so additions chain, as in
	/// With&lt;Light&gt;().With&lt;RotatePoliceLight&gt;().
	/// </summary>
	static GameObject With<T>(this GameObject g) where T : Component, new()
	{
		g.AddComponent<T>();
		return g;
	}

	// Prefabs are objects that the scene keeps inactive.
	static GameObject Prefab(GameObject g)
	{
		g.SetActive(false);
		return g;
	}

	static AudioClip Clip(string name) => new AudioClip { name = name };

	// A road piece whose autovias is a road prefab that names itself.
	static void Road()
	{
		var prefab = Prefab(Obj("Autovia").With<TranslateA>());
		prefab.GetComponent<TranslateA>().autovias = new[] { prefab };
		// At the start only this piece is active; it begins at z -550 with the same one-prefab
		// list.
		Obj("Road", null, 0, -550).AddComponent<TranslateA>().autovias = new[] { prefab };
	}

	// Level 0. Traffic and police are turned about y, so that their Translate moves them against the road.
	public static void Race(bool movil)
	{
		RenderSettings.fogDensity = 0.01f;
		var car = Obj("Player").With<CharacterController>();
		car.tag = "Player";
		var player = car.AddComponent<Player>();
		player.ControlMovil = movil;
		// Empty markers at x -4 and 4; the guard-rail test finds the car held at these values.
		player.IzqXPos = Obj("IzqXPos", null, -4).transform;
		player.DchXPos = Obj("DchXPos", null, 4).transform;
		player.guardaRailSoundGO = Obj("RailSound", car.transform).With<AudioSource>();
		player.guardaRailParticlesIZQ = Obj("SparksIZQ", car.transform).With<ParticleEmitter>();
		player.guardaRailParticlesIZQ2 = Obj("SparksIZQ2", car.transform).With<ParticleEmitter>();
		player.guardaRailParticlesDCH = Obj("SparksDCH", car.transform).With<ParticleEmitter>();
		player.guardaRailParticlesDCH2 = Obj("SparksDCH2", car.transform).With<ParticleEmitter>();
		player.frenoGUI = Obj("Freno").AddComponent<GUITexture>();
		Obj("Wheel", car.transform).With<Rotate>();
		Road();

		var police = Obj("Police", null, 0, 850, 180);
		var chase = police.AddComponent<TranslatePolice>();
		chase.speed = 15;
		chase.distanceMAX = 40;
		chase.bulletSoundGO = Obj("BulletSound", police.transform).With<AudioSource>();
		chase.bulletStartSound = Clip("bulletStart");
		chase.bulletEndSound = Clip("bulletEnd");
		chase.dolorSound = Clip("dolor");
		chase.blurGO = Obj("Blur");
		Obj("PoliceLight", police.transform).With<Light>().With<RotatePoliceLight>();

		// The wave prefab holds two cars at x -2 and 2, named Car-2 and Car2 by the concatenation;
		// as children, they count as inactive along with it.
		var wave = Prefab(Obj("Tanda", null, 0, -150, 180));
		foreach (var x in new[] { -2, 2 })
		{
			var traffic = Obj("Car" + x, wave.transform, x).AddComponent<TranslateCar>();
			traffic.speed = 5;
			traffic.luz1 = Obj("Luz1", traffic.transform).With<Light>();
			traffic.luz2 = Obj("Luz2", traffic.transform).With<Light>();
		}
		var nitro = Prefab(Obj("Nitro", null, 0, -60).With<Rotate>());
		nitro.GetComponent<Rotate>().wheel = false;
		var manager = Obj("TrafficManager").AddComponent<TrafficManager>();
		manager.Tandas = new[] { wave };
		manager.Nitros = new[] { nitro };
		manager.time = 4;
		manager.nitroTimeMIN = 3;
		manager.nitroTimeMAX = 6;

		var rain = Obj("RainManager").With<AudioSource>().AddComponent<RainManager>();
		rain.nextRainMIN = 3;
		rain.nextRainMAX = 6;
		rain.thunderTime = 0.5f;
		rain.rainMIN = 4;
		rain.rainMAX = 8;
		rain.volumenRainSound = 0.8f;
		rain.fogMAX = 0.05f;
		rain.timeChangeFog = 0.5f;
		rain.thunderSound = Clip("thunder");
		rain.thunderLight = Obj("Thunder").With<Light>();
		rain.FX_Rain = Obj("Rain").With<AudioSource>().With<ParticleEmitter>();

		Obj("Timer").With<GUIText>().AddComponent<Timer>().Points = Obj("Points").With<GUIText>();
		// The needle hangs under a pivot turned 270 degrees about y; Status reads that angle back
		// as needle.
		Obj("Needle", Obj("Pivot", null, 0, 0, 270).transform).With<Velocimeter>();
		var wheel = Obj("Volante").With<Volante>().AddComponent<Animation>();
		// Each clip name the wheel may play gets its own state in the wheel's clips.
		foreach (var clip in new[] { "left", "right", "center" })
			wheel.clips[clip] = new AnimationState();
		Obj("Public").With<Public>();
		Obj("Publicidad").With<Revjava>();
	}

	// Level 1: its own road piece and two cars that loop.
	public static void Menu()
	{
		// The menu needs its own road, since the load removed the race's. Its cars start at z 0
		// and -150 and are named MenuCar0 and MenuCar-150.
		Road();
		foreach (var z in new[] { 0, -150 })
			Obj("MenuCar" + z, null, 0, z).AddComponent<TranslateCarMenu>().speed = 5;
	}
}
