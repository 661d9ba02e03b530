/*
 * Stand-in for Google Mobile Ads' AdRequest and its Builder: a request carries nothing here.
 */
namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        private AdRequest()
        {
        }

        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }
}
