using UnityEngine;

// Base of the windows that pop in: each time one is shown, it scales up from nothing.
public class PopInWindow : MonoBehaviour
{
	protected GameObject localObject;

	private TweenScale popInTween;
	private float popInTime = 0.3f;

	protected virtual void OnEnable()
	{
		localObject = gameObject;

		if (popInTween == null)
		{
			popInTween = gameObject.AddComponent<TweenScale>();
			popInTween.from = Vector3.zero;
			popInTween.to = Vector3.one;
			popInTween.duration = popInTime;
		}

		popInTween.ResetToBeginning();
		popInTween.PlayForward();
	}
}
