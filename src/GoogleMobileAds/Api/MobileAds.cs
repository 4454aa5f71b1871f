/*
 * Static entry point that forwards Initialize to a platform client, created once when the class is
 * first accessed. GetMobileAdsClient finds GoogleMobileAdsClientFactory in Assembly-CSharp by
 * reflection and calls its public static MobileAdsInstance method.
 */
using System;
using System.Reflection;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    public class MobileAds
    {
        // Mobile Ads SDK is initialized when MobileAds class is accessed for the first time.
        private static readonly IMobileAdsClient client = GetMobileAdsClient();

        public MobileAds()
        {

        }

        public static void Initialize(string appId)
        {
            client.Initialize(appId);
        }

        private static IMobileAdsClient GetMobileAdsClient()
        {
            // Type.GetType returns null when the type is absent, so the lookup on the next line
            // would then throw inside the static initializer.
            Type classType = Type.GetType("GoogleMobileAds.GoogleMobileAdsClientFactory,Assembly-CSharp");
            MethodInfo mobileAdsInstanceImpl = classType.GetMethod("MobileAdsInstance",
                                                                   BindingFlags.Public | BindingFlags.Static);
            return (IMobileAdsClient)mobileAdsInstanceImpl.Invoke(null, null);
        }
    }
}
