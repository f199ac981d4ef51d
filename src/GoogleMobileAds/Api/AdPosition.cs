namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Each position has an explicit number from 0 to 6, so reordering members does not change what
    /// a stored or passed integer means.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Banner ads will appear at the top of the screen.
        /// </summary>
        Top = 0,

        /// <summary>
        /// Banner ads will appear at the bottom of the screen.
        /// </summary>
        Bottom = 1,

        /// <summary>
        /// Banner ads will appear at the top left of the screen.
        /// </summary>
        TopLeft = 2,

        /// <summary>
        /// Banner ads will appear at the top right of the screen.
        /// </summary>
        TopRight = 3,

        /// <summary>
        /// Banner ads will appear at the bottom left of the screen.
        /// </summary>
        BottomLeft = 4,

        /// <summary>
        /// Banner ads will appear at the bottom right of the screen.
        /// </summary>
        BottomRight = 5,

        /// <summary>
        /// Banner ads will appear at the center of the screen.
        /// </summary>
        Center = 6
    }
}
