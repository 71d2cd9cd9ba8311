/*
 * Runs a series of waves as a state machine over waveState, which Update advances each frame.
 * TriggerWave schedules a start time, and Update calls StartWave once that time passes. While a
 * wave runs, Update calls ManageSpawn on each spawner's entry and ends the wave when IsWaveOver
 * holds. Spawned enemies report back through AddSpawned, IgnoreSpawned, AddInfinite and
 * RemoveSpawned, which keep the lists that decide kill waves. EndWave either advances currentWave
 * or fails the wave, and FullReset and WaveReset rewind; UserSpawn hooks run at each transition.
 * SynchSpawners renumbers spawners and keeps each wave's spawner entries aligned with allSpawners.
 */
using System;
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;
using Array = UnityScript.Lang.Array;

[Serializable]
public partial class SpawnController : MonoBehaviour
{
    /// <summary>
    /// Awake sets this to the controller that woke most recently, and Start warns when more than
    /// one controller is tagged.
    /// </summary>
    [NonSerialized]
    public static SpawnController accessController;
    public UserSpawn user;
    public int maxWaves;
    public waveStates waveState;
    public betweenWaveTypes betweenWaveType;
    public waveStartTypes waveStartType;
    public float waveStartDelay;
    public bool waveStartEnabled;
    public float waveStartTime;
    /// <summary>
    /// The array is sized by UserSpawn.MaxWaves, but Start, FullReset and ResetWaveNames treat only
    /// the first highestWave entries as defined.
    /// </summary>
    public Wave[] waveArray;
    public GameObject[] allSpawners;
    public Array allSpawnerNames;
    /// <summary>
    /// Index i names spawner i, matching allSpawners and each wave's spawnerWaveArray, which name
    /// lookups rely on.
    /// </summary>
    public String[] spawnerNamesBuiltin;
    public int selectedWave;
    public Array waveNames;
    public String[] waveNamesBuiltin;
    public int highestWave;
    public int startOnWave;
    /// <summary>
    /// At runtime this is a zero-based index into waveArray, while startOnWave is one-based.
    /// </summary>
    public int currentWave;
    /// <summary>
    /// enemiesRemaining lists every live spawned enemy. The ForWave list keeps only those counting
    /// towards a kill wave's end, and the Infinite list keeps those flagged infinite.
    /// </summary>
    public Array enemiesRemaining;
    public Array enemiesRemainingForWave;
    public Array enemiesRemainingInfinite;
    /// <summary>
    /// Counts SpawnerComplete calls since StartWave. A kill wave cannot end until this reaches the
    /// spawner count.
    /// </summary>
    public int spawnersComplete;
    public float timeBetweenWaves;
    private float nextSpawnTime;
    public float waveEndTime;
    private bool waveEndTriggered;
    /// <summary>
    /// enemiesKilled runs since the last FullReset. killedAtStart is its value at StartWave, so the
    /// difference gives kills in the current wave.
    /// </summary>
    public int enemiesKilled;
    public int killedAtStart;
    public bool deleteLocked;

    public SpawnController()
    {
        maxWaves = UserSpawn.MaxWaves;
        betweenWaveType = betweenWaveTypes.timed;
        waveArray = new Wave[UserSpawn.MaxWaves];
        allSpawnerNames = new Array();
        waveNames = new Array();
        waveNamesBuiltin = new String[UserSpawn.MaxWaves];
        // Start and FullReset overwrite this starting value.
        currentWave = 1;
        enemiesRemaining = new Array();
        enemiesRemainingForWave = new Array();
        enemiesRemainingInfinite = new Array();
        timeBetweenWaves = 2;
    }

    public virtual void Awake()
    {
        // Every state change calls a hook on user, so UserSpawn must sit on this same object.
        user = this.gameObject.GetComponent("UserSpawn") as UserSpawn;
        accessController = this;
    }

