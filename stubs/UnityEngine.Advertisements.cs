// A plain stand-in for the Unity Ads service: it shows no ad and reaches no server; Show only
// prints that an ad was shown.
using System;

namespace UnityEngine.Advertisements {
	public static class Advertisement {
		public static bool isInitialized { get; private set; }
		public static bool isShowing { get { return false; } }

		public static void Initialize(string gameId, bool testMode) {
			isInitialized = true;
		}

		public static bool IsReady() {
			return isInitialized;
		}

		public static void Show() {
			Console.WriteLine("An ad was shown.");
		}
	}
}
