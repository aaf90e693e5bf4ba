/*
 * Interstitial client that only writes Debug.Log lines. It stores the listener but never calls it,
 * so no AdLoaded, AdError or AdDismissed event fires through it, and code that waits on a loaded
 * flag keeps taking its fallback branch.
 */
using UnityEngine;

namespace SDK.Common
{
    internal class DummyAdClient : IntertitialAdClient
    {
        private IAdListener listener;
        
        public DummyAdClient(IAdListener listener)
        {
			this.listener = listener;
            Debug.Log("Created DummyAdClient");
        }

        public void setAdListener()
        {
            Debug.Log("Dummy set ads listener");
        }

        public void loadAds(string param)
        {
            Debug.Log("Dummy load ad with activity, param = " + param);
        }

        public void loadAndShowAds(string param)
        {
            Debug.Log("Dummy load & show ad with activity, param = " + param);
        }

        public void showAds(string param)
        {
            Debug.Log("Dummy show ad with activity, param = " + param);
        }

        public void showTest(string str)
        {
            Debug.Log("Dummy " + str);
        }

        public void addDeviceTest(string str)
        {
            Debug.Log("Dummy add device test " + str);
        }
    }
}
