using System.Linq;
using UnityEngine;
using Xunit;

public class WaveTests
{
	[Fact]
	public void TheStartPlaysTheFirstWaveFromTypedCommands()
	{
		Play.From(1);
		Demo.Do("press Trigger Wave 1");
		Demo.Do("wait 8");
		Assert.Equal(5, Play.Live("Walker(Clone)").Length);
		Play.Click("Walker(Clone)", 5);
		Demo.Do("wait 0.1");
		Assert.Contains("Between Waves", Frames.gui);
		Assert.Contains("Enemies Killed This Wave: 5", Frames.gui);
		Assert.Contains("Time Taken: 5", Frames.gui);
	}

	[Fact]
	public void TheStartSaysSoOfAnUnknownCommandButtonOrName()
	{
		Play.From(1);
		var said = Play.Output(() =>
		{
			Demo.Do("jump");
			Demo.Do("press Nothing");
			Demo.Do("click Nobody");
		});
		Assert.Contains("Unknown command: jump", said);
		Assert.Contains("No button \"Nothing\"", said);
		Assert.Contains("Nothing named \"Nobody\"", said);
	}

	[Fact]
	public void WavesRunFromTheStartWaveThroughTimedGapsToTheFinalWave()
	{
		var controller = Play.InWave(2);
		Assert.Equal(1, controller.currentWave);
		Frames.Run(10);
		Assert.Equal(waveStates.betweenWaves, controller.waveState);
		Frames.Run(2.1f);
		Assert.Contains("In Wave : Wave 3", Frames.gui);
		Frames.Run(30);
		Assert.Equal(waveStates.inWave, controller.waveState);
		Demo.Do("press WIN");
		Assert.Contains("Final Wave Complete!", Frames.gui);
	}

	[Theory]
	[InlineData(3, 2, false)]
	[InlineData(4, 0, true)]
	public void StartOnWaveChoosesTheFirstWaveOrWarnsAndFallsBackToWaveOne(int startOnWave, int firstWave, bool warned)
	{
		SpawnController controller = null;
		var said = Play.Output(() => controller = Play.From(startOnWave));
		Assert.Equal(firstWave, controller.currentWave);
		Assert.Equal(warned, said.Contains("Invalid entry in 'Start On Wave'"));
	}

	[Fact]
	public void AKillWaveEndsOnlyWhenEveryCountedEnemyIsDeadAndEverySpawnerIsDone()
	{
		var controller = Play.InWave(1);
		Play.Click("Walker(Clone)", 1);
		Frames.Run(0.5f);
		Assert.Equal(waveStates.inWave, controller.waveState);
		Frames.Run(4.5f);
		Play.Click("Walker(Clone)", 3);
		Frames.Run(0.1f);
		Assert.Equal(waveStates.inWave, controller.waveState);
		Play.Click("Walker(Clone)", 1);
		Frames.Run(0.1f);
		Assert.Equal(waveStates.betweenWaves, controller.waveState);
	}

	[Fact]
	public void ATimedSpawnerSpawnsItsListEverySpawnEverySeconds()
	{
		Play.InWave(1);
		Frames.Run(2);
		Assert.Equal(3, Play.Live("Walker(Clone)").Length);
		Frames.Run(5);
		Assert.Equal(5, Play.Live("Walker(Clone)").Length);
	}

	[Fact]
	public void ASingleSpawnerSpawnsTheNextEnemySpawnAfterSecondsAfterAKill()
	{
		Play.InWave(2);
		Play.Click("Runner(Clone)", 1);
		Frames.Run(0.9f);
		Assert.Empty(Play.Live("Runner(Clone)"));
		Frames.Run(0.2f);
		Assert.Single(Play.Live("Runner(Clone)"));
		// An endless single spawner with no enemies spawns nothing and lets the wave run.
		var controller = Play.From(2);
		controller.waveArray[1].spawnerWaveArray[0].enemyListEditor[0] = null;
		controller.waveArray[1].spawnerWaveArray[0].finite = false;
		Demo.Do("press Trigger Wave 2");
		Frames.Run(3.1f);
		Assert.Equal(waveStates.inWave, controller.waveState);
		Assert.Empty(Play.Live("Runner(Clone)"));
	}

	[Fact]
	public void AnInfiniteSpawnerKeepsSpawningUpToItsCap()
	{
		var controller = Play.From(2);
		controller.waveArray[1].spawnerWaveArray[1].spawnEvery = 0.1f;
		Demo.Do("press Trigger Wave 2");
		Frames.Run(6);
		Assert.Equal(UserSpawn.MaxEnemiesInfinite, Play.Live("Walker(Clone)").Length);
		Play.Click("Walker(Clone)", 1);
		Frames.Run(0.2f);
		Assert.Equal(UserSpawn.MaxEnemiesInfinite, Play.Live("Walker(Clone)").Length);
	}

	[Fact]
	public void EnemiesThatDoNotCountLeaveAKillWaveToEnd()
	{
		var controller = Play.From(1);
		var uncounted = controller.waveArray[0].spawnerWaveArray[1];
		uncounted.enemyListEditor[0] = controller.waveArray[0].spawnerWaveArray[0].enemyListEditor[0];
		uncounted.enemyCountEditor[0] = 2;
		uncounted.countTowardsWave = false;
		Demo.Do("press Trigger Wave 1");
		Frames.Run(8);
		foreach (var tag in (TagSpawned[])UnityEngine.Object.FindObjectsOfType(typeof(TagSpawned)))
			if (tag.countTowardsWave) tag.gameObject.SendMessage("Clicked");
		Assert.Equal(2, Play.Live("Walker(Clone)").Length);
		Frames.Run(0.1f);
		Assert.Equal(waveStates.betweenWaves, controller.waveState);
	}

