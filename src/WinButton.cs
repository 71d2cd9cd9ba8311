/*
 * Draws a WIN button at the screen's right edge. Clicking it marks the current wave's objective
 * complete and calls EndWave at once, so the wave passes whatever its type.
 */
using System;
using UnityEngine;

[Serializable]
public class WinButton : MonoBehaviour
{
    public SpawnController spawnController;

    public virtual void Awake()
    {
        GameObject cont;
        cont = GameObject.FindWithTag("SpawnController");
        spawnController = cont.GetComponent(typeof(SpawnController)) as SpawnController;
    }

    public virtual void OnGUI()
    {
        if (GUI.Button(new Rect(Screen.width - 200, 200, 150, 50), "WIN"))
        {
            spawnController.CompleteObjective();
            spawnController.EndWave();
        }
    }
    public virtual void Main()
    {
    }
}
