/*
 * Holds what a spawner needs to place one enemy: spawner id, prefab and flags. countTowardsWave
 * starts true.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemyInfo
{
    public int spawnerId;
    public GameObject enemy;
    public bool infinite;
    public bool countTowardsWave;
    public EnemyInfo(int id, GameObject go)
    {
        this.countTowardsWave = true;
        this.spawnerId = id;
        this.enemy = go;
    }
}
