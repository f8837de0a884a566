/*
 * Plays the clip chosen in ClickClip on each click. Awake hooks OnClicking into a UIEventTrigger
 * on the same object when there is one; otherwise nothing is registered here.
 */
using UnityEngine;

public class SoundBtn : MonoBehaviour
{
    #region Fields
    public SoundManager.SoundClip ClickClip;
    #endregion

    #region Private Methods
    private void Awake()
    {
        UIEventTrigger trigger = GetComponent<UIEventTrigger>();
        if (trigger != null)
        {
            EventDelegate.Add(trigger.onClick, OnClicking);
        }
    }
    #endregion

    #region Public Methods
    public void OnClicking()
    {
        SoundManager.Instance.PlayClip(ClickClip);
    }
    #endregion
}
