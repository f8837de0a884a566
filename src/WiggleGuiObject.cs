/*
 * Bobs an object up and down around the local position it had in Start, recomputing the offset
 * every frame from the total game time.
 */
using UnityEngine;


public class WiggleGuiObject : MonoBehaviour
{
    public float WiggleStrength = 1.0f;
    public float WiggleSpeed = 1.0f;

    public bool Reversed = false;

    private Transform localTransform;
    private Vector3 startPos;


    private void Awake()
    {
        localTransform = transform;
    }


    private void OnDestroy()
    {
        localTransform = null;
    }


    private void Start()
    {
        startPos = localTransform.localPosition;
    }


    private void Update()
    {
        WiggleObject();
    }


    private void WiggleObject()
    {
        if (Reversed)
        {
            // The offset is WiggleStrength*cos(Time.time*WiggleSpeed), a range of ±WiggleStrength
            // with a period of 2π/WiggleSpeed seconds; Reversed flips the sign, so when Time.time
            // is 0 the object sits WiggleStrength below its start instead of above it.
            localTransform.localPosition = startPos + Vector3.up * -WiggleStrength * Mathf.Cos(Time.time * WiggleSpeed);
        }
        else
        {
            localTransform.localPosition = startPos + Vector3.up * WiggleStrength * Mathf.Cos(Time.time * WiggleSpeed);
        }
    }
}