    public virtual void Start()
    {
        if (GameObject.FindGameObjectsWithTag("SpawnController").GetLength(0) > 1) Debug.LogWarning("Multiple Spawn Controllers in the scene! Problems may arise with more than one Spawn Controller.");
        enemiesKilled = 0;
        // A startOnWave of 3 with highestWave 5 gives currentWave 2. Values of 0 or 6 fall back to
        // index 0.
        if (startOnWave <= 0 || startOnWave > highestWave)
        {
            Debug.LogWarning("Invalid entry in 'Start On Wave' field of spawn controller; defaulting to wave 1");
            currentWave = 0;
        }
        else
        {
            currentWave = (startOnWave - 1);
        }
        waveState = waveStates.beforeFirst;
        var i = 0;
        for (i = 0; i < highestWave; i++)
        {
            var j = 0;
            for (j = 0; j < allSpawners.GetLength(0); j++)
            {
                // This gives each defined wave's spawner entries a link back to this controller,
                // which needs at least allSpawners.Length entries per wave.
                waveArray[i].spawnerWaveArray[j].spawnController = this;
            }
        }
        // A timed start queues the first wave at once, while a triggered start waits for an
        // outside TriggerWave call, such as a GUI button.
        if (waveStartType == waveStartTypes.timed) TriggerWave();
    }

    public virtual void EndWave()
    {
        TagSpawned[] spawns;
        // Stats are recorded before pass or fail is decided, so failed waves keep them too.
        waveArray[currentWave].timeTaken = (Time.time - waveArray[currentWave].timeStart);
        waveArray[currentWave].killedInWave = enemiesKilled - killedAtStart;
        user.WaveCompleted();
        if (waveArray[currentWave].objectiveCompleted)
        {
            // The last wave is judged by the name array's length: with 3 names, passing index 2
            // finishes the game.
            if (currentWave == (waveNamesBuiltin.GetLength(0) - 1))
            {
                user.FinalWaveComplete();
                waveState = waveStates.finishedLast;
            }
            else
            {
                user.WavePassed();
                waveState = waveStates.betweenWaves;
            }
            spawns = FindObjectsOfType(typeof(TagSpawned)) as TagSpawned[];
            var l = 0;
            for (l = 0; l < spawns.Length; l++)
            {
                // On a pass, every TagSpawned object in the scene is handled. In timed waves that
                // allow stragglers they are only untracked and stay alive; otherwise each dies and
                // is destroyed.
                if (waveArray[currentWave].allowStragglers && waveArray[currentWave].waveType == waveTypes.timed)
                {
                    spawns[l].RemoveWithoutKilling();
                }
                else
                {
                    spawns[l].Die();
                    UnityEngine.Object.Destroy(spawns[l].gameObject);
                }
            }
            // The index advances on every pass, including the final one, leaving it one past the
            // last defined wave.
            currentWave++;
        }
        else
        {
            // The index stays put, so WaveReset replays this same wave.
            FailWave();
        }
    }

    public virtual void Update()
    {
        if (waveState == waveStates.beforeFirst)
        {
            if (waveStartEnabled == true && Time.time > waveStartTime)
            {
                StartWave();
                waveState = waveStates.inWave;
            }
        }
        else if (waveState == waveStates.inWave)
        {
            // The end check runs before spawning, so a wave that is over spawns nothing more that
            // frame.
            if (IsWaveOver())
            {
                EndWave();
            }
            else
            {
                var i = 0;
                for (i = 0; i < allSpawners.GetLength(0); i++)
                {
                    if (waveArray[currentWave].spawnerWaveArray[i] == null)
                    {
                        Debug.Log("obj null");
                    }
                    waveArray[currentWave].spawnerWaveArray[i].ManageSpawn();
                }
            }
        }
        else if (waveState == waveStates.betweenWaves)
        {
            // TriggerWave sets waveStartEnabled, so a timed break triggers only once and the next
            // wave starts timeBetweenWaves seconds later.
            if (waveStartEnabled == false && betweenWaveType == betweenWaveTypes.timed) TriggerWave();
            if (waveStartEnabled == true && Time.time > waveStartTime)
            {
                StartWave();
                waveState = waveStates.inWave;
            }
        }
        else if (waveState == waveStates.finishedLast)
        {
        }
    }

    /// <summary>
    /// The delay depends on state: waveStartDelay before the first wave and timeBetweenWaves
    /// between waves. In any other state only the flag is set. With Time.time 10 and
    /// timeBetweenWaves 2, the next wave starts at 12.
    /// </summary>
    public virtual void TriggerWave()
    {
        user.WaveTriggered();
        waveStartEnabled = true;
        if (waveState == waveStates.beforeFirst)
        {
            waveStartTime = (Time.time + waveStartDelay);
        }
        else if (waveState == waveStates.betweenWaves)
        {
            waveStartTime = (Time.time + timeBetweenWaves);
        }
    }

