// Stand-ins for Unity's WWW, Analytics and Advertisements (no network here): a request ends at once
// with an error; an analytics event and a shown ad each print one line.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class WWW {
		public string url { get; }
		public string error { get { return "no network on this machine"; } }
		public bool isDone { get { return true; } }
		public WWW(string url) { this.url = url; }
	}
}

namespace UnityEngine.Analytics {
	public enum AnalyticsResult { Ok }

	public static class Analytics {
		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData) {
			Host.Print("analytics: " + customEventName + " {" + string.Join(", ", eventData.Select(kv => kv.Key + "=" + kv.Value)) + "}");
			return AnalyticsResult.Ok;
		}
	}
}

namespace UnityEngine.Advertisements {
	public static class Advertisement {
		public static bool IsReady() { return true; }
		public static void Show() { Host.Print("ad: shown"); }
	}
}

namespace UnityEngine.UI {
	// UIManager imports this namespace; it uses none of its types.
	internal static class Namespace { }
}
