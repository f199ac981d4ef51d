namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Types of native ads.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// Native ad with a custom native ad template.
        /// </summary>
        CustomTemplate
    }
}
