/*
 * Contract for objects that receive named custom events at a world position and register or
 * unregister themselves as listeners.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio {
	public interface ICustomEventReceiver {
		void CheckForIllegalCustomEvents();
		void ReceiveEvent(string customEventName, Vector3 originPoint);
		bool SubscribesToEvent(string customEventName);
		void RegisterReceiver();
		void UnregisterReceiver();
		IList<AudioEventGroup> GetAllEvents();
	}
}
