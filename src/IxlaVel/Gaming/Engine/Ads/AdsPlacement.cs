/*
 * Holds one placement's full, failure and first-time ad names, each "None" by default, with
 * first-time ads on and a FullScreen subtype.
 */
namespace IxlaVel.Gaming.Engine.Ads
{
    public class AdsPlacement
    {
        public string AdFull;
        public string AdFail;
        public string AdFirstTime;
        public bool IsShowFirstTimeAd;
        public AdsSubType SubType;

        public AdsPlacement()
        {
            AdFull = "None";
            AdFail = "None";
            AdFirstTime = "None";
            IsShowFirstTimeAd = true;
            SubType = AdsSubType.FullScreen;
        }
    }
}
