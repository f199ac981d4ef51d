namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Represents an mobile ads client.
    /// </summary>
    public interface IMobileAdsClient
    {
        /// <summary>
        /// Initializes the Mobile Ads SDK.
        /// </summary>
        void Initialize(string appId);

        /// <summary>
        /// istema genelinde Mobil Ads SDK üzerinde kullanılan uygulamalar ve reklamlar 
        /// kullanılacak ses seviyesi ayarlanır.
        /// </summary>
        void SetApplicationVolume(float volume);

        /// <summary>
        /// Tüm Mobile Ads SDK kullanan uygulamalar ve reklamlar ses tamamen açık veya 
        /// kapalı olup ayarlanır.
        /// </summary>
        void SetApplicationMuted(bool muted);
    }
}
