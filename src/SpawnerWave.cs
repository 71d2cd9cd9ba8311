/*
 * Holds one spawner's settings and progress for a single wave and decides when it emits its next
 * enemy. OnStartWave must run first: it expands the editor's prefab and count pairs into enemyList
 * and sets lastEnemy. ManageSpawn (timed or single type) or SpawnNext then walks spawnCount
 * through that list, sending each enemy out through PerformSpawn. DoneSpawning reports completion
 * to the controller, and ResetWave clears progress for another run.
 */
using UnityEngine;

[System.Serializable]
		
public class SpawnerWave : ScriptableObject
{
	//display lists
	public GameObject[] enemyListEditor = new GameObject[UserSpawn.MaxEnemies];
	public int[] enemyCountEditor = new int[UserSpawn.MaxEnemies];
	public int lastEnemyEditor;
		
	//actual lists and array counters
	public GameObject[] enemyList = new GameObject[UserSpawn.MaxEnemies];
	public int lastEnemy;
	public int spawnCount;
	
	//logic
	public bool doneSpawning = false;
	public bool finite = true;
	public bool countTowardsWave = true;
	
	public spawnTypes spawnType = spawnTypes.timed;
	public float spawnEvery = 1;
	public float spawnAfter;
	public float nextSpawnTime;
	public bool singleSpawnerKilled;
	
	//editor window variables
	public bool folded;
	public int thisSpawner;
	public SpawnController spawnController;
	public UserSpawn user;
	public GameObject GO;
	
	public virtual void ResetWave ()
	{
		doneSpawning = false;	
		nextSpawnTime = 0;
		spawnCount = 0;
		singleSpawnerKilled = false;
	}
	public virtual void OnStartWave ()
	{
		//one list
		int counter = 0;
		// Copies each prefab count times until the first empty slot; for A×2, B×1, then empty,
		// enemyList becomes A, A, B and lastEnemy ends at 3, because it takes the running total
		// before each slot is checked.
		for(int i=0; i<enemyListEditor.Length; i++)
		{
			lastEnemy = counter;
			if(!enemyListEditor[i])
				break;
				
			for(int n = 0; n<enemyCountEditor[i]; n++)
			{
				enemyList[counter] = enemyListEditor[i];
				counter++;
			}
		}
		//timing
		nextSpawnTime = Time.time;
		//single spawn
		if(spawnType == spawnTypes.single)
			SpawnNext();
		//additional setup
		if(!finite || !countTowardsWave)
			DoneSpawning();
	}
	
	public virtual void DoneSpawning ()
	{
		// The flag lets SpawnerComplete go out once per wave until ResetWave clears it.
		if(!doneSpawning)
			spawnController.SendMessage("SpawnerComplete");
		doneSpawning = true;
	}
	public virtual void PerformSpawn ()
	{
		EnemyInfo e = new EnemyInfo(thisSpawner, enemyList[spawnCount]);
	
		if(!countTowardsWave)
			e.countTowardsWave=false;
				
		if(!finite)
		{
			// At the infinite cap nothing spawns and spawnCount stays put, so the same
			// entry is retried.
			if(spawnController.enemiesRemainingInfinite.length < UserSpawn.MaxEnemiesInfinite)
			{
				e.infinite=true;
				spawnController.allSpawners[thisSpawner].SendMessage("Spawn",e);
				spawnCount++;
				user.EnemySpawned(e.enemy, spawnController.allSpawners[thisSpawner]);
			}
		}
		else
		{
			spawnController.allSpawners[thisSpawner].SendMessage("Spawn",e);
			spawnCount++;
			user.EnemySpawned(e.enemy, spawnController.allSpawners[thisSpawner]);
		}
	}
	
	public virtual void SpawnNext ()
	{
		if(!doneSpawning)
		{
			// Past the end, a finite list finishes the spawner while an infinite one wraps to the
			// start.
			if(spawnCount >= lastEnemy)
			{
				if(finite)
					DoneSpawning();
				else
				{
					spawnCount=0;
					// A single-type loop with enemies restarts at once unless the game is between waves.
					if(spawnType==spawnTypes.single && spawnController.waveState!=waveStates.betweenWaves && lastEnemy > 0)
						SpawnNext();
				}
			}
			else
			{
				PerformSpawn();
				// Marks a finite spawner done as soon as its last entry spawns, without another
				// call.
				if(spawnCount>= lastEnemy && finite)
				DoneSpawning();
			}
		}
	}
	
	public virtual void ManageSpawn ()
	{
		if(spawnType == spawnTypes.timed)
		{
			if(!(nextSpawnTime > Time.time))
			{
				if(doneSpawning && finite && countTowardsWave)
				{
				}
				else if(spawnCount >= lastEnemy)
				{
					if(finite)
						DoneSpawning();
					else
						spawnCount = 0;
				}
				else
				{
					PerformSpawn();
					// Adding to the previous due time keeps the cadence: started at 10 with
					// spawnEvery 1, a call at 12.5 spawns and sets 11, so later calls catch up one
					// spawn each.
					nextSpawnTime += spawnEvery;
				}
			}
		}
		else if(spawnType == spawnTypes.single)
		{
			// A single-type spawner waits for singleSpawnerKilled, then spawns one enemy and
			// clears the flag.
			if(singleSpawnerKilled)
			{
				if(!(nextSpawnTime > Time.time))
				{
					if(doneSpawning && finite && countTowardsWave)
					{
					}
					else if(spawnCount >= lastEnemy)
					{
						if(finite)
							DoneSpawning();
						else 
							spawnCount = 0;
					}
					else
					{
						PerformSpawn();
						singleSpawnerKilled = false;
					}
				}
			}
		}
	}
}
