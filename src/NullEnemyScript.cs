/*
 * On Start, takes the spawned object off the controller's tracking through TagSpawned without
 * counting a kill, then destroys it.
 */
using System;
using UnityEngine;

[Serializable]
public class NullEnemyScript : MonoBehaviour
{
    public virtual void Start()
    {
        TagSpawned tag;
        tag = this.gameObject.GetComponent("TagSpawned") as TagSpawned;
        tag.RemoveWithoutKilling();
        UnityEngine.Object.Destroy(this.gameObject);
    }
    public virtual void Main()
    {
    }
}
