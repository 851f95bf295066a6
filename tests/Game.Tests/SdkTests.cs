using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class SdkTests
	{
		[Fact]
		public void BillingReportsAnUnpaidPurchase()
		{
			Engine.Fresh();
			var answers = new List<(bool paid, string token, string data)>();
			bool? supported = null;
			IAPIAB_PORPG.instance.Init(ok => supported = ok);
			IAPIAB_PORPG.instance.PurchaseProduct("teldatia.gp.tzj_00045", (paid, token, data) => answers.Add((paid, token, data)));
			Assert.False(supported);
			var answer = Assert.Single(answers);
			Assert.False(answer.paid);
			Assert.Contains(GoogleIAB.NotAvailable, answer.token);

			// Only a test's own call pays: the purchase's answer then carries the store's signature and receipt.
			IAPIAB_PORPG.instance.PurchaseProduct("teldatia.gp.tzj_00045", (paid, token, data) => answers.Add((paid, token, data)));
			GoogleIABManager.TestHook_RaisePurchaseSucceeded(new GooglePurchase { signature = "sig", originalJson = "{}" });
			Assert.Equal((true, "sig", "{}"), answers.Last());
		}

		[Fact]
		public void NativeDialogsAnswerAsDismissed()
		{
			Engine.Fresh();
			// The rating prompt (OK / Cancel) is dismissed: not rated, and no store page opens.
			var rated = new List<bool>();
			AppRating_PORPG.instance.OpenAppRatingUI("rate", "please", "thanks", "thanks", rated.Add);
			Assert.Equal(new[] { false }, rated);

			// The payment web view closes and its one-button notice is dismissed: the caller goes on.
			int done = 0;
			SAMSUNGClient_PORPG.instance.OpenThirdTransactionWebView("http://127.0.0.1/pay?player={0}", () => done++, "1");
			Assert.Equal(1, done);
			// Each dialog answers once: the next one is not answered again by the earlier ones' handlers.
			UtilityNativeWindow_PORPG.instance.OpenNativeWindowsView("t", "m", "OK", rated.Add);
			Assert.Equal(new[] { false, true }, rated);
		}

		[Fact]
		public void FacebookAnswersNotSignedIn()
		{
			Engine.Fresh();
			// GameManager.StartFB_Login asks for the signed-in user: the sign-in fails, so no user comes back.
			var answers = new List<(bool ok, string id, string name)>();
			TeldatiaFacebook_PORPG.instance.GetFbid((ok, id, name) => answers.Add((ok, id, name)));
			Assert.Equal((false, "", ""), Assert.Single(answers));
			Assert.False(TeldatiaFacebook_PORPG.instance.is_Login);
		}

		[Fact]
		public void PlayerPrefsArraysReadBackUnderTheAccount()
		{
			DataModule data = ModuleTests.StartModules();
			IPlayerPrefsModule prefs = data.PlayerPrefsModule;
			data.account = "alice";
			prefs.SetIntArray("NEW_COMBO_SKILL_LIST", true, 5, 7);
			prefs.SetStringArray("BANNER_URL", true, "http://127.0.0.1/a?t=1:2", "");
			data.audioMute = true;
			Assert.Equal(new[] { 5, 7 }, prefs.GetIntArray("NEW_COMBO_SKILL_LIST"));
			Assert.Equal(new[] { "http://127.0.0.1/a?t=1:2", "" }, prefs.GetStringArray("BANNER_URL", '\0', null, 0, true));

			// Another account has none of alice's records; the mute setting is the device's, not the account's.
			data.account = "bob";
			Assert.Empty(prefs.GetIntArray("NEW_COMBO_SKILL_LIST"));
			Assert.False(prefs.GetBool("TIANMING_IS_NEW_ELITE"));
			Assert.True(data.audioMute);
		}

		[Fact]
		public void LocalNotificationsKeepNoIdsOnThisPlatform()
		{
			Engine.Fresh();
			// The settings LoginModule hands over after login (LocalNotificationMsgData ids 1..23).
			var texts = Enumerable.Range(1, 23).ToDictionary(i => i, i => "msg" + i);
			var hours = Enumerable.Range(1, 23).ToDictionary(i => i, i => 20);
			var notify = LocalNotification_PORPG.instance;
			notify.Init_SetNotificationStrSettingValue(texts, hours);
			notify.SetCurrentFuYing();
			notify.Set_LoginSuccess(2);
			notify.SetAchievementCondition_CurrentCount(2);
			notify.SetAlarm_trainingTrip("trip", System.DateTime.Now.AddHours(1));
			// Scheduling acts on Android only; the desktop player computes the alarms and keeps no ids.
			Assert.NotEqual(RuntimePlatform.Android, Application.platform);
			foreach (string kind in new[] { "AchNotify", "DailyLimitedTime", "DayOfWeekActivity", "LongTimeNoSee", "FuYinDailyLimitedTime" })
				Assert.False(PlayerPrefs.HasKey(kind + "_ScheduleLocalNotification_key"));
		}
	}
}
