/// <summary>
/// The banner sizes that are supported.
/// </summary>
public enum IronSourceBannerSize
{
    /// <summary>
    /// Numbering starts at 1; zero matches no size.
    /// </summary>
    BANNER = 1,
    LARGE_BANNER = 2,
    RECTANGLE_BANNER = 3,
    TABLET_BANNER = 4
}
