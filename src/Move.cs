/*
 * Each frame turns the object to face the object tagged Player, found once in Awake, and moves it
 * forward at moveSpeed units per second.
 */
using System;
using UnityEngine;

[Serializable]
public class Move : MonoBehaviour
{
    public GameObject moveTarget;
    public float bounceDistance;
    public float bounceTime;
    public float moveSpeed;

    public Move()
    {
        moveSpeed = 1;
    }

    public virtual void Awake()
    {
        moveTarget = GameObject.FindWithTag("Player");
    }

    public virtual void Update()
    {
        transform.LookAt(moveTarget.transform);
        transform.Translate(moveSpeed * Vector3.forward * Time.deltaTime);
    }
    public virtual void Main()
    {
    }
}
