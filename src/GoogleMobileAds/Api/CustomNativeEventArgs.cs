/*
 * Event data that carries a CustomNativeTemplateAd through a settable property.
 */
using System;

namespace GoogleMobileAds.Api
{
    public class CustomNativeEventArgs : EventArgs
    {
        public CustomNativeEventArgs()
        {

        }

        public CustomNativeTemplateAd nativeAd
        {
            get;
            set;
        }
    }
}
