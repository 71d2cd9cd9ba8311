/*
 * Emits particles from emitter p each time SpawnEmit is called.
 */
using System;
using UnityEngine;

[Serializable]
public class SpawnEffects : MonoBehaviour
{
    public ParticleEmitter p;

    public virtual void SpawnEmit()
    {
        p.Emit();
    }
    public virtual void Main()
    {
    }
}
