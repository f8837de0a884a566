// Stands in for the Facebook SDK's FB class: a local user logs in (on line only, as Application.internetReachability
// says) and out; the user's name and picture; feed posts and app events are written as log lines.
using UnityEngine;

public static class FB
{
	public static bool IsLoggedIn { get; private set; }
	public static string UserId { get; private set; }
	public static string UserFirstName { get; private set; }
	public static string UserLastName { get; private set; }
	public static Texture2D UserPicture { get; private set; }

	// a new start of the host: no one logged in
	static FB() { Engine.Resetting += Logout; }

	public static bool Login()
	{
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			Debug.Log("[facebook] log in failed: no connection");
			return false;
		}
		IsLoggedIn = true;
		UserId = "local-user";
		UserFirstName = "Local";
		UserLastName = "User";
		UserPicture = new Texture2D(50, 50);
		UserPicture.name = "ProfilePicture";
		Debug.Log("[facebook] logged in as " + UserFirstName + " " + UserLastName);
		return true;
	}

	public static void Logout()
	{
		IsLoggedIn = false;
		UserId = UserFirstName = UserLastName = null;
		UserPicture = null;
		Debug.Log("[facebook] logged out");
	}

	public static void FeedPost(string message)
	{
		Debug.Log("[facebook] feed post: " + message);
	}

	public static void LogAppEvent(string name, float value)
	{
		Debug.Log("[facebook] app event " + name + " " + value);
	}

	public static void LogAppEvent(string name, string parameter, int value)
	{
		Debug.Log("[facebook] app event " + name + " " + parameter + "=" + value);
	}
}
