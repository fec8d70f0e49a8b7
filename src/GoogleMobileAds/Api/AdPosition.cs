/*
 * Names the two edges, top or bottom, where banner creation places the view.
 */
namespace GoogleMobileAds.Api
{
    #region AdPosition
    public enum AdPosition
    {
        Top,
        Bottom,
    }
    #endregion
}
