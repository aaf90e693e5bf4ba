/*
 * SDK client that only logs. startSDK never reports back to the stored listener, so SDKControl's
 * onSuccess and onError events are not raised through it.
 */
using UnityEngine;

namespace SDK.Common
{
    internal class DummyClient : SDKClient
    {
        private ISDKListener listener;

		public DummyClient(ISDKListener listener)
        {
            this.listener = listener;
			Debug.Log("Created DummyClient");
        }

        public void startSDK()
        {
            Debug.Log("Dummy start SDK");
        }

		public void exitApp()
        {
            Debug.Log("Dummy exit App");
        }

		public void showTest(string str)
        {
            Debug.Log("Dummy " + str);
        }
    }
}
