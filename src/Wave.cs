/*
 * Stores one wave's identity, type, timing, kill count, objective flags and up to MaxSpawners
 * spawner entries.
 */
using UnityEngine;

[System.Serializable]
public class Wave : ScriptableObject
{
	public int waveID;
	public string waveName;
	public SpawnerWave[] spawnerWaveArray = new SpawnerWave[UserSpawn.MaxSpawners];
	public waveTypes  waveType = waveTypes.kill;
	public float timeInWave;
	public float timeStart;
	public float timeTaken;
	public float killedInWave;
	public bool objectiveCompleted;
	
	public bool	additionalObjective;
	public bool	allowStragglers;
}
