// Stand-in for the rewarded-ad service (namespace Advertisements): it shows no ad and reports it
// not watched. Only a test's own call may set Watched.
using System;

namespace Advertisements
{
    public static class RewardedAd
    {
        public static bool Watched;

        public static void Show(Action<bool> finished)
        {
            finished(Watched);
        }
    }
}
