using System;

/// <summary>
/// Base for the data caches: the last load time and a one-minute reload throttle.
/// </summary>
internal abstract class CacheBase
{
    // ticks of the last load from the CalendarService
    protected long LastLoadTicks;

    // minimum time between two loads unless a refresh is forced
    protected TimeSpan RefreshInterval = new TimeSpan(0, 1, 0);

    protected CacheBase()
    {
    }
}
