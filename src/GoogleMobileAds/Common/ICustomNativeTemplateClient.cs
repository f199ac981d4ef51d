using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Represents a custom native template client.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        /// <summary>
        /// Gets the ID of the template from which this ad was constructed.
        /// </summary>
        string GetTemplateId();

        /// <summary>
        /// Retrieves the image ressets of this ad.
        /// </summary>
        byte[] GetImageByteArray(string key);

        /// <summary>
        /// Returns the names of all resource type assets in this ad.
        /// </summary>
        List<string> GetAvailableAssetNames();

        /// <summary>
        /// Retrieves the specified text asset.
        /// </summary>
        string GetText(string key);

        /// <summary>
        /// Simulates a performClick event for the specified asset.
        /// </summary>
        void PerformClick(string assetName);

        /// <summary>
        /// Records an impression.
        /// </summary>
        void RecordImpression();
    }
}
