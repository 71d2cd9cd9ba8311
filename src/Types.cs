/*
 * Shared enums for wave and spawner behaviour, and a two-corner Boundary.
 */
using UnityEngine;

[System.Serializable]
public enum ConstraintAxis {X,Y,Z};
[System.Serializable]
public class Boundary
{
	public Vector2 min = Vector2.zero;
	public Vector2 max = Vector2.zero;
}

[System.Serializable]
public enum betweenWaveTypes {timed, triggered};
[System.Serializable]
public enum spawnTypes {timed, single, triggered};
[System.Serializable]
public enum waveStartTypes {timed, triggered};
/// <summary>
/// SpawnerWave checks betweenWaves before restarting a single-type spawn loop.
/// </summary>
[System.Serializable]
public enum waveStates {unknown, beforeFirst, inWave, betweenWaves, finishedLast, failed};
[System.Serializable]
public enum waveTypes {timed, kill, triggered};
