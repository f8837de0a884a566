/// <summary>
/// Three named values, Male, Female and Fat, numbered zero to two in order.
/// </summary>
public enum ZombieTypes
{
    Male, Female, Fat
};
