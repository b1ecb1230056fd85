// Stand-in for the Google Mobile Ads Unity plugin 2.x (GoogleMobileAds.Api; ads stand-in: nothing is shown, an ad closes as soon as it opens).
using System;

namespace GoogleMobileAds.Api {
	public class AdRequest {
		public class Builder {
			public Builder AddTestDevice(string deviceId) => this;
			public AdRequest Build() => new AdRequest();
		}
	}

	public class AdSize {
		public static readonly AdSize Banner = new AdSize();
	}

	public enum AdPosition { Bottom = 1 }

	public class AdFailedToLoadEventArgs : EventArgs {
		public string Message { get; set; }
	}

	// Nothing is drawn, so the banner only takes its calls.
	public class BannerView {
		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }
		public void LoadAd(AdRequest request) { }
		public void Show() { }
		public void Hide() { }
	}

	public class InterstitialAd {
		// Tests: the next LoadAd answers AdFailedToLoad instead of AdLoaded.
		public static bool FailNextLoad;

		bool loaded;
		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
		public event EventHandler<EventArgs> AdOpened;
		public event EventHandler<EventArgs> AdClosing;
		public event EventHandler<EventArgs> AdClosed;
		public event EventHandler<EventArgs> AdLeftApplication;

		public InterstitialAd(string adUnitId) { }

		// Like the plugin, the answer comes later (the game subscribes after LoadAd).
		public void LoadAd(AdRequest request) {
			bool fail = FailNextLoad;
			FailNextLoad = false;
			SdkCallbacks.Post(() => {
				if (fail) AdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill (ads stand-in)" });
				else { loaded = true; AdLoaded?.Invoke(this, EventArgs.Empty); }
			});
		}

		public bool IsLoaded() => loaded;

		// Releases the ad: it can no longer be shown.
		public void Destroy() { loaded = false; }

		public void Show() {
			if (!loaded) return;
			loaded = false;
			AdOpened?.Invoke(this, EventArgs.Empty);
			AdClosing?.Invoke(this, EventArgs.Empty);
			AdClosed?.Invoke(this, EventArgs.Empty);
		}
	}
}
