/*
 * Forwards zombie-spawn completion to the plot point's ZombiesDone coroutine, which notifies
 * StoryGui, and plays the zombie horde clip.
 */
using UnityEngine;


public class StoryZombies : MonoBehaviour 
{
    public StoryPlotPoint PlotObj;

    
    public void OnZombiesSpawned()
    {
        StartCoroutine(PlotObj.ZombiesDone());
    }
    
    
    public void PlaySndZombiesRise()
    {
        SoundManager.Instance.PlayClip(StoryGui.Instance.AudioHandler.SndZombieHorde, Vector3.zero, false);
    }
}
