/*
 * Tells whether the device has any network route, by carrier or local network.
 */
using UnityEngine;

public static class NetworkTester
{
	public static bool IsConnected()
	{
		return Application.internetReachability != NetworkReachability.NotReachable;
	}
}