    public virtual void TriggerSpawn(GameObject GO)
    {
        // The spawner's id picks its entry in the current wave, and only entries of triggered type
        // spawn.
        if (waveState == waveStates.inWave && (GO.GetComponent(typeof(Spawner)) as Spawner).id < waveArray[currentWave].spawnerWaveArray.GetLength(0))
        {
            SpawnerWave temp = waveArray[currentWave].spawnerWaveArray[(GO.GetComponent(typeof(Spawner)) as Spawner).id];
            if (temp.spawnType == spawnTypes.triggered) temp.SpawnNext();
        }
    }

    public virtual void TriggerSpawnByName(String spawnerName)
    {
        var i = 0;
        var target = default(SpawnerWave);
        // The first matching name wins, so duplicate spawner names resolve to the lowest index.
        for (; i < spawnerNamesBuiltin.GetLength(0); i++)
        {
            if (spawnerName == spawnerNamesBuiltin[i])
            {
                target = waveArray[currentWave].spawnerWaveArray[i];
                break;
            }
        }
        // An unknown name leaves the target null and is ignored.
        if (target != null && target.spawnType == spawnTypes.triggered) target.SpawnNext();
    }

    public virtual void StartWave()
    {
        user.WaveStarted();
        // Clearing the flag lets a later break call TriggerWave again.
        waveStartEnabled = false;
        // Only the full and per-wave lists are cleared; the infinite list carries over.
        enemiesRemaining.Clear();
        enemiesRemainingForWave.Clear();
        spawnersComplete = 0;
        killedAtStart = enemiesKilled;
        var i = 0;
        for (i = 0; i < allSpawners.GetLength(0); i++)
        {
            waveArray[currentWave].spawnerWaveArray[i].OnStartWave();
        }
        waveArray[currentWave].timeStart = Time.time;
        // With Time.time 30 and timeInWave 60, a timed wave ends at 90.
        if (waveArray[currentWave].waveType == waveTypes.timed) waveEndTime = (Time.time + waveArray[currentWave].timeInWave);
        // A wave with no additional objective counts as complete from its start. Otherwise
        // CompleteObjective must run before EndWave, or the wave fails.
        if (!waveArray[currentWave].additionalObjective) waveArray[currentWave].objectiveCompleted = true;
        waveArray[currentWave].killedInWave = 0;
    }

    /// <summary>
    /// A timed wave ends on time whatever enemies remain. A kill wave ends when no counted enemies
    /// remain and every spawner has reported complete. Any other type returns false here and needs
    /// EndWave called from outside.
    /// </summary>
    public virtual bool IsWaveOver()
    {
        var value = false;
        if (waveArray[currentWave].waveType == waveTypes.timed)
        {
            if (Time.time >= waveEndTime) value = true;
        }
        else if (waveArray[currentWave].waveType == waveTypes.kill && enemiesRemainingForWave.length == 0 && spawnersComplete >= allSpawners.GetLength(0)) value = true;
        return value;
    }

    /// <summary>
    /// Update has no branch for the failed state, so nothing runs until WaveReset or FullReset.
    /// </summary>
    public virtual void FailWave()
    {
        waveState = waveStates.failed;
        user.WaveFailed();
    }

    public virtual void KillEnemy()
    {
        enemiesKilled++;
    }

    /// <summary>
    /// A full reset runs first and the saved index is then restored, so kills are still zeroed and
    /// every wave's spawner entries are reset.
    /// </summary>
    public virtual void WaveReset(float delay)
    {
        var savedWave = currentWave;
        FullReset(delay);
        currentWave = savedWave;
        user.WaveReset();
    }

