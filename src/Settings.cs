/// <summary>
/// Build settings of the game.
/// </summary>
public static class Settings
{
	public static bool DevMode = false;
	public static string VersionNumber = "1.0";
	public static bool AdMode = true;

	// Seconds between shots
	public static float SniperReloadTime = 1.5f;
	public static float ShotgunReloadTime = 1.0f;
	public static float AssaultRifleReloadTime = 0.3f;

	// Hits before an obstacle stops the bullet, -1 = none stops it
	public static int SniperPenetration = -1;
	public static int ShotgunPenetration = 1;
	public static int AssaultRiflePenetration = 2;
}
