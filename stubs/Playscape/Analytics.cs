// Stands in for the Playscape analytics SDK (Playscape.Analytics) and its server: the Report calls and types
// AnalyticsManager uses; every report is written as one line "[analytics] ..." on standard output.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Playscape.Analytics
{
	public enum SocialNetwork { Facebook }

	public interface SocialAnalyticsProvider
	{
		SocialNetwork? CurrentNetwork { get; }
	}

	public class FlowInstance
	{
		public readonly string Id;

		internal FlowInstance(string id)
		{
			Id = id;
		}
	}

	public class Report
	{
		public enum WalletOperation { SoftCurrencyGet, SoftCurrencySpent }
		public enum WalletResult { Win }

		public static readonly Report Instance = new Report();
		// sent along with the reports: each one set is written as a line
		public readonly CustomVariableSet CustomVariables = new CustomVariableSet();

		public class CustomVariableSet
		{
			public string this[string key] { set { Write("variable " + key + " " + value); } }
		}

		static void Write(string line, Dictionary<string, double> values = null)
		{
			if (values != null && values.Count > 0)
				line += " " + string.Join(" ", values.Select(v => v.Key + "=" + v.Value));
			Debug.Log("[analytics] " + line);
		}

		public void InitSocial(SocialAnalyticsProvider provider) { Write("social network " + provider.CurrentNetwork); }
		public void ReportSocialLoginSuccess(bool isNewUser, string userId) { Write("social login success " + userId + (isNewUser ? " new user" : "")); }
		public void ReportSocialLoginFailed(bool isNewUser) { Write("social login failed"); }
		public void ReportLevelStarted(string level, Dictionary<string, double> values) { Write("level started " + level, values); }
		public void ReportLevelCompleted(string level, Dictionary<string, double> values) { Write("level completed " + level, values); }
		public void ReportLevelFailed(string level, Dictionary<string, double> values) { Write("level failed " + level, values); }
		public void ReportRatingDialogShow() { Write("rating dialog shown"); }
		public void ReportRatingDialogYes() { Write("rating dialog yes"); }
		public void ReportRatingDialogNo() { Write("rating dialog no"); }
		public void ReportAchievementUnlocked(string achievement, Dictionary<string, double> values) { Write("achievement unlocked " + achievement, values); }
		public void ReportEvent(string name) { Write("event " + name); }

		public void ReportWalletOperation(WalletOperation operation, string reason, string itemId, double amount, string currency,
			string detail1, string detail2, string detail3, string detail4, WalletResult result, string extra)
		{
			Write("wallet " + operation + " " + amount + " " + currency + " " + reason + " " + result);
		}

		public FlowInstance StartNewFlow(string flowId)
		{
			Write("flow started " + flowId);
			return new FlowInstance(flowId);
		}

		public void ReportFlowStep(FlowInstance flow, string step, string details, Dictionary<string, double> values)
		{
			Write("flow " + flow.Id + " step " + step, values);
		}
	}
}
