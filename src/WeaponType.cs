/// <summary>
/// Three named values, Sniper to AssaultRifle, numbered zero to two in order.
/// </summary>
public enum WeaponType
{
    Sniper, Shotgun, AssaultRifle
};
