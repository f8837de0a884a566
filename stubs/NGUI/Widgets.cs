// Stand-in for NGUI's widgets and layout (UIWidget, UILabel, UISprite, UITexture, UIPanel, UIRoot, UIAnchor,
// UIFollowTarget, UIScrollView). Nothing is drawn: a widget keeps what the scripts set (text, sprite, colour, size),
// and the host reads it (the `show` command prints the labels). State sits in public fields so Instantiate copies it.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int width = 100, height = 100;
	public int depth;
	public float alpha { get { return color.a; } set { color.a = value; } }

	// sprite and font sizes live in art the project does not hold: only the position is snapped to whole pixels
	public void MakePixelPerfect()
	{
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.RoundToInt(p.x), Mathf.RoundToInt(p.y), Mathf.RoundToInt(p.z));
	}
}

public class UILabel : UIWidget { public string text = ""; }

public class UISprite : UIWidget
{
	public string spriteName;
	public float fillAmount = 1f;
}

public class UITexture : UIWidget { public Texture mainTexture; }

public class UIPanel : MonoBehaviour { }

// The UI is laid out for a screen 768 units high, whatever the screen's pixels.
public class UIRoot : MonoBehaviour
{
	public float pixelSizeAdjustment { get { return GetPixelSizeAdjustment(Screen.height); } }
	public float GetPixelSizeAdjustment(int height) { return 768f / height; }
}

// Placement on screen is drawing, not done here: the anchor keeps its offset (in screen sizes) for the scripts.
public class UIAnchor : MonoBehaviour { public Vector2 relativeOffset; }

// Keeps a HUD widget over a world object; the projection onto the screen is drawing, not done here.
public class UIFollowTarget : MonoBehaviour
{
	public Transform target;
	public Camera gameCamera, uiCamera;
	public Vector3 Offset;
	public bool distanceScale = true;
}

public class UIScrollView : MonoBehaviour
{
	Vector3 moved;

	public void MoveRelative(Vector3 relative) { transform.localPosition += relative; moved += relative; }
	public void ResetPosition() { transform.localPosition -= moved; moved = Vector3.zero; }
}
