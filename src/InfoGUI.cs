/*
 * While the controller is before the first wave or between waves, shows a word-wrapped box with
 * the text for the wave about to start.
 */
using System;
using UnityEngine;

[Serializable]
public class InfoGUI : MonoBehaviour
{
    public SpawnController spawnController;
    public string[] content;

    public virtual void Awake()
    {
        GameObject cont;
        cont = GameObject.FindWithTag("SpawnController");
        spawnController = cont.GetComponent(typeof(SpawnController)) as SpawnController;
    }

    public virtual void OnGUI()
    {
        GUIStyle skin;
        // A string converts to the current GUI skin's style of that name, here "box".
        skin = "box";
        skin.wordWrap = true;
        if (spawnController.waveState == waveStates.betweenWaves || spawnController.waveState == waveStates.beforeFirst)
        {
            // content is indexed by currentWave, so it needs an entry for each wave index shown.
            // The 200 by 80 box sits with its top left 100 pixels left of and above screen centre.
            GUI.Box(new Rect((Screen.width / 2) - 100, (Screen.height / 2) - 100, 200, 80), content[spawnController.currentWave]);
        }
    }
    public virtual void Main()
    {
    }
}
