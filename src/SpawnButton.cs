using System;
using UnityEngine;

[Serializable]
public class SpawnButton : MonoBehaviour
{
    public GameObject connectedSpawner;
    /// <summary>
    /// resetTime and nextClickableTime are not read by the code shown here.
    /// </summary>
    public float resetTime;
    private SpawnController spawnController;
    private float nextClickableTime;

    public virtual void Awake()
    {
        GameObject cont;
        cont = (GameObject)GameObject.FindWithTag("SpawnController");
        spawnController = (SpawnController)cont.GetComponent(typeof(SpawnController)) as SpawnController;
    }
    public virtual void Clicked()
    {
        // The lookup uses the spawner's GameObject name, so spawner names must be unique.
        spawnController.TriggerSpawnByName(connectedSpawner.name);
    }
    public virtual void Main()
    {
    }
}
