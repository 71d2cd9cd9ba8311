// The start: does the host's part that Unity plays. It builds in code the demo scene that Unity
// would load, runs frames and takes typed commands, one a line: wait SECONDS, press TEXT, click NAME.
using System;
using System.Globalization;
using UnityEngine;

public static class Demo
{
	// Builds the demo scene on an empty stand-in and returns its controller.
	public static SpawnController Build()
	{
		Frames.Reset();
		var controllerObject = new GameObject("Spawn Controller") { tag = "SpawnController" };
		var controller = (SpawnController)controllerObject.AddComponent(typeof(SpawnController));
		var user = (UserSpawn)controllerObject.AddComponent(typeof(UserSpawn));
		controllerObject.AddComponent(typeof(DemoGUI));
		var info = (InfoGUI)controllerObject.AddComponent(typeof(InfoGUI));
		info.content = new[] {
			"Click 5 enemies before they reach the Player.",
			"Survive until time runs out.",
			"Click the Button to call enemies; press WIN to end the wave."
		};
		controllerObject.AddComponent(typeof(WinButton));

		var player = new GameObject("Player") { tag = "Player" };
		((Generator)player.AddComponent(typeof(Generator))).maxHealth = 3;
		var playerCollider = (Collider)player.AddComponent(typeof(Collider));
		playerCollider.isTrigger = true;
		playerCollider.radius = 1;

		var spawnerA = AddSpawner("SpawnerA", new Vector3(0, 0, 20), 0);
		var spawnerB = AddSpawner("SpawnerB", new Vector3(20, 0, 0), 1);
		var effects = (SpawnEffects)spawnerA.AddComponent(typeof(SpawnEffects));
		effects.p = (ParticleEmitter)spawnerA.AddComponent(typeof(ParticleEmitter));
		var button = new GameObject("Button");
		((SpawnButton)button.AddComponent(typeof(SpawnButton))).connectedSpawner = spawnerB;

		var walker = Frames.Prefab("Walker");
		walker.AddComponent(typeof(Move));
		walker.AddComponent(typeof(KillableByClick));
		walker.AddComponent(typeof(Collider));
		var runner = Frames.Prefab("Runner");
		((SelfDestruct)runner.AddComponent(typeof(SelfDestruct))).lifeTime = 3;
		runner.AddComponent(typeof(Rigidbody));
		runner.AddComponent(typeof(KillableByClick));
		var ghost = Frames.Prefab("Ghost");
		ghost.AddComponent(typeof(NullEnemyScript));

		controller.waveStartType = waveStartTypes.triggered;
		controller.waveStartDelay = 3;
		controller.startOnWave = 1;
		controller.allSpawners = new[] { spawnerA, spawnerB };
		controller.spawnerNamesBuiltin = new[] { spawnerA.name, spawnerB.name };
		// Wave 1: five walkers to kill, and UserSpawn's objective of 5 kills.
		AddWave(controller, "Wave 1", waveTypes.kill, 0,
			Entry(user, 0, spawnTypes.timed, walker, 5),
			Entry(user, 1, spawnTypes.timed, null, 0)).additionalObjective = true;
		// Wave 2: 10 seconds of runners, one after each death, beside walkers that never end.
		var endless = Entry(user, 1, spawnTypes.timed, walker, 1);
		endless.finite = false;
		endless.spawnEvery = 2;
		AddWave(controller, "Wave 2", waveTypes.timed, 10, Entry(user, 0, spawnTypes.single, runner, 2), endless);
		// Wave 3: ghosts that do not count, walkers called by the Button, ended by WIN.
		var ghosts = Entry(user, 0, spawnTypes.timed, ghost, 3);
		ghosts.countTowardsWave = false;
		AddWave(controller, "Wave 3", waveTypes.triggered, 0, ghosts, Entry(user, 1, spawnTypes.triggered, walker, 3));
		controller.ResetWaveNames();
		return controller;
	}

	static GameObject AddSpawner(string name, Vector3 position, int id)
	{
		var spawner = new GameObject(name) { tag = "Spawner" };
		spawner.transform.position = position;
		((Spawner)spawner.AddComponent(typeof(Spawner))).setID(id);
		return spawner;
	}

	static SpawnerWave Entry(UserSpawn user, int spawner, spawnTypes type, GameObject enemy, int count)
	{
		var entry = (SpawnerWave)ScriptableObject.CreateInstance(typeof(SpawnerWave));
		entry.user = user;
		entry.thisSpawner = spawner;
		entry.spawnType = type;
		entry.spawnAfter = 1;
		entry.enemyListEditor[0] = enemy;
		entry.enemyCountEditor[0] = count;
		return entry;
	}

	static Wave AddWave(SpawnController controller, string name, waveTypes type, float time, params SpawnerWave[] entries)
	{
		var wave = (Wave)ScriptableObject.CreateInstance(typeof(Wave));
		wave.waveID = controller.highestWave;
		wave.waveName = name;
		wave.waveType = type;
		wave.timeInWave = time;
		wave.spawnerWaveArray = entries;
		controller.waveArray[controller.highestWave++] = wave;
		return wave;
	}

	// Runs one command; an unknown command, button or name is said so.
	public static void Do(string command)
	{
		var parts = command.Trim().Split(' ', 2);
		var argument = parts.Length > 1 ? parts[1].Trim() : "";
		if (parts[0] == "wait" && float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
		{
			Frames.Run(seconds);
		}
		else if (parts[0] == "press")
		{
			if (Frames.Press(argument)) Frames.Run(2 * Time.deltaTime);
			else Console.WriteLine("No button \"" + argument + "\" on the screen.");
		}
		else if (parts[0] == "click")
		{
			var target = GameObject.Find(argument);
			if (target) target.SendMessage("Clicked");
			else Console.WriteLine("Nothing named \"" + argument + "\" in the scene.");
		}
		else
		{
			Console.WriteLine("Unknown command: " + command + " (wait SECONDS, press TEXT, click NAME)");
		}
	}

	public static void Main()
	{
		Build();
		Frames.Step();
		Show();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (line.Trim().Length == 0) continue;
			Console.WriteLine("> " + line);
			Do(line);
			Show();
		}
	}

	static void Show()
	{
		Console.WriteLine("---- t=" + Time.time.ToString("0.00", CultureInfo.InvariantCulture));
		foreach (var line in Frames.gui) Console.WriteLine("  " + line);
		var names = Array.ConvertAll((Transform[])UnityEngine.Object.FindObjectsOfType(typeof(Transform)), t => t.gameObject.name);
		Console.WriteLine("  Scene: " + string.Join(", ", names));
	}
}
