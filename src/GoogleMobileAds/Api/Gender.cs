namespace GoogleMobileAds.Api
{
    /// <summary>
    /// <para> Indicates the current user's gender.
    /// Use with AdRequest.Builder.SetGender method </para>
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// <para> User's gender is unknown.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// <para> User is male.</para>
        /// </summary>
        Male = 1,

        /// <summary>
        /// <para> User is female. </para>
        /// </summary>
        Female = 2
    }
}
