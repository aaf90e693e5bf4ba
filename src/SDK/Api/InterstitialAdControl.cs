using System;
using SDK.Common;

namespace SDK.Api
{
    /// <summary>
    /// Wraps the interstitial client and turns its native callbacks into C# events. The empty
    /// default handlers mean raising an event never hits a null delegate.
    /// </summary>
    public class InterstitialAdControl : IAdListener
    {
        private IntertitialAdClient client;

		public InterstitialAdControl()
		{
			client = SDKClientFactory.GetIAdClient(this);
		}

		public event EventHandler<AdListenerEventAgr> AdLoaded = delegate {};

		public event EventHandler<AdListenerEventAgr> AdError = delegate {};

		public event EventHandler<AdListenerEventAgr> AdDismissed = delegate {};

		/// <summary>
		/// Explicit interface methods, so only the listener path can raise these events.
		/// </summary>
		void IAdListener.onLoaded(string param)
		{
			AdListenerEventAgr args = new AdListenerEventAgr(){ adsType = String.Empty, param = param, error = String.Empty};
			AdLoaded(this, args);
		}

		void IAdListener.onError(string param, string error)
		{
			AdListenerEventAgr args = new AdListenerEventAgr(){ adsType = String.Empty, param = param, error = error};
			AdError(this, args);
		}

		void IAdListener.onDismissed(string param)
		{
			AdListenerEventAgr args = new AdListenerEventAgr(){ adsType = String.Empty, param = param, error = String.Empty};
			AdDismissed(this, args);
		}

        /// <summary>
        /// Sets the ad listener.
        /// </summary>
        public void setAdListener()
        {
            client.setAdListener();
        }

        /// <summary>
        /// Loads the ad.
        /// </summary>
        /// <param name="param">Parameter.</param>
        public void loadAds(string param)
        {
            client.loadAds(param);
        }

        /// <summary>
        /// Loads the and show ad.
        /// </summary>
        /// <param name="param">Parameter.</param>
        public void loadAndShowAds(string param)
        {
            client.loadAndShowAds(param);
        }

        /// <summary>
        /// Shows the ad.
        /// </summary>
        /// <param name="param">Parameter.</param>
        public void showAds(string param)
        {
            client.showAds(param);
        }

        /// <summary>
        /// Shows the test.
        /// </summary>
        /// <param name="str">Parameter.</param>
        public void showTest(string str)
        {
            client.showTest(str);
        }

        /// <summary>
        /// Adds the device test.
        /// </summary>
        /// <param name="str">String.</param>
        public void addDeviceTest(string str)
        {
            client.addDeviceTest(str);
        }
    }
}
