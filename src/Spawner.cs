/*
 * Marks a spawn point and creates enemies there for the SpawnController. Spawn instantiates the
 * given prefab at this transform and makes sure it has a TagSpawned component. It wires that
 * component with the controller, spawner id and current wave. It then registers the enemy through
 * SendMessage to AddSpawned, and by flags to AddInfinite and IgnoreSpawned.
 */
using System;
using UnityEngine;

[Serializable]
public class Spawner : MonoBehaviour
{
    public int id;
    private GameObject spawnController;
    private SpawnController spawnControllerScript;
    public GameObject enemy;

    public Spawner()
    {
        // An id of -1 marks an unnumbered spawner, which SynchSpawners then numbers.
        this.id = -1;
    }

    public virtual void Awake()
    {
        spawnController = GameObject.FindWithTag("SpawnController");
        spawnControllerScript = spawnController.GetComponent("SpawnController") as SpawnController;
    }

    public virtual void Spawn(EnemyInfo e)
    {
        TagSpawned tag;
        enemy = Instantiate(e.enemy, transform.position, transform.rotation) as GameObject;
        // TagSpawned is added only when the prefab lacks it, so a prefab's own copy is reused.
        if (!enemy.GetComponent("TagSpawned")) enemy.AddComponent("TagSpawned");
        tag = enemy.GetComponent("TagSpawned") as TagSpawned;
        tag.spawnController = spawnController;
        tag.id = e.spawnerId;
        tag.fromWave = spawnControllerScript.currentWave;
        spawnController.SendMessage("AddSpawned", enemy);
        if (e.infinite)
        {
            spawnController.SendMessage("AddInfinite", enemy);
            tag.infinite = true;
        }
        if (!e.countTowardsWave)
        {
            spawnController.SendMessage("IgnoreSpawned", enemy);
            tag.countTowardsWave = false;
        }
    }

    public virtual void setID(int index)
    {
        this.id = index;
    }

    public virtual void OnDrawGizmos()
    {
        // The spawn point shows as a half-transparent red unit cube in the scene view.
        Gizmos.color = new Color(1, 0, 0, 0.5f);
        Gizmos.DrawCube(transform.position, new Vector3(1, 1, 1));
    }
    public virtual void Main()
    {
    }
}
