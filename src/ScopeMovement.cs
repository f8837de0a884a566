/*
 * Moves an on-screen scope toward a target position driven by touch drags and shows a reload
 * indicator. Once the mission has started, Update reads the first touch each frame as a relative
 * drag into latestPosition, in UI units, and then eases the transform toward it. StartReloading
 * arms a timer that UpdateScopeReloading turns into the reloader's fill amount, ending with a
 * short scale pulse. The static Instance is set in Awake and cleared in OnDestroy, so other code
 * can reach AddRecoil and StartReloading through it.
 */
using UnityEngine;
using System.Collections;

public class ScopeMovement : MonoBehaviour {
	private static ScopeMovement instance;
	
	public UIPanel ScopePanel;
	public UITexture ScopeTexture;
	
	public UISprite ScopeReloader; // Spinning image that demonstrate reload

	#region no need to be serialized
	private Transform localTransform;

	private Transform scopeLoadingTransform; // Scope icon that scale after each shot

	private Vector2 lastTouchPosition;	// touch-screen with our finger
	
	private int lastFingerId = -1;	// we can change fingers, so the last one is remembered.
	private Vector3 latestPosition;	// Position the scope is moving to.

	private UIRoot root;

	private bool isReloading;	// Reloading not only bullet, but also scope-animated icon.
	#endregion

	private float reloadingDone;	// time when reloading is done.
	
	#region properties
	private float speed = 20;
	private float upwardsRecoil = 75;
	private float sidewaysRecoil = 30;

	private Rect scopeRect = new Rect();
	private Vector4 realScopePosition = new Vector4();

	private float reloadingTime = 1f;

	// Too slow, too fast.
	public static float DragSpeed = 1;
	public static float DragSpeedMin = 0.5f;
	public static float DragSpeedMax = 2;
	#endregion properties

	#region read-only properties
	
	public static ScopeMovement Instance { 
		get { return instance; }
	}
	#endregion

	private void Awake () {
		localTransform = this.transform;
		instance = this;
	}
	
	private void OnDestroy () {
		instance = null;
		localTransform = null;
		scopeLoadingTransform = null;
	}
	
	// Use this for initialization
	private void Start () {
		ScopePanel.enabled = true; 
		root = GameObject.Find("GUI").GetComponent<UIRoot>();
		scopeLoadingTransform = ScopeReloader.transform;
		// Start runs after Awake, so localTransform and root are ready here. The scope begins
		// centred on the screen.
		TeleportTouchPosition(new Vector3(Screen.width / 2f, Screen.height / 2f, 0));
	}
	
	// Update is called once per frame
	private void Update () {
		if (!MissionManager.Instance.IsMissionStarted) return;
		UpdateScopePosition();
		UpdateScopeReloading();	
	}
	
	public void AddRecoil() {
		// Only the transform is pushed up and randomly sideways within plus or minus
		// sidewaysRecoil. latestPosition is unchanged, so the Lerp in UpdateScopePosition pulls
		// the scope back.
		Vector3 recoil = Vector3.up * upwardsRecoil + Vector3.right * Random.Range(-sidewaysRecoil, sidewaysRecoil);
		localTransform.localPosition = localTransform.localPosition + recoil;
	}
	
	public void StartReloading( float reloadingTime ) {
		this.reloadingTime = reloadingTime;
		// reloadingDone is an absolute time. UpdateScopeReloading derives the fill fraction from
		// it each frame.
		reloadingDone = Time.time + this.reloadingTime;

		ScopeReloader.fillAmount = 0;
		
		// The reloader drops to depth -1 while reloading and is raised to 1 when the fill
		// completes.
		ScopeReloader.depth = -1;
		
		isReloading = true;
	}


	// Returns a real coordinates of a position of the scope rect.
	public Rect GetScopeRect() {
		// Calculating x-axis values.
		scopeRect.x = localTransform.localPosition.x;
		// Calculating y-axis values.
		scopeRect.y = Screen.height - localTransform.localPosition.y;
		// Calculating width.
		scopeRect.width = scopeRect.x + ScopeTexture.width;
		// Calculating height.
		scopeRect.height = scopeRect.y + ScopeTexture.height;

		// Returning result.
		return scopeRect;
	}

