/// <summary>
/// The IronSource banner position.
/// </summary>
public enum IronSourceBannerPosition
{
    /// <summary>
    /// Values start at 1, not 0.
    /// </summary>
    TOP = 1,
    BOTTOM = 2
}
