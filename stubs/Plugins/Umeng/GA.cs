// Stand-in for the Umeng game-analytics SDK's Umeng.GA: each call is written to the log and nothing is sent.
using UnityEngine;

namespace Umeng
{
	/// <summary>
	/// Each method only writes its name and arguments to Unity's log, and GA also inherits every
	/// logging call of Analytics.
	/// </summary>
	public class GA : Analytics
	{
		public enum PaySource
		{
			AppStore
		}

		public static void Pay(double cash, PaySource source, string item, int amount, double price)
		{
			Debug.Log("Umeng.GA.Pay(" + cash + ", " + source + ", " + item + ", " + amount + ", " + price + ")");
		}

		public static void Buy(string item, int amount, double price)
		{
			Debug.Log("Umeng.GA.Buy(" + item + ", " + amount + ", " + price + ")");
		}

		public static void Use(string item, int amount, double price)
		{
			Debug.Log("Umeng.GA.Use(" + item + ", " + amount + ", " + price + ")");
		}

		public static void StartLevel(string level)
		{
			Debug.Log("Umeng.GA.StartLevel(" + level + ")");
		}

		public static void FinishLevel(string level)
		{
			Debug.Log("Umeng.GA.FinishLevel(" + level + ")");
		}

		public static void FailLevel(string level)
		{
			Debug.Log("Umeng.GA.FailLevel(" + level + ")");
		}
	}
}
