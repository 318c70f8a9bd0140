namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        /// <summary>
        /// The standard banner size.
        /// </summary>
        public static readonly AdSize Banner = new AdSize();
    }
}
