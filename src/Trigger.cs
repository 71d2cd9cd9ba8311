/*
 * Logs a message when an object tagged Player collides with this one.
 */
using System;
using UnityEngine;

[Serializable]
public class Trigger : MonoBehaviour
{
    public virtual void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "Player") Debug.Log ("Goal Scored");
    }
    public virtual void Main()
    {
    }
}
