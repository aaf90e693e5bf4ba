/*
 * Proxy for the Java request listener interface. Java invokes its onSuccess and onError by name,
 * and each call is passed on to the C# ISDKListener.
 */
using UnityEngine;
using SDK.Common;

namespace SDK.Android
{
    class SDKListener : AndroidJavaProxy
    {
        private ISDKListener listener;

		internal SDKListener(ISDKListener listener)
            : base(Utils.SDKListenerClassName)
        {
            this.listener = listener;
        }

        void onSuccess(string str)
        {
            listener.onSuccess(str);
        }

        void onError(string str)
        {
            listener.onError(str);
        }
    }
}
