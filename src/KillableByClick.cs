/*
 * When Clicked is called, reports the death through the object's TagSpawned component and then
 * destroys the object.
 */
using System;
using UnityEngine;

[Serializable]
public class KillableByClick : MonoBehaviour
{
    public virtual void Clicked()
    {
        TagSpawned tag;
        tag = this.gameObject.GetComponent("TagSpawned") as TagSpawned;
        tag.Die();
        UnityEngine.Object.Destroy(this.gameObject);
    }
    public virtual void Main()
    {
    }
}
