/*
 * Fails the current wave through the SpawnController once enough objects have entered this
 * trigger, then refills health. Each entry removes one point, and Update checks every frame, so
 * with maxHealth 20 the twentieth entry calls FailWave.
 */
using System;
using UnityEngine;

[Serializable]
public class Generator : MonoBehaviour
{
    public SpawnController s;
    public int[] activeWaves;
    public int health;
    public int maxHealth;

    public Generator()
    {
        health = 20;
        maxHealth = 20;
    }

    public virtual void Awake()
    {
        GameObject cont;
        cont = GameObject.FindWithTag("SpawnController");
        s = cont.GetComponent(typeof(SpawnController)) as SpawnController;
        // Health is reset to maxHealth here, so an inspector value for health is replaced when the
        // object wakes.
        health = maxHealth;
    }

    public virtual void Update()
    {
        if (health <= 0) Lose();
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        health--;
    }

    public virtual void Lose()
    {
        s.FailWave();
        health = maxHealth;
    }
    public virtual void Main()
    {
    }
}
