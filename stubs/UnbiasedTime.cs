// Stand-in for the asset-store UnbiasedTime plug-in (a cheat-proof clock): Now() is the machine's clock.
using System;

public class UnbiasedTime
{
    public static UnbiasedTime Instance = new UnbiasedTime();

    public DateTime Now()
    {
        return DateTime.Now;
    }
}
