/*
 * Holds the size limits used by the wave arrays, and empty hooks for wave and enemy events that a
 * game can fill in.
 */
using UnityEngine;

[System.Serializable]
		
public class UserSpawn : MonoBehaviour
{

	public SpawnController spawnScript;

	// Register user calls and any additional launch/reset/quit actions here

	[System.NonSerialized]
	public static	int MaxWaves		= 100;
	[System.NonSerialized]
	public static	int MaxSpawners		= 50;
	[System.NonSerialized]
	public static	int	MaxEnemies		= 100;
	[System.NonSerialized]
	public static	int	MaxEnemiesInfinite= 10;
	
	public virtual void Awake () 
	{
		spawnScript = gameObject.GetComponent("SpawnController") as SpawnController;
	}
	
	//wave methods
	public virtual void WaveTriggered ()
	{
	}
	public virtual void WaveStarted ()
	{
	}
	public virtual void WaveCompleted ()
	{
		// An example objective: in the first wave, five or more kills complete it.
		if(spawnScript.currentWave==0 && spawnScript.Current().killedInWave >= 5)	//the if (user objective)
			spawnScript.CompleteObjective();
	}
	public virtual void WavePassed ()
	{
	}
	public virtual void FinalWaveComplete ()
	{
	}
	public virtual void WaveFailed ()
	{
	}
	public virtual void WaveReset ()
	{
	}
	public virtual void FullReset ()
	{
	}	
	public virtual void EnemySpawned (GameObject enemyGO, GameObject spawnerGO)
	{
		// Tells the spawner and its children to emit, without an error if none handles SpawnEmit.
		spawnerGO.BroadcastMessage("SpawnEmit",SendMessageOptions.DontRequireReceiver);
	}
	public virtual void EnemyDeath (GameObject enemyGO)
	{
	}
}
