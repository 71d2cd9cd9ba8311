/*
 * Draws a status panel for the wave demo each GUI pass, reading the scene's SpawnController and
 * calling its TriggerWave, WaveReset and FullReset from buttons. Awake finds the controller by tag
 * and sets the panel rect, and OnGUI relies on both. OnGUI switches on the controller's wave state
 * to pick labels and buttons. MakeWindow holds hint text for waves 1 to 3.
 */
using System;
using UnityEngine;

[Serializable]
public class DemoGUI : MonoBehaviour
{
    public SpawnController spawnController;
    public Rect r;
    public string message;
    public string wave;
    /// <summary>
    /// Starts far off-screen, and nothing moves it, so this rect is never drawn.
    /// </summary>
    public Rect infoWindow = new Rect(5000, 5000, 120, 120);

    public virtual void MakeWindow(int windowID)
    {
        // The hint is chosen by currentWave, and any value other than 1, 2 or 3 shows no label.
        if (spawnController.currentWave == 1) GUILayout.Label("To complete this wave, you must click at least 10 enemies before time runs out!");
        else if (spawnController.currentWave == 2) GUILayout.Label("Clicking these enemies only makes them respawn!The wave ends when time runs out");
        else if (spawnController.currentWave == 3) GUILayout.Label("Kill the golden enemies, and ignore the hordes to win this wave");
        else if (spawnController.currentWave == 4)
        {
        }
    }

    public virtual void Awake()
    {
        GameObject cont;
        // This needs an object tagged SpawnController; without one, cont is null and the
        // GetComponent call throws.
        cont = GameObject.FindWithTag("SpawnController");
        spawnController = cont.GetComponent(typeof(SpawnController)) as SpawnController;
        // This is the area OnGUI lays out in: 250 by 200 pixels, 10 pixels from the top left
        // corner.
        r = new Rect(10, 10, 250, 200);
    }

    public virtual void OnGUI()
    {
        var secondsToStart = 0;
        GUILayout.BeginArea(r);
        GUILayout.Label("Wave Spawner Demo");
        GUILayout.Label("Waves Defined : " + spawnController.highestWave);
        switch (spawnController.waveState)
        {
            case waveStates.beforeFirst:

                wave = spawnController.waveNamesBuiltin[spawnController.currentWave];
                // Before the first wave, a Trigger button shows only for a triggered start with no
                // start pending; once triggered, the countdown replaces it.
                if (!spawnController.waveStartEnabled)
                {
                    if (spawnController.waveStartType == waveStartTypes.triggered)
                    {
                        if (GUILayout.Button("Trigger " + wave))
                        {
                            spawnController.TriggerWave();
                        }
                    }
                }
                else
                {
                    // The countdown is rounded to the nearest second: with waveStartTime 12.6 and
                    // Time.time 10.0, 2.6 shows as 3.
                    secondsToStart = Mathf.RoundToInt((spawnController.waveStartTime - Time.time));
                    GUILayout.Label(wave + " Starting in " + secondsToStart);
                }
                break;
            case waveStates.finishedLast:

                GUILayout.Label("Final Wave Complete!");
                if (GUILayout.Button("Restart")) spawnController.FullReset(0);
                break;
            case waveStates.inWave:

                wave = spawnController.waveNamesBuiltin[spawnController.currentWave];
                GUILayout.Label("In Wave : " + wave);
                // Only timed waves have an end time, so the remaining time is shown only for them,
                // floored: 7.9 seconds shows as 7.
                if (spawnController.waveArray[spawnController.currentWave].waveType == waveTypes.timed)
                {
                    GUILayout.Label("Time Left : " + Mathf.Floor(spawnController.waveEndTime - Time.time));
                }

                break;
            case waveStates.failed:

                wave = spawnController.waveNamesBuiltin[spawnController.currentWave];
                GUILayout.Label("Failed Wave : " + wave);
                // WaveReset replays the failed wave because it keeps currentWave. FullReset goes
                // back to the configured start wave.
                if (GUILayout.Button("Restart wave")) { spawnController.WaveReset(0); }
                if (GUILayout.Button("Restart from beginning")) { spawnController.FullReset(0); }

                break;
            case waveStates.betweenWaves:

                wave = spawnController.waveNamesBuiltin[spawnController.currentWave];
                GUILayout.Label("Between Waves");
                if (spawnController.waveStartEnabled)
                {
                    secondsToStart = Mathf.RoundToInt((spawnController.waveStartTime - Time.time));
                    GUILayout.Label(wave + " Starting in " + secondsToStart);
                }
                else if (spawnController.betweenWaveType == betweenWaveTypes.triggered)
                {
                    if (GUILayout.Button("Trigger " + wave))
                    {
                        spawnController.TriggerWave();
                    }
                }
                // EndWave already advanced currentWave when the last wave passed, so that wave's
                // stats sit at currentWave - 1. If wave index 1 finished, currentWave is 2 and
                // waveArray[1] is read.
                GUILayout.Label("Enemies Killed This Wave: " + spawnController.waveArray[(spawnController.currentWave - 1)].killedInWave);
                GUILayout.Label("Time Taken: " + Mathf.Floor(spawnController.waveArray[(spawnController.currentWave - 1)].timeTaken));

                break;
        }
        GUILayout.EndArea();
    }
    public virtual void Main()
    {
    }
}
