/*
 * Forwards game events to the Playscape Report singleton: social login, level start, completion
 * and failure, the rating dialog, achievements, wallet changes and flows. Level events also go
 * through FacebookWrap. Every public method returns at once unless the device is a handheld, so
 * editor and desktop runs report nothing. The only shared state is currentFlow: ReportFlowStart
 * stores the flow that Report returns, and ReportFlowStep reports steps against the most recently
 * started flow.
 */
using UnityEngine;
using System.Collections.Generic;
using Playscape.Analytics;
using Playscape.Purchase;
using Playscape;

public class AnalyticsManager 
{	
	/// <summary>
	/// Stays null until a flow is started on a handheld, and each later start replaces it.
	/// </summary>
	static FlowInstance currentFlow = null;

	public static void InitializeSocialNetworkReporting ()
	{
		if (SystemInfo.deviceType != DeviceType.Handheld)
		{
			return;
		}
		// Registers a provider whose CurrentNetwork is Facebook with Report.
		Report.Instance.InitSocial (new FacebookAnalyticsProvider ());
	}

	public static void ReportFacebookLoginSuccess (string userId)
	{
		if (SystemInfo.deviceType != DeviceType.Handheld)
		{
			return;
		}
		Report.Instance.ReportSocialLoginSuccess (false, userId);
	}

	public static void ReportFacebookLoginFailed ()
	{
		if (SystemInfo.deviceType != DeviceType.Handheld)
		{
			return;
		}
		Report.Instance.ReportSocialLoginFailed (false);
	}

	public static void ReportCustomVariable (string key, string data)
	{
		if (SystemInfo.deviceType != DeviceType.Handheld)
		{
			return;
		}
		// Writes by key, so reporting the same key again overwrites the earlier value instead of
		// adding a second entry.
		Report.Instance.CustomVariables[key] = data;
	}

	public static void ReportLevelStarted (int levelId, int previousStars)
	{
		if (SystemInfo.deviceType != DeviceType.Handheld)
		{
			return;
		}
		var dict = new Dictionary<string, double>();
		// Stars travels as a double in the parameter map, while the level id goes as its decimal
		// string; for example, level 7 with 2 stars sends "7" with Stars = 2.0.
		dict.Add ("Stars", previousStars);
		Report.Instance.ReportLevelStarted (levelId.ToString (), dict);
		FacebookWrap.Instance.SendEvent ("LevelStarted", "LevelId", levelId);
	}

	public static void ReportLevelCompleted (int levelId, int newStars)
	{
		if (SystemInfo.deviceType != DeviceType.Handheld)
		{
			return;
		}
		var dict = new Dictionary<string, double>();
		dict.Add ("Stars", newStars);
		Report.Instance.ReportLevelCompleted (levelId.ToString (), dict);
		FacebookWrap.Instance.SendEvent ("LevelCompleted", "LevelId", levelId);
	}

	public static void ReportLevelFailed (int levelId)
	{
		if (SystemInfo.deviceType != DeviceType.Handheld)
		{
			return;
		}
		var dict = new Dictionary<string, double>();
		// A failed level sends an empty parameter map, with no star count.
		Report.Instance.ReportLevelFailed (levelId.ToString (), dict);
		FacebookWrap.Instance.SendEvent ("LevelFailed", "LevelId", levelId);
	}

	public static void ReportRateUsDialogShow ()
	{
		if (SystemInfo.deviceType != DeviceType.Handheld)
		{
			return;
		}
		Report.Instance.ReportRatingDialogShow ();
	}

	public static void ReportRateUsDialogYes ()
	{
		if (SystemInfo.deviceType != DeviceType.Handheld)
		{
			return;
		}
		Report.Instance.ReportRatingDialogYes ();
	}

	public static void ReportRateUsDialogNo ()
	{
		if (SystemInfo.deviceType != DeviceType.Handheld) 
		{
			return;
		}
		Report.Instance.ReportRatingDialogNo ();
	}

	public static void ReportAchievementUnlocked (string achievement)
	{
		if (SystemInfo.deviceType != DeviceType.Handheld)
		{
			return;
		}
		var dict = new Dictionary<string,double>();
		Report.Instance.ReportAchievementUnlocked (achievement, dict);
	}

	public static void ReportPurchaseStarted (string uid, string name)
	{
		if (SystemInfo.deviceType != DeviceType.Handheld)
		{
			return;
		}
		PurchaseItem item = new PurchaseItem(name);
		item.GooglePlayId = uid;
		item.Consumable = true;
		Report.Instance.ReportEvent("PurchaseStarted");
	}

	public static void ReportPurchaseSuccess (string uid, string name, long timeStamp, string transactId)
	{
		if (SystemInfo.deviceType != DeviceType.Handheld)
		{
			return;
		}
		PurchaseItem item = new PurchaseItem(name);
		item.GooglePlayId = uid;
		item.Consumable = true;
	}

	public static void ReportPurchaseFailed (string error)
	{
		if (SystemInfo.deviceType != DeviceType.Handheld)
		{
			return;
		}
		PurchaseItem item = new PurchaseItem(string.Empty);
	}
	
	public static void ReportWalletIncrease (int amount, string increaseReason)
	{
		if (SystemInfo.deviceType != DeviceType.Handheld)
		{
			return;
		}
		// Reports a soft-currency gain of amount in "stars" with a Win result, passing the reason
		// as the second argument; the unused text slots are empty strings.
		Report.Instance.ReportWalletOperation (
			Report.WalletOperation.SoftCurrencyGet,
			increaseReason,
			string.Empty,
			amount,
			"stars",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			Report.WalletResult.Win, 
			string.Empty);
	}
		
	public static void ReportWalletDecrease (int amount, string itemBought)
	{
		if (SystemInfo.deviceType != DeviceType.Handheld)
		{
			return;
		}
		// Same call shape as ReportWalletIncrease but as SoftCurrencySpent, with the bought item
		// in the slot where the increase reason goes.
		Report.Instance.ReportWalletOperation (
			Report.WalletOperation.SoftCurrencySpent,
			itemBought,
			string.Empty,
			amount,
			"stars",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			Report.WalletResult.Win, 
			string.Empty);
	}

	public static void ReportFlowStart (string flowId)
	{
		if (SystemInfo.deviceType != DeviceType.Handheld)
		{
			return;
		}
		// Any earlier flow is dropped, and later steps attach to this one.
		currentFlow = Report.Instance.StartNewFlow (flowId);
	}

	public static void ReportFlowStep (string flowStep)
	{
		if (SystemInfo.deviceType != DeviceType.Handheld)
		{
			return;
		}
		// Steps reported before any flow has started are discarded without an error.
		if (currentFlow == null)
		{
			return;
		}
		var dict = new Dictionary<string, double>();
		Report.Instance.ReportFlowStep (currentFlow, flowStep, string.Empty, dict);
	}

	/// <summary>
	/// Supplies the social network to InitSocial, and its CurrentNetwork returns Facebook.
	/// </summary>
	private class FacebookAnalyticsProvider : SocialAnalyticsProvider
	{
		public SocialNetwork? CurrentNetwork
		{
			get
			{
				return SocialNetwork.Facebook;
			}
		}
	}
}
