/*
 * Forwards area-icon completion to the plot point by running its AreaIconDone coroutine here.
 */
using UnityEngine;


public class StoryAreaIcon : MonoBehaviour 
{
    public StoryPlotPoint PlotObj;

    
	public void OnAreaIconDone()
	{
        StartCoroutine(PlotObj.AreaIconDone());
	}
}
