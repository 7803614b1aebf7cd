// Stand-in for the Umeng analytics SDK's Umeng.Analytics: each call is written to the log and nothing is sent.
// There is no online configuration here, so GetConfigParamForKey answers null (no value for the key).
using System.Collections.Generic;
using UnityEngine;

namespace Umeng
{
	public class Analytics
	{
		public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
		{
			Debug.Log("Umeng.Analytics.StartWithAppKeyAndChannelId(" + appKey + ", " + channelId + ")");
		}

		public static void Event(string eventId)
		{
			Debug.Log("Umeng.Analytics.Event(" + eventId + ")");
		}

		public static void Event(string eventId, Dictionary<string, string> attributes)
		{
			List<string> pairs = new List<string>();
			foreach (KeyValuePair<string, string> pair in attributes)
				pairs.Add(pair.Key + "=" + pair.Value);
			Debug.Log("Umeng.Analytics.Event(" + eventId + ", {" + string.Join(", ", pairs) + "})");
		}

		public static void UpdateOnlineConfig()
		{
			Debug.Log("Umeng.Analytics.UpdateOnlineConfig()");
		}

		public static string GetConfigParamForKey(string key)
		{
			Debug.Log("Umeng.Analytics.GetConfigParamForKey(" + key + ")");
			return null;
		}
	}
}
