/*
 * Appends a highlight material to a renderer's materials at start, then turns its glow and rim
 * power on or off through shader properties on that added slot.
 */
using UnityEngine;

public class HighlightedObject : MonoBehaviour
{
	public Material HighlightMat;
	public Renderer RendererToHighlight;
		
	private int highlightMatId = -1;
	
	private string highlightPropertyName = "_GlowControl";

	private void Start()
	{
		AddHighlightMaterial();
	}
	
	public void ToggleHighlight(bool isShowing)
	{
		if(RendererToHighlight == null)
			return;
		
		RendererToHighlight.materials[highlightMatId].SetFloat(highlightPropertyName, isShowing ? 1.0f : 0.0f);
		RendererToHighlight.materials[highlightMatId].SetFloat("_RimPower", isShowing ? 0.5f : 8.0f);
	}
	
	private void AddHighlightMaterial()
	{
		// One slot more than the current list so the highlight material goes last, e.g. 2
		// materials give 3 slots, highlight at index 2.
		Material[] mats = new Material[RendererToHighlight.materials.Length + 1];
		
		for (int i = 0; i < mats.Length; i++)
		{
			if (i < (mats.Length - 1))
			{
				mats[i] = RendererToHighlight.materials[i];
			}
			else
			{
				mats[i] = HighlightMat;
			}
		}
		
		highlightMatId = mats.Length - 1;
		
		mats[highlightMatId].SetFloat(highlightPropertyName, 0.0f);
		
		// Assigning the whole array applies the new list to the renderer.
		RendererToHighlight.materials = mats;
	}
}
