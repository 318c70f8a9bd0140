/*
 * Screen edges a banner ad can be placed at: top or bottom.
 */
namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Top = 0,
        Bottom = 1,
    }
}
