/*
 * Forwards a click to the SpawnController by the name of connectedSpawner. The controller then
 * spawns that spawner's next enemy only if its entry in the current wave uses triggered spawning.
 * The controller is found by tag in Awake.
 */
using System;
using UnityEngine;

[Serializable]
public class SpawnButton : MonoBehaviour
{
    public GameObject connectedSpawner;
    /// <summary>
    /// resetTime and nextClickableTime are not read by this script.
    /// </summary>
    public float resetTime;
    private SpawnController spawnController;
    private float nextClickableTime;

    public virtual void Awake()
    {
        GameObject cont;
        cont = GameObject.FindWithTag("SpawnController");
        spawnController = cont.GetComponent(typeof(SpawnController)) as SpawnController;
    }
    public virtual void Clicked()
    {
        spawnController.TriggerSpawnByName(connectedSpawner.name);
    }
    public virtual void Main()
    {
    }
}
