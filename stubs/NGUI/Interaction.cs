// Stand-in for NGUI's input side (UICamera, UIEventTrigger, EventDelegate, UIImageButton, UIToggle, UIProgressBar,
// UISlider) and NGUITools.AddChild. No touches are read here: the host plays the user, it sets UICamera.lastHit and
// UIToggle/UIProgressBar.current to the object it clicks, flips a toggle, then sends the handler upwards from it.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public static GameObject fallThrough;	// gets the presses that hit no widget (the game view)
	public static RaycastHit lastHit;		// what the last click hit
	public static Camera currentCamera;

	void OnEnable() { currentCamera = camera; }
}

// A method to call: a script and a method name (kept by Instantiate, remapped to the copy), or a callback from code.
[System.Serializable]
public class EventDelegate
{
	public MonoBehaviour target;
	public string methodName;
	System.Action callback;

	EventDelegate() { }
	public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }

	public static void Add(List<EventDelegate> list, System.Action callback) { list.Add(new EventDelegate { callback = callback }); }
	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToArray())
			if (d.callback != null) d.callback();
			else if (d.target) Engine.Call(d.target, d.methodName, null);
	}
}

public class UIEventTrigger : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick() { EventDelegate.Execute(onClick); }
}

public class UIImageButton : MonoBehaviour { public bool isEnabled = true; }

public class UIToggle : MonoBehaviour
{
	public static UIToggle current;
	public bool value;
}

public class UIProgressBar : MonoBehaviour
{
	public static UIProgressBar current;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField] float barValue;
	// setting the value runs onChange, with this bar as current
	public float value
	{
		get { return barValue; }
		set { barValue = value; current = this; EventDelegate.Execute(onChange); }
	}
}

public class UISlider : UIProgressBar { }

public static class NGUITools
{
	// A copy of the prefab under parent, at its origin, unscaled.
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		var go = (GameObject)Object.Instantiate(prefab);
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		return go;
	}
}