    public virtual void FullReset(float delay)
    {
        // currentWave is set first, as Start picks it, since RemoveSpawned reads
        // waveArray[currentWave] and after the final wave it stands past the last defined wave.
        if (startOnWave <= 0 || startOnWave > highestWave) currentWave = 0;
        else currentWave = (startOnWave - 1);
        waveState = waveStates.beforeFirst;
        waveStartEnabled = false;
        // Spawns are reset first, so no EnemyDeath hook runs, and none of them counts as a kill.
        var spawns = FindObjectsOfType(typeof(TagSpawned)) as TagSpawned[];
        var l = 0;
        for (l = 0; l < spawns.Length; l++)
        {
            spawns[l].ResetDone();
            spawns[l].RemoveWithoutKilling();
            UnityEngine.Object.Destroy(spawns[l].gameObject);
        }
        var i = 0;
        // Each defined wave's spawner entries are reset and its objective flag is cleared.
        for (i = 0; i < highestWave; i++)
        {
            var j = 0;
            for (j = 0; j < allSpawners.GetLength(0); j++)
            {
                waveArray[i].spawnerWaveArray[j].ResetWave();
            }
            waveArray[i].objectiveCompleted = false;
        }
        enemiesKilled = 0;
        // A timed start queues the first wave delay seconds from now; a triggered start waits for
        // TriggerWave.
        if (waveStartType == waveStartTypes.timed)
        {
            TriggerWave();
            // This replaces the time TriggerWave just set from waveStartDelay, so a delay of 0
            // starts the wave on the next Update that sees time pass.
            waveStartTime = (Time.time + delay);
        }
        user.FullReset();
    }

    /// <summary>
    /// Spawner.Spawn reaches this through SendMessage for each enemy. IgnoreSpawned later drops
    /// enemies that do not count from the wave list.
    /// </summary>
    public virtual void AddSpawned(GameObject GO)
    {
        enemiesRemaining.Add(GO);
        enemiesRemainingForWave.Add(GO);
    }

    public virtual void IgnoreSpawned(GameObject GO)
    {
        enemiesRemainingForWave.Remove(GO);
    }

    public virtual void AddInfinite(GameObject GO)
    {
        enemiesRemainingInfinite.Add(GO);
    }

    /// <summary>
    /// Removes the first matching entry from each list the enemy's flags place it in. For a
    /// single-spawn entry during a wave, it schedules the next spawn: with Time.time 40 and
    /// spawnAfter 5, that is 45.
    /// </summary>
    public virtual void RemoveSpawned(EnemyInfo e)
    {
        var i = 0;
        for (i = 0; i < enemiesRemaining.length; i++)
        {
            // The list elements are untyped, so the runtime helper does the comparison.
            if (RuntimeServices.EqualityOperator(enemiesRemaining[i], e.enemy))
            {
                enemiesRemaining.RemoveAt(i);
                break;
            }
        }
        if (e.countTowardsWave)
        {
            i = 0;
            for (i = 0; i < enemiesRemainingForWave.length; i++)
            {
                if (RuntimeServices.EqualityOperator(enemiesRemainingForWave[i], e.enemy))
                {
                    enemiesRemainingForWave.RemoveAt(i);
                    break;
                }
            }
        }
        if (e.infinite)
        {
            i = 0;
            for (i = 0; i < enemiesRemainingInfinite.length; i++)
            {
                if (RuntimeServices.EqualityOperator(enemiesRemainingInfinite[i], e.enemy))
                {
                    enemiesRemainingInfinite.RemoveAt(i);
                    break;
                }
            }
        }
        if (waveArray[currentWave].spawnerWaveArray[e.spawnerId].spawnType == spawnTypes.single && waveState == waveStates.inWave)
        {
            waveArray[currentWave].spawnerWaveArray[e.spawnerId].nextSpawnTime = (Time.time + waveArray[currentWave].spawnerWaveArray[e.spawnerId].spawnAfter);
            waveArray[currentWave].spawnerWaveArray[e.spawnerId].singleSpawnerKilled = true;
        }
    }

    public virtual void SpawnerComplete()
    {
        spawnersComplete++;
    }

    /// <summary>
    /// The argument is ignored and the last defined wave is always dropped: with highestWave 4,
    /// waveArray[3] is cleared.
    /// </summary>
    public virtual void DeleteWave(int ignore)
    {
        highestWave--;
        waveArray[highestWave] = null;
        ResetWaveNames();
    }

    /// <summary>
    /// Rebuilds the names of defined waves, in order, from each wave's waveName.
    /// </summary>
    public virtual void ResetWaveNames()
    {
        waveNames.Clear();
        var i = 0;
        for (i = 0; i < highestWave; i++)
        {
            waveNames.Add(waveArray[i].waveName);
        }
        // The final wave is judged by this array's length, so it holds the defined waves only.
        waveNamesBuiltin = waveNames.ToBuiltin(typeof(String)) as String[];
    }

