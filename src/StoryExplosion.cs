/*
 * Forwards explosion completion to the plot point by running its ExplosionDone coroutine here.
 */
using UnityEngine;


public class StoryExplosion : MonoBehaviour 
{
    public StoryPlotPoint PlotObj;

    
	public void OnExplosionDone()
	{
        StartCoroutine(PlotObj.ExplosionDone());
	}
}
