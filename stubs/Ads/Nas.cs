// Stand-in for the NAS offer-wall plugin (Nas; ads stand-in: one point balance; each wall shown is one offer completed).
using UnityEngine;

namespace Nas {
	// Answers by calling the handler object's methods by name (OfferWall's SetUserPoint, GetFree10Diamond,
	// CloseLoading) on the next frame, as the plugin does after the caller has opened its loading overlay.
	public class Plugin {
		public static Plugin Instance { get; } = new Plugin();
		const int ItemPrice = 1; // the stand-in's price of any item, in points
		const int OfferPoints = ItemPrice; // what one completed offer credits
		string handlerName;
		int points;

		public void init(bool testMode, string userData, string handlerName) { this.handlerName = handlerName; }

		// The player completes one offer on the wall, which then closes and reports the balance.
		public void open(string userData) {
			Debug.Log("[Nas] offer wall for user " + userData);
			points += OfferPoints;
			Send("SetUserPoint", points);
		}

		public void getUserPoint() { Send("SetUserPoint", points); }

		public void purchaseItem(string itemId) {
			if (points < ItemPrice) { Send("CloseLoading", "Not enough point"); return; }
			points -= ItemPrice;
			Send("GetFree10Diamond", null);
		}

		// Like UnitySendMessage, an answer to a missing object is dropped.
		void Send(string method, object arg) {
			SdkCallbacks.Post(() => {
				GameObject handler = GameObject.Find(handlerName);
				if (handler == null) return;
				if (arg == null) handler.SendMessage(method, SendMessageOptions.DontRequireReceiver);
				else handler.SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
			});
		}
	}
}