    /// <summary>
    /// Realigns spawners with wave data in two passes. First, spawner slots that test false are
    /// dropped from every wave up to the first empty wave entry, and survivors are renumbered in
    /// order, so [A, missing, C] gives A id 0 and C id 1. Then tagged spawners still at id -1 get
    /// the next ids, and each defined wave gains a new entry for them.
    /// </summary>
    public virtual void SynchSpawners()
    {
        var spawners = new Array();
        var nextId = 0;
        var tempSpawnWavesArray = new Array();
        if (allSpawners.Length == 0)
        {
        }
        else
        {
            var w = 0;
            for (w = 0; w < waveArray.Length; w++)
            {
                nextId = 0;
                if (waveArray[w])
                {
                    tempSpawnWavesArray.Clear();
                    var i = 0;
                    for (i = 0; i < allSpawners.Length; i++)
                    {
                        // A destroyed or unassigned spawner tests false and loses its entry in
                        // this wave.
                        if (allSpawners[i])
                        {
                            tempSpawnWavesArray.Add(waveArray[w].spawnerWaveArray[i]);
                            (tempSpawnWavesArray[nextId] as SpawnerWave).user = this.gameObject.GetComponent("UserSpawn") as UserSpawn;
                            (tempSpawnWavesArray[nextId] as SpawnerWave).thisSpawner = nextId;
                            (allSpawners[i].GetComponent(typeof(Spawner)) as Spawner).id = nextId;
                            nextId++;
                        }
                    }
                    waveArray[w].spawnerWaveArray = tempSpawnWavesArray.ToBuiltin(typeof(SpawnerWave)) as SpawnerWave[];
                }
                else
                {
                    break;
                }
            }
            var j = 0;
            for (j = 0; j < allSpawners.Length; j++)
            {
                if (allSpawners[j])
                {
                    spawners.Add(allSpawners[j]);
                }
            }
        }
        var newOnes = GameObject.FindGameObjectsWithTag("Spawner");
        // New ids continue after the kept spawners.
        nextId = spawners.length;
        var n = 0;
        for (n = 0; n < newOnes.Length; n++)
        {
            if ((newOnes[n].GetComponent(typeof(Spawner)) as Spawner).id == -1)
            {
                (newOnes[n].GetComponent(typeof(Spawner)) as Spawner).id = nextId;
                spawners.Add(newOnes[n]);
                var i = 0;
                // New entries are added only to the first highestWave waves.
                for (i = 0; i < highestWave; i++)
                {
                    tempSpawnWavesArray = new Array((IEnumerable)waveArray[i].spawnerWaveArray);
                    var spawnerWave = (ScriptableObject.CreateInstance(typeof(SpawnerWave)) as SpawnerWave);
                    spawnerWave.thisSpawner = nextId;
                    spawnerWave.spawnController = this;
                    spawnerWave.user = this.gameObject.GetComponent("UserSpawn") as UserSpawn;
                    tempSpawnWavesArray.Add(spawnerWave);
                    waveArray[i].spawnerWaveArray = tempSpawnWavesArray.ToBuiltin(typeof(SpawnerWave)) as SpawnerWave[];
                }
                nextId++;
            }
        }
        allSpawnerNames.Clear();
        // allSpawners is rebuilt from kept then new spawners, so position i matches spawner id i.
        allSpawners = spawners.ToBuiltin(typeof(GameObject)) as GameObject[];
        var k = 0;
        for (k = 0; k < allSpawners.Length; k++)
        {
            allSpawnerNames.Add(allSpawners[k].name);
        }
        spawnerNamesBuiltin = allSpawnerNames.ToBuiltin(typeof(String)) as String[];
    }

    /// <summary>
    /// EndWave reads this flag to decide between passing and failing.
    /// </summary>
    public virtual void CompleteObjective()
    {
        waveArray[currentWave].objectiveCompleted = true;
    }

    public virtual void IncompleteObjective()
    {
        waveArray[currentWave].objectiveCompleted = false;
    }

    /// <summary>
    /// Uses the same lookup as TriggerSpawnByName and returns null when no name matches.
    /// </summary>
    public virtual SpawnerWave SpawnerByName(String n)
    {
        SpawnerWave sw = null;
        var i = 0;
        for (i = 0; i < spawnerNamesBuiltin.GetLength(0); i++)
        {
            if (n == spawnerNamesBuiltin[i])
            {
                sw = waveArray[currentWave].spawnerWaveArray[i];
                break;
            }
        }
        return sw;
    }

    public virtual Wave Current()
    {
        return waveArray[currentWave];
    }
    public virtual void Main()
    {
    }
}
