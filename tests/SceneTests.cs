using System;
using UnityEngine;
using Xunit;
using Array = UnityScript.Lang.Array;

public class SceneTests
{
	[Fact]
	public void ThePanelCountsDownToALaterStartWaveAndTheInfoBoxDescribesIt()
	{
		var controller = Demo.Build();
		controller.startOnWave = 2;
		controller.waveStartType = waveStartTypes.timed;
		Frames.Step();
		Assert.Contains("Wave 2 Starting in 3", Frames.gui);
		Assert.Contains("| Survive until time runs out. |", Frames.gui);
		Frames.Run(3.1f);
		Assert.Equal(new[] { "Wave Spawner Demo", "Waves Defined : 3", "In Wave : Wave 2", "Time Left : 9", "[WIN]" }, Frames.gui);
	}

	[Fact]
	public void AWalkerWalksToThePlayerAndDiesWhenClicked()
	{
		var controller = Play.InWave(1);
		var walker = Play.Live("Walker(Clone)")[0];
		Frames.Run(2);
		Assert.InRange(walker.transform.position.z, 17.8f, 18f);
		Assert.InRange(walker.transform.position.x, -0.01f, 0.01f);
		Demo.Do("click Walker(Clone)");
		Assert.False(walker);
		Assert.Equal(1, controller.enemiesKilled);
	}

	[Fact]
	public void ARunnerMovesAlongZAndDiesAfterItsLifeTime()
	{
		var controller = Play.InWave(2);
		var runner = Play.Live("Runner(Clone)")[0];
		var z = runner.transform.position.z;
		Frames.Run(2.8f);
		Assert.True(runner);
		Assert.InRange(runner.transform.position.z - z, 27.9f, 28.1f);
		Frames.Run(0.2f);
		Assert.False(runner);
		Assert.Equal(1, controller.enemiesKilled);
	}

	[Fact]
	public void TheGeneratorFailsTheWaveWhenItsHealthRunsOut()
	{
		var controller = Play.InWave(1);
		var generator = (Generator)GameObject.FindWithTag("Player").GetComponent(typeof(Generator));
		Frames.Run(19);
		Assert.Equal(2, generator.health);
		Assert.Equal(waveStates.inWave, controller.waveState);
		Frames.Run(2);
		Assert.Equal(waveStates.failed, controller.waveState);
		Assert.Equal(3, generator.health);
	}

	[Fact]
	public void ClickingTheButtonTriggersItsConnectedSpawner()
	{
		Play.InWave(3);
		Demo.Do("click Button");
		Assert.Equal(20, Assert.Single(Play.Live("Walker(Clone)")).transform.position.x);
	}

	[Fact]
	public void ASpawnerWithEffectsEmitsOnEachSpawn()
	{
		Play.From(2);
		var said = Play.Output(() =>
		{
			Demo.Do("press Trigger Wave 2");
			Frames.Run(8);
		});
		Assert.Equal(2, ((ParticleEmitter)GameObject.Find("SpawnerA").GetComponent(typeof(ParticleEmitter))).particleCount);
		Assert.DoesNotContain("Error", said);
	}

	[Fact]
	public void AGoalLogsGoalScoredWhenThePlayerRunsIntoIt()
	{
		Frames.Reset();
		var goal = new GameObject("Goal");
		goal.AddComponent(typeof(Trigger));
		goal.AddComponent(typeof(Collider));
		Mover("Player", -3);
		Mover("Untagged", 3);
		var said = Play.Output(() => Frames.Run(1));
		Assert.Equal(1, said.Split("Goal Scored").Length - 1);
	}

	static void Mover(string tag, float x)
	{
		var mover = new GameObject(tag) { tag = tag };
		mover.transform.position = new Vector3(x, 0, 0);
		((Rigidbody)mover.AddComponent(typeof(Rigidbody))).velocity = new Vector3(-2 * x, 0, 0);
		mover.AddComponent(typeof(Collider));
	}

	[Fact]
	public void CompactDropsNullFalseZeroAndEmptyStringsKeepingOrder()
	{
		var compacted = DBUtilities.Compact(new Array(new object[] { 0, "a", null, false, "", 2.5, 0f, true, 0L }));
		Assert.Equal(new object[] { "a", 2.5, true }, compacted.ToArray());
	}

	[Fact]
	public void ASpawnerDrawsAHalfTransparentRedCubeWhereItIs()
	{
		Demo.Build();
		((Spawner)GameObject.Find("SpawnerB").GetComponent(typeof(Spawner))).OnDrawGizmos();
		Assert.Equal(new Color(1, 0, 0, 0.5f), Gizmos.color);
		Assert.Equal(new Vector3(20, 0, 0), Gizmos.cubeCenter);
		Assert.Equal(new Vector3(1, 1, 1), Gizmos.cubeSize);
	}
}
