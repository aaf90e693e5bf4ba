using SDK.Common;

namespace SDK.Api
{
	public class BannerAdControl
    {
        private BannerAdClient client;

		public BannerAdControl()
        {
            client = SDKClientFactory.GetIAdBannerClient();
        }

        /// <summary>
        /// Shows the banner.
        /// </summary>
        /// <param name="position"> Top = 2, Bottom = 4</param>
        public void showBanner(int position)
        {
            client.showBanner(position);
        }

        /// <summary>
        /// Hides the banner.
        /// </summary>
        public void hideBanner()
        {
            client.hideBanner();
        }
	}
}
