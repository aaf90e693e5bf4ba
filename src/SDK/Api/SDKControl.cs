/*
 * Public entry point for SDK startup. It gets a platform client from SDKClientFactory, passing
 * itself as the listener, and turns the client's success and error callbacks into C# events with
 * EventArgs.Empty, so the callback string is dropped.
 */
using System;
using SDK.Common;

namespace SDK.Api
{
    public class SDKControl : ISDKListener
    {
        private SDKClient client;

		public SDKControl()
		{
			client = SDKClientFactory.GetISDKClient(this);
		}

		void ISDKListener.onSuccess(String str)
		{
			onSuccess(this, EventArgs.Empty);
		}

		void ISDKListener.onError(String str)
		{
			onError(this, EventArgs.Empty);
		}

		/// <summary>
		/// Starting each event with an empty delegate means raising it with no subscribers does not
		/// throw; callbacks that arrive before anyone subscribes go nowhere.
		/// </summary>
		public event EventHandler<EventArgs> onSuccess = delegate { };

		public event EventHandler<EventArgs> onError = delegate { };

        /// <summary>
        /// Starts the SDK.
        /// </summary>
        public void startSDK()
        {
            client.startSDK();
        }

        /// <summary>
        /// Exits the app.
        /// </summary>
        public void exitApp()
        {
            client.exitApp();
        }

        /// <summary>
        /// Shows the test.
        /// </summary>
        /// <param name="str">String.</param>
        public void showTest(string str)
        {
            client.showTest(str);
        }
    }
}
