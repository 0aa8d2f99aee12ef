// Stand-in for the mobile ad network behind the ad SDK: no ad service is rebuilt; loads complete (or fail, when the host asks) on a later frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The host's control over the ad stand-in, and the queue of ad answers due on later frames.
    /// Clearing the world resets it.
    /// </summary>
    public static class AdStandIn
    {
        /// <summary>
        /// Makes the next LoadAd (interstitial or rewarded) fail instead of loading; it resets once
        /// used.
        /// </summary>
        public static bool FailNextLoad;

        internal static bool mobileAdsInitialized;
        internal static bool appLovinInitialized;

        private static readonly List<KeyValuePair<int, Action>> s_Due = new List<KeyValuePair<int, Action>>();

        static AdStandIn()
        {
            EngineLoop.FrameStep += Step;
            EngineLoop.Cleared += Reset;
        }

        /// <summary>
        /// Whether this load fails: true once after the host set FailNextLoad.
        /// </summary>
        internal static bool TakeFailure()
        {
            bool fail = FailNextLoad;
            FailNextLoad = false;
            return fail;
        }

        /// <summary>
        /// Runs answer during the first frame after the current one.
        /// </summary>
        internal static void Later(Action answer)
        {
            s_Due.Add(new KeyValuePair<int, Action>(Time.frameCount, answer));
        }

        private static void Step()
        {
            foreach (KeyValuePair<int, Action> due in s_Due.ToArray())
            {
                if (due.Key >= Time.frameCount)
                    continue;
                s_Due.Remove(due);
                try
                {
                    due.Value();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        private static void Reset()
        {
            s_Due.Clear();
            FailNextLoad = false;
            mobileAdsInitialized = false;
            appLovinInitialized = false;
        }
    }
}
