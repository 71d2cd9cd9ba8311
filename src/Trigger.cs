using System;
using UnityEngine;

[Serializable]
public class Trigger : MonoBehaviour
{
    /// <summary>
    /// Lower-case onCollisionEnter is not Unity's OnCollisionEnter message, so only explicit calls
    /// reach it.
    /// </summary>
    public virtual void onCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "Player") Debug.Log ("Goal Scored");
    }
    public virtual void Main()
    {
    }
}
