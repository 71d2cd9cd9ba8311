/*
 * Launches the object along world z and, once lifeTime seconds pass, reports its death through
 * TagSpawned and destroys it.
 */
using System;
using UnityEngine;

[Serializable]
public class SelfDestruct : MonoBehaviour
{
    public float lifeTime;
    private float dieTime;

    public SelfDestruct()
    {
        lifeTime = 10;
    }

    public virtual void Start()
    {
        // With lifeTime 10 and a start at Time.time 3, the object dies at 13.
        dieTime = (Time.time + lifeTime);
        rigidbody.velocity = new Vector3(0, 0, 10);
    }

    public virtual void Update()
    {
        // The negated test also fires when Time.time equals dieTime exactly.
        if (!(Time.time < dieTime))
        {
            TagSpawned tag;
            tag = this.gameObject.GetComponent("TagSpawned") as TagSpawned;
            tag.Die();
            UnityEngine.Object.Destroy(this.gameObject);
        }
    }
    public virtual void Main()
    {
    }
}
