using UnityEngine;

public class HelperFunctions : MonoBehaviour
{
	/// <summary>
	/// Linearly map from an input in a given range to an output in a different range
	/// </summary>
	/// <param name="outMin"> output range minimum </param>
	/// <param name="outMax"> output range maximum </param>
	/// <param name="inMin"> input range minimum </param>
	/// <param name="inMax"> input range maximum </param>
	/// <param name="inValue"> input value </param>
	public static float LerpClamp(float outMin, float outMax, float inMin, float inMax, float inValue)
	{
		return Mathf.Clamp(outMin + (inValue - inMin) * ((outMax - outMin) / (inMax - inMin)), Mathf.Min(outMin, outMax), Mathf.Max(outMin, outMax));
	}
}
