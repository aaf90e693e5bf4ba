/*
 * Java-side ad listener proxy. The Java ads library calls onLoaded, onError and onDismissed by
 * name, so these names and parameter lists must match the Java interface; each call is passed
 * straight on to the C# IAdListener given at construction.
 */
using UnityEngine;
using SDK.Common;

namespace SDK.Android
{
    class AdListener : AndroidJavaProxy
    {
        private IAdListener listener;

		internal AdListener(IAdListener listener) : base(Utils.AdsListenerClassName)
        {
            this.listener = listener;
        }

		void onLoaded(string param)
		{
            listener.onLoaded(param);
		}

        void onError(string param, string error)
        {
            listener.onError(param, error);
		}

		void onDismissed(string param)
        {
            listener.onDismissed(param);
        }
    }
}
