// Stand-in for Unity Analytics (UnityEngine.Cloud.Analytics): events are logged, nothing is sent. Not Unity.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Cloud.Analytics
{
	/// <summary>
	/// The appId is ignored here; Unity Analytics uses it to identify the app.
	/// </summary>
	public enum AnalyticsResult { Ok, NotInitialized }

	public static class UnityAnalytics
	{
		static bool started;
		public static AnalyticsResult StartSDK (string appId)
		{
			started = true;
			StandIn.Write("Analytics: started");
			return AnalyticsResult.Ok;
		}
		public static AnalyticsResult CustomEvent (string name, IDictionary<string, object> data)
		{
			StandIn.Write("Analytics: " + name + " " + string.Join(", ", data.Select(kv => kv.Key + "=" + kv.Value)));
			return started ? AnalyticsResult.Ok : AnalyticsResult.NotInitialized;
		}
	}
}
