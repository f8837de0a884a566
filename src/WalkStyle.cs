/// <summary>
/// Five named values, Idle through Carry, numbered zero to four in order.
/// </summary>
public enum WalkStyle
{
    Idle, Shamble, Crawl, Run, Carry
};
