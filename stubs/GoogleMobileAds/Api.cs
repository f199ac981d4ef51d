// Stand-in for the Google Mobile Ads types that the interfaces in src/GoogleMobileAds name. No ad
// service is reached; nothing in the game loads these ads.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }
}
