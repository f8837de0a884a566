// Stands in for the Playscape ads SDK (Playscape.Ads) that AdManager calls. Nothing is shown: Display logs the ad,
// and its end comes back later through the frame loop (a hidden object counting scaled time): an interstitial ends
// on back or after 3 seconds; a video ends COMPLETED after 5 seconds on line, ERROR on the next frame off line.
using UnityEngine;

namespace Playscape.Ads
{
	public class Interstitials
	{
		public enum Kind { ANYWHERE }
		public enum State { CLOSED }

		public static readonly Interstitials Instance = new Interstitials();
		public event System.Action<State, Kind> OnDisplayEnded;
		AdPlayer showing;
		// a new start of the host: the game subscribes again
		Interstitials() { Engine.Resetting += delegate { OnDisplayEnded = null; showing = null; }; }

		public void Display(Kind kind, string placement)
		{
			Debug.Log("[ads] interstitial " + kind + " at " + placement);
			showing = AdPlayer.Play(3f, delegate
			{
				showing = null;
				if (OnDisplayEnded != null)
					OnDisplayEnded(State.CLOSED, kind);
			});
		}

		// the back key closes the interstitial on screen
		public void OnBackPressed()
		{
			if (showing != null)
				showing.End();
		}
	}

	public class Videos
	{
		public enum Kind { REWARDED, InCampaign }
		public enum State { COMPLETED, ERROR }

		public static readonly Videos Instance = new Videos();
		public event System.Action<State, Kind> OnDisplayEnded;
		Videos() { Engine.Resetting += delegate { OnDisplayEnded = null; }; }

		public void Display(Kind kind, string placement)
		{
			bool online = Application.internetReachability != NetworkReachability.NotReachable;
			Debug.Log("[ads] video " + kind + " at " + placement + (online ? "" : ": no connection"));
			AdPlayer.Play(online ? 5f : 0f, delegate
			{
				if (OnDisplayEnded != null)
					OnDisplayEnded(online ? State.COMPLETED : State.ERROR, kind);
			});
		}
	}

	public class Banners
	{
		public static readonly Banners Instance = new Banners();

		public void Hide()
		{
			Debug.Log("[ads] banner hidden");
		}
	}

	// The ad on screen: a hidden object, kept across scene loads, that ends the ad when its time is up or when told
	class AdPlayer : MonoBehaviour
	{
		float timeLeft;
		System.Action onEnd;

		public static AdPlayer Play(float seconds, System.Action onEnd)
		{
			GameObject go = new GameObject("PlayscapeAd");
			DontDestroyOnLoad(go);
			AdPlayer ad = go.AddComponent<AdPlayer>();
			ad.timeLeft = seconds;
			ad.onEnd = onEnd;
			return ad;
		}

		void Update()
		{
			timeLeft -= Time.deltaTime;
			if (timeLeft <= 0f)
				End();
		}

		public void End()
		{
			Destroy(gameObject);
			System.Action ended = onEnd;
			onEnd = null;
			if (ended != null)
				ended();
		}
	}
}