	[Fact]
	public void ATriggeredSpawnerSpawnsOnlyWhenTriggeredDuringAWave()
	{
		var controller = Play.From(3);
		var spawner = GameObject.Find("SpawnerB");
		controller.TriggerSpawn(spawner);
		Demo.Do("press Trigger Wave 3");
		Frames.Run(3.1f);
		Assert.Empty(Play.Live("Walker(Clone)"));
		controller.TriggerSpawn(spawner);
		controller.TriggerSpawnByName("SpawnerB");
		Assert.Equal(2, Play.Live("Walker(Clone)").Length);
	}

	[Fact]
	public void AKillIsCountedAndARemovalIsNot()
	{
		var controller = Play.InWave(3);
		Frames.Run(3);
		Assert.Empty(Play.Live("Ghost(Clone)"));
		Assert.Equal(0, controller.enemiesRemaining.length);
		Assert.Equal(0, controller.enemiesKilled);
		Demo.Do("click Button");
		Demo.Do("click Walker(Clone)");
		Assert.Equal(1, controller.enemiesKilled);
	}

	[Fact]
	public void AnObjectiveWaveFailsUnlessItsObjectiveIsComplete()
	{
		var controller = Play.From(1);
		controller.waveArray[0].spawnerWaveArray[0].enemyCountEditor[0] = 4;
		var hooks = (PassCounter)controller.gameObject.AddComponent(typeof(PassCounter));
		controller.user = hooks;
		Demo.Do("press Trigger Wave 1");
		Demo.Do("wait 8");
		Play.Click("Walker(Clone)", 4);
		Demo.Do("wait 0.1");
		Assert.Contains("Failed Wave : Wave 1", Frames.gui);
		Assert.Equal(0, hooks.passed);
	}

	// A game's hooks that count the waves passed.
	class PassCounter : UserSpawn
	{
		public int passed;

		public override void WavePassed()
		{
			passed++;
		}
	}

	[Fact]
	public void RestartWaveReplaysTheFailedWaveAndRestartFromBeginningGoesBackToTheFirst()
	{
		var controller = Play.InWave(1);
		Demo.Do("wait 5");
		Play.Click("Walker(Clone)", 5);
		Demo.Do("wait 2.2");
		var generator = (Generator)GameObject.FindWithTag("Player").GetComponent(typeof(Generator));
		Demo.Do("wait 9.5");
		generator.health = 0;
		Frames.Step();
		Demo.Do("press Restart wave");
		Assert.Equal(1, controller.currentWave);
		Assert.Equal(0, controller.enemiesKilled);
		Assert.Empty(Play.Live("Walker(Clone)"));
		Demo.Do("press Trigger Wave 2");
		Demo.Do("wait 3.1");
		Assert.Single(Play.Live("Runner(Clone)"));
		generator.health = 0;
		Frames.Step();
		Demo.Do("press Restart from beginning");
		Assert.Equal(0, controller.currentWave);
		Assert.False(controller.waveArray[0].objectiveCompleted);
		Assert.Empty(Play.Live("Runner(Clone)").Concat(Play.Live("Walker(Clone)")));
		Assert.Contains("[Trigger Wave 1]", Frames.gui);
	}

	[Fact]
	public void RestartAfterTheFinalWaveGoesBackToTheStartWave()
	{
		var controller = Play.InWave(3);
		Demo.Do("click Button");
		Demo.Do("click Walker(Clone)");
		Demo.Do("press WIN");
		Demo.Do("press Restart");
		Assert.Equal(2, controller.currentWave);
		Assert.Equal(0, controller.enemiesKilled);
		Assert.Contains("[Trigger Wave 3]", Frames.gui);
	}

	[Fact]
	public void DeleteWaveDropsTheLastWaveAndItsName()
	{
		var controller = Play.From(1);
		controller.DeleteWave(0);
		Assert.Equal(2, controller.highestWave);
		Assert.Null(controller.waveArray[2]);
		Assert.Equal(new[] { "Wave 1", "Wave 2" }, controller.waveNamesBuiltin);
	}

	[Fact]
	public void SynchSpawnersPacksIdsAfterADestroyedSpawnerAndRegistersANewOne()
	{
		var controller = Play.From(1);
		var entryOfB = controller.waveArray[2].spawnerWaveArray[1];
		UnityEngine.Object.Destroy(GameObject.Find("SpawnerA"));
		var spawnerC = (Spawner)new GameObject("SpawnerC") { tag = "Spawner" }.AddComponent(typeof(Spawner));
		controller.SynchSpawners();
		Assert.Equal(new[] { "SpawnerB", "SpawnerC" }, controller.spawnerNamesBuiltin);
		Assert.Equal(0, ((Spawner)controller.allSpawners[0].GetComponent(typeof(Spawner))).id);
		Assert.Equal(1, spawnerC.id);
		Assert.Same(entryOfB, controller.waveArray[2].spawnerWaveArray[0]);
		Assert.Equal(0, entryOfB.thisSpawner);
		Assert.All(controller.waveArray.Take(3), wave => Assert.Equal(1, wave.spawnerWaveArray[1].thisSpawner));
	}

	[Fact]
	public void SpawnerByNameAndCurrentLookUpTheCurrentWave()
	{
		var controller = Play.From(2);
		Assert.Same(controller.waveArray[1], controller.Current());
		Assert.Same(controller.waveArray[1].spawnerWaveArray[1], controller.SpawnerByName("SpawnerB"));
		Assert.Null(controller.SpawnerByName("Nobody"));
	}
}
