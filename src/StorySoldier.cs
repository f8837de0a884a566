/*
 * Forwards soldier completion to the plot point's SoldierDone coroutine and plays the reload clip
 * from StoryGui's audio handler.
 */
using UnityEngine;


public class StorySoldier : MonoBehaviour 
{
    public StoryPlotPoint PlotObj;


    public void OnSoldierDone()
    {
        StartCoroutine(PlotObj.SoldierDone());
    }


    public void PlaySndReload()
    {
        SoundManager.Instance.PlayClip(StoryGui.Instance.AudioHandler.SndReload, Vector3.zero, false);
    }
}
