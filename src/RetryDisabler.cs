/*
 * Hides its object whenever it is enabled while the starting level screen is active.
 */
using UnityEngine;

public class RetryDisabler: MonoBehaviour {
    void OnEnable()
    {
        Debug.Log("Boom");
        if (StartingLevelGui.IsActive)
            gameObject.SetActive(false);
    }
}