	/// <summary>
	/// Maps latestPosition from a 768-high reference space to screen pixels. On a 1920x1080 screen
	/// the expected width is 768/1080*1920, about 1365.3, so x 682.7 maps to 960 and y 384 maps to
	/// 540.
	/// </summary>
	public Vector4 GetRealScopePosition () {
		// Calculating expected screen ratio
		float screenExpectedRatio = 768f / Screen.height * Screen.width;
		// Calculating local pos. based on real width.
		realScopePosition.x = latestPosition.x / screenExpectedRatio * Screen.width;
		// Calculating y-axis position on a screen.
		realScopePosition.y = latestPosition.y / 768f * Screen.height;
		return realScopePosition;
	}

	public float GetCurrentScaling () {
		return Screen.height / 768f;		
	}

	private void UpdateScopePosition() {
		UpdateTouchPosition();
		// The Lerp factor is deltaTime times speed. At 60 fps that is about 0.33, so the scope
		// covers about a third of the remaining distance each frame.
		localTransform.localPosition = Vector3.Lerp(localTransform.localPosition, latestPosition, Time.deltaTime * speed);
	}

	private void UpdateMousePosition () {
		latestPosition = Input.mousePosition;
		latestPosition.x = Mathf.Clamp(latestPosition.x, 0, Screen.width);
		latestPosition.y = Mathf.Clamp(latestPosition.y, 0, Screen.height);
		latestPosition *= root.pixelSizeAdjustment;
	}
	
	private void TeleportTouchPosition(Vector3 newPos) {
		// The adjustment converts screen pixels into UI units, the same space latestPosition uses.
		float adjustment = root.GetPixelSizeAdjustment(Screen.height);
		newPos *= adjustment;

		latestPosition = newPos;
		localTransform.localPosition = latestPosition;
	}

	private void UpdateTouchPosition() {
		Touch[] touches = Input.touches;
		if (touches.Length == 0) return;
		
		// While time is frozen, the touch position is still tracked but the scope is not moved.
		// This way, the drag made during the pause does not cause a jump on resume.
		if (Time.timeScale == 0) {
			lastTouchPosition = touches[0].position;
			return;
		}
		
		int fid = touches[0].fingerId;
		// A new touch or a change of finger resets the reference point, so that frame's delta is
		// zero instead of a jump between fingers.
		if (touches[0].phase == TouchPhase.Began || lastFingerId != fid) {
			lastTouchPosition = touches[0].position;
			lastFingerId = fid;
		}

		Vector2 vector = Vector2.zero;
		vector.x = touches[0].position.x - lastTouchPosition.x;
		vector.y = touches[0].position.y - lastTouchPosition.y;

		lastTouchPosition = touches[0].position;

		float adjustment = root.GetPixelSizeAdjustment(Screen.height);
		latestPosition.x += vector.x * adjustment * DragSpeed;
		latestPosition.y += vector.y * adjustment * DragSpeed;
		// Clamps the target to the screen extent expressed in UI units.
		latestPosition.x = Mathf.Clamp(latestPosition.x, 0, Screen.width * adjustment);
		latestPosition.y = Mathf.Clamp(latestPosition.y, 0, Screen.height * adjustment);
	}

	private void UpdateScopeReloading() {
		if (!isReloading) return;
		
		// Example: with reloadingTime 2 and 0.5 s elapsed, 1.5 s remain, giving 1 - 0.75 = 0.25.
		// Mathf.Min caps the value at exactly 1, so the equality test below is reached once time
		// runs out.
		float timeDelayed = 1f - ((reloadingDone - Time.time) / reloadingTime);
		float value = Mathf.Min(timeDelayed, 1);
		ScopeReloader.fillAmount = value;
		if (value == 1) {
			isReloading = false;
			ScopeReloader.depth = 1;
			// The pulse plays only for reloads of at least 0.5 s. The coroutine restores the scale
			// after 0.05 s.
			if (reloadingTime >= 0.5f) {
				scopeLoadingTransform.localScale = Vector3.one * 1.05f;
				StartCoroutine(SizeBackReloaderAfterSeconds(0.05f));
			}
		}
	}

	IEnumerator SizeBackReloaderAfterSeconds ( float waitingTime) {
		yield return new WaitForSeconds ( waitingTime );
			scopeLoadingTransform.localScale = Vector3.one;
	}
}
