// Stand-in for the Tnk offer-wall plugin (TnkAd; ads stand-in: one point balance; each wall shown is one offer completed).
using UnityEngine;

namespace TnkAd {
	public class Plugin {
		public static Plugin Instance { get; } = new Plugin();
		const int OfferPoints = 1; // what one completed offer credits (the game's price of a trade)
		int points;
		long lastSeqId;

		public void setUserName(string userName) { }

		// The player completes one offer on the wall and the network credits its points.
		public void showAdList(string title) {
			Debug.Log("[TnkAd] offer wall: " + title);
			points += OfferPoints;
		}

		public void queryPoint(string handlerName) { Handler(handlerName)?.onReturnQueryPoint(points); }

		// Answers onReturnPurchaseItem(balance, seqId): seqId > 0 when bought, negative when points are short.
		public void purchaseItem(int price, string itemName, string handlerName) {
			if (points < price) { Handler(handlerName)?.onReturnPurchaseItem(points, -1); return; }
			points -= price;
			Handler(handlerName)?.onReturnPurchaseItem(points, ++lastSeqId);
		}

		// Like UnitySendMessage, an answer to a missing object is dropped.
		static EventHandler Handler(string name) => GameObject.Find(name)?.GetComponent<EventHandler>();
	}

	// The object that receives the plugin's answers, found by its name.
	public class EventHandler : MonoBehaviour {
		public string handlerName;
		public virtual void onReturnQueryPoint(int point) { }
		public virtual void onReturnPurchaseItem(long curPoint, long seqId) { }
		public virtual void onReturnQueryPublishState(int state) { }
		public virtual void onReturnWithdrawPoints(int point) { }
		public virtual void onClose(int type) { }
		public virtual void onFailure(int errCode) { }
		public virtual void onLoad() { }
		public virtual void onShow() { }
		public virtual void onVideoCompleted(bool skipped) { }
	}
}
