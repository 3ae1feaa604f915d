/*
 * Drives the started game through Play as a player would and checks the services around the board:
 * ad rewards and interstitials, coupons, sound and play time, share, platform scores and
 * achievements, save recovery, house timers and pushes, the back key, and the review and update
 * dialogs. Most tests begin with Play.StartPlayed, which saves a user past the tutorial and boots
 * again. They then change the saved user, files or PlayerPrefs, and boot once more with
 * Play.Start(Play.Dir) where the change must be read at start. Helpers such as BuildHouse2,
 * Harvest, Coupon, Back and StartWithConfig carry out the multi-step player actions. Every test
 * ends with Play.AssertClean, so any error log or missing localization fails it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DataType;
using UnityEngine;
using Xunit;

namespace Ginseng.Tests
{
	// The jobs around the board: ad rewards, coupon, settings, share, platform, push, save, back key, timers.
	public class ServiceTests
	{
		/// <summary>
		/// The tutorial panel is also the yes/no dialog. Its activeSelf tells whether a question is
		/// showing, and Tc.tutorialText holds that question.
		/// </summary>
		private static GameObject Dialog => Play.Gm.tutorialPanel;

		private static tutorialCtrl Tc => Play.Tutorial;

		[Fact]
		public void TheOneMoreAndConstructionVideosAreOfferedByTheirDialogsAndGiveTheirReward()
		{
			Play.StartPlayed("100000000");
			// Year and obtain counts are set on the saved user, so only the next start reads them.
			Play.User.SaveYear(3);
			Play.User.SaveObtainCount(Play.Ints(0, 0, 0, 0, 0));
			DataMgr.instance.SaveUserDataNow();
			// The boot uses a config with isLoadPuzzle true and empty version fields, so no update
			// dialog stands in the way, unlike in AnotherAppVersionInTheConfigForcesTheUpdate.
			StartWithConfig("{\"isLoadPuzzle\": true, \"coupon\": \"\", \"iosOff\": \"\", \"aVer\": \"\", \"iVer\": \"\"}", () => Play.Start(Play.Dir));
			Play.Run(3f);
			// A drag from block 0 to 1 and back to 0 plays a turn; the test then waits up to 10 s
			// for the one-more question.
			Play.Drag(0, 1, 0);
			Play.Until(() => Dialog.activeSelf, 10f);
			Assert.Equal(DataMgr.instance.GetLocalText("q_oneMore"), Tc.tutorialText.text);
			Play.Click(Dialog, "buttonY");
			Play.Run(0.5f);
			Assert.Equal(DataMgr.instance.GetLocalText("oneMore"), Play.Gm.oneMoreText.text);
			// The range 1190–1200 for the ad's cool-down leaves room for the frames run since the
			// click.
			Assert.Equal(1f, Play.Gm.timerBar.fillAmount);
			Assert.InRange(Play.Gm.adOneMoreTime, 1190, 1200);
			Assert.False(Play.Gm.ginsengInfo.activeSelf);

			// Once house 2 is building, its icon opens the construct dialog, whose ad button is
			// wired at run time, hence ClickText.
			BuildHouse2();
			Play.Gm.CloseBottomPanel();
			Play.Gm.houseConstructIcon.GetComponentInChildren<UnityEngine.UI.Button>().onClick.Invoke();
			Play.Run(0.5f);
			Play.ClickText(Tc.constructPanel, "Text_Construct_ad");
			Play.Run(0.5f);
			// Construction stands at about 1200 s before the ad and 950–960 s after it, so the ad
			// cut roughly 240 s; the ad's own cool-down is about 1800 s.
			Assert.InRange(Play.Gm.houseConstructTime, 950, 960);
			Assert.InRange(Play.Gm.adCutConstructionTime, 1790, 1800);

			// Opened again in the ad's cool-down, the dialog counts the time down with one refresh a second, not more.
			Play.Gm.houseConstructIcon.GetComponentInChildren<UnityEngine.UI.Button>().onClick.Invoke();
			Play.Run(1.5f);
			// The text must change within 5 s while the coroutine count stays within two of its
			// earlier value, so a refresh that started a new countdown each time would fail here.
			string shown = Play.Text(Tc.constructPanel, "Text_Construct_ad");
			int running = Coroutines();
			Play.Run(5f);
			Assert.NotEqual(shown, Play.Text(Tc.constructPanel, "Text_Construct_ad"));
			Assert.InRange(Coroutines(), running - 2, running + 2);
			Play.AssertClean();
		}

		// The coroutines running in the engine.
		private static int Coroutines()
		{
			System.Reflection.FieldInfo f = typeof(Engine).Assembly.GetType("UnityEngine.World").GetField("coroutines", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
			return ((System.Collections.IList)f.GetValue(null)).Count;
		}

		/// <summary>
		/// The settings panel must already be open, as with OpenBottomPanel(8), because Child only
		/// finds active components.
		/// </summary>
		private static void Coupon(string code)
		{
			Play.Click(Play.Panel.settingPanel, "Button_coupon");
			Tc.couponInputText.text = code;
			Play.Click(Tc.couponPanel, "Button_ok");
			Play.Run(0.5f);
		}

		[Fact]
		public void CouponsGiveTheirRewardOnceAndAWrongCodeIsRefused()
		{
			Play.StartPlayed("0", 0);
			Play.Gm.OpenBottomPanel(8);
			Play.Run(1f);

			// Each code is tried twice: the second use must show its own error text and give
			// nothing.
			Coupon("DAILYGINSENG");
			// DAILYGINSENG raises gold from 0 to 1,000 and food to 10.
			Assert.Equal("1,000", Play.User.GetGold().ToCommaString());
			Assert.Equal(10, Play.User.GetFood());
			Coupon("DAILYGINSENG");
			Assert.Equal(DataMgr.instance.GetLocalText("Text_InputError3"), Tc.couponInputError.text);

			Coupon("abcG-abcS-abcK-abcA");
			// This code adds 50 food: 10 + 50 = 60.
			Assert.Equal(60, Play.User.GetFood());
			Coupon("abcG-abcS-abcK-abcA");
			Assert.Equal(DataMgr.instance.GetLocalText("Text_InputError4"), Tc.couponInputError.text);
			Assert.Equal(60, Play.User.GetFood());

			// An unknown code shows Text_InputError2 and leaves gold at 1,000.
			Coupon("WRONG");
			Assert.Equal(DataMgr.instance.GetLocalText("Text_InputError2"), Tc.couponInputError.text);
			Assert.Equal("1,000", Play.User.GetGold().ToCommaString());
			Play.AssertClean();
		}

		[Fact]
		public void SoundSwitchesOffAndOnAndThePlayTimeIsShown()
		{
			Play.StartPlayed();
			Play.Run(65f);
			Play.Gm.OpenBottomPanel(8);
			GameObject setting = Play.Panel.settingPanel;
			int t = DataMgr.instance.playTime;
			Assert.InRange(t, 65, 80);
			Func<string, string> L = DataMgr.instance.GetLocalText;
			// The play time is split into minutes and seconds; for example, t = 70 reads playTime
			// 1 min 10 sec in the localized words.
			Assert.Equal(L("playTime") + t / 60 + L("min") + " " + t % 60 + L("sec"), Play.Panel.playTimeText.text);

			// playedClips is held as a live list, so later counts are read against the same clips.
			var played = SoundMgr.instance.GetComponent<AudioSource>().playedClips;
			Play.Click(setting, "Button_sound");
			Assert.Equal(1, PlayerPrefs.GetInt("isSoundOff"));
			Assert.Equal(DataMgr.instance.GetLocalText("setting_sound_off"), Play.Text(setting, "Text_sound"));
			int count = played.Count;
			// With sound off, opening and closing the coupon dialog must add no clip.
			Play.Click(setting, "Button_coupon");
			Play.Click(Tc.couponPanel, "Button_exit");
			Play.Run(1f);
			Assert.Equal(count, played.Count);

			Play.Click(setting, "Button_sound");
			Assert.Equal(0, PlayerPrefs.GetInt("isSoundOff"));
			Assert.Equal(DataMgr.instance.GetLocalText("turnOff"), Play.Text(setting, "Text_btnSound"));
			Play.Click(setting, "Button_coupon");
			// With sound back on, the same click plays a clip again.
			Assert.True(played.Count > count);
			Play.AssertClean();
		}

		[Fact]
		public void ShareHidesTheButtonsCapturesTheScreenAndSendsTheIntent()
		{
			Play.StartPlayed();
			Play.Gm.OpenCollectionPanel();
			Play.Run(1f);
			string[] names = { "Button_prev", "Button_next", "Button_share", "Button_close" };
			GameObject[] buttons = Array.ConvertAll(names, Play.Find);
			// The four buttons and shareText are swapped only for the capture frame. After one
			// frame pic1.png is in the save folder and the buttons are back; the intent shows in
			// the log after a further 1.5 s.
			Play.Click(Play.Panel.collectionPanel, "Button_share");
			Assert.All(buttons, b => Assert.False(b.activeSelf));
			Assert.True(Play.Panel.shareText.activeSelf);
			Play.Run(0.1f);
			Assert.True(File.Exists(Path.Combine(Play.Dir, "pic1.png")));
			Assert.All(buttons, b => Assert.True(b.activeSelf));
			Assert.False(Play.Panel.shareText.activeSelf);
			Play.Run(1.5f);
			Assert.Contains(Play.Log, l => l.Contains("putExtra") && l.Contains("EXTRA_STREAM"));
			Assert.Contains(Play.Log, l => l.Contains("startActivity"));
			Play.AssertClean();
		}

		// One turn: a drag over two blocks; the turn ends, the ginseng is harvested and a new one starts.
		private static void Harvest()
		{
			int n = Play.Log.Count;
			Play.Drag(15, 16);
			for (int i = 0; i < 20 && !Play.Log.GetRange(n, Play.Log.Count - n).Exists(l => l.StartsWith("PlatformMgr ReportScore")); i++)
			{
				Play.Run(4f);
				Play.Drag(0, 1);
			}
			Play.Run(5f);
		}

		[Fact]
		public void TheSecondHouseUnlocksItsAchievementAndTheMenuOpensBothUis()
		{
			Play.StartPlayed("100000000");
			BuildHouse2();
			// The assertion runs inside the LoadAchievements callback, on the list it is given.
			Social.LoadAchievements(a => Assert.Contains(a, x => x.id == "achievement_one_g"));
			Play.Gm.CloseBottomPanel();
			// Both buttons must reach the Social UI calls, which are checked in the log.
			Play.Click(Play.Gm.menu, "Button_leaderboard");
			Play.Click(Play.Gm.menu, "Button_achievement");
			Assert.Contains(Play.Log, l => l.StartsWith("Social.ShowLeaderboardUI"));
			Assert.Contains(Play.Log, l => l.StartsWith("Social.ShowAchievementsUI"));
			Play.AssertClean();
		}

		// The player buys house 2 (materials given): the house panel's buy button starts its 20 minutes of construction.
		private static void BuildHouse2()
		{
			Play.User.AddMaterialCount(MATERIAL_TYPE.WOOD, 3);
			Play.User.AddMaterialCount(MATERIAL_TYPE.STONE, 2);
			Play.Gm.OpenBottomPanel(1);
			Play.ClickText(Play.Panel.housePanel, "Text_buy");
			Play.Run(0.5f);
		}

		[Fact]
		public void ABrokenSaveFileIsReplacedByTheBackupCopyAndAnOldFormatSaveIsCarriedOver()
		{
			Play.StartPlayed("0", 500);
			Play.Run(301f);
			string save = Path.Combine(Play.Dir, "udf.bin");
			// After 301 s of play, udf.bin and udf.bin.tmp hold the same text.
			Assert.Equal(File.ReadAllText(save), File.ReadAllText(save + ".tmp"));
			Play.User.AddGold(new IVal(100));
			Play.Run(1f);
			Play.Start(Play.Dir);
			// The 100 gold added a second before the restart survives it: 500 + 100 = 600.
			Assert.Equal("600", Play.Gm.goldText.text);

			File.WriteAllText(save, "broken");
			// A broken udf.bin leads to the copy holding 500 gold, clears isNeedLoadBackup, and
			// leaves exactly one fault, a FormatException.
			Play.Start(Play.Dir);
			Assert.Equal("500", Play.Gm.goldText.text);
			Assert.Equal(0, PlayerPrefs.GetInt("isNeedLoadBackup"));
			Assert.Contains("FormatException", Assert.Single(Play.Faults));

			// Only the old format's file: its money moves into the new save and the settings stay.
			UserInfo old = new UserInfo { money = new EVal(123456), _dict = new Dictionary<string, SInt> { { "houseId", new SInt(1) } },
				_list = new Dictionary<string, List<SInt>>(), _time = new Dictionary<string, DateTime>() };
			PlayerPrefs.SetInt("isSoundOff", 1);
			PlayerPrefs.Save();
			// With both new-format files gone, only ud.bin is left; its 123456 reads as 123,456
			// after the start.
			File.Delete(save);
			File.Delete(save + ".tmp");
			DataMgr.instance.BinarySerialize(new List<UserInfo> { old }, Path.Combine(Play.Dir, "ud.bin"));
			Play.Start(Play.Dir);
			Assert.Equal("123,456", Play.User.money.ToCommaString());
			Assert.Equal(1, PlayerPrefs.GetInt("isSoundOff"));
			Play.AssertClean();
		}

		[Fact]
		public void AHouseFinishedWhileAwayIsCelebratedWithFireworks()
		{
			Play.StartPlayed("100000000");
			BuildHouse2();
			// Moving houseTime back by 1200 s, the full construction, makes the restart find the
			// house done. The sorted tags then show three confetti and five fireworks, and 3 s
			// later no particle system is left.
			Play.User._time["houseTime"] = Play.User._time["houseTime"].AddSeconds(-1200);
			DataMgr.instance.SaveUserDataNow();
			Play.Start(Play.Dir);
			Play.Run(2f);
			Assert.Equal(0, Play.Gm.houseConstructTime);
			Transform fest = Play.Gm.fireworkParent.transform;
			string[] tags = new string[fest.childCount];
			for (int i = 0; i < tags.Length; i++)
			{
				tags[i] = fest.GetChild(i).tag;
			}
			Array.Sort(tags);
			Assert.Equal(new[] { "p_confetti", "p_confetti", "p_confetti", "p_firework_0", "p_firework_1", "p_firework_2", "p_firework_3", "p_firework_4" }, tags);
			Assert.Contains(SoundMgr.instance.s_firework, SoundMgr.instance.GetComponent<AudioSource>().playedClips);
			Play.Run(3f);
			Assert.Empty(Play.Gm.fireworkParent.GetComponentsInChildren<ParticleSystem>());
			Play.AssertClean();
		}

		/// <summary>
		/// FindLast with an always-true predicate gives the last clip played, or null if none was
		/// played.
		/// </summary>
		private static AudioClip LastSound => SoundMgr.instance.GetComponent<AudioSource>().playedClips.FindLast(c => true);

		[Fact]
		public void TheTrashCanSoundsWhenTouched()
		{
			Play.StartPlayed();
			Play.Click(Play.Find("BottomBar"), "garbageCan");
			Assert.Same(SoundMgr.instance.s_trashcan, LastSound);
			Play.AssertClean();
		}

		[Fact]
		public void TheServiceMenuOpensTheServicePanel()
		{
			// The service button shows the service view in the bottom panel, keeps settings hidden
			// and closes the menu.
			Play.StartPlayed();
			Play.Click(Play.Find("BottomBar"), "menuButton");
			Play.Run(0.5f);
			Play.Click(Play.Gm.menu, "Button_service");
			Play.Run(1f);
			Assert.True(Play.Gm.isBottomPanelShow);
			Assert.True(Play.Panel.servicePanel.activeSelf);
			Assert.False(Play.Panel.settingPanel.activeSelf);
			Assert.False(Play.Gm.isMenuShow);
			Play.AssertClean();
		}

		/// <summary>
		/// The 0.5 s run gives the key's handler frames to act.
		/// </summary>
		private static void Back()
		{
			Input.PressKey(KeyCode.Escape);
			Play.Run(0.5f);
		}

		[Fact]
		public void BackKeyClosesDialogMenuAndPanelThenAsksToExitAndQuits()
		{
			Play.StartPlayed();
			Play.Gm.OpenBottomPanel(8);
			Play.Gm.ShowMenu();
			Play.Click(Play.Panel.settingPanel, "Button_coupon");
			Play.Run(0.5f);
			// Each Escape closes the topmost layer: coupon dialog, then menu, then bottom panel.
			// With nothing open it asks to exit, the next press dismisses the question, the one
			// after asks again, and yes requests quit.
			Back();
			Assert.False(Dialog.activeSelf);
			Assert.True(Play.Gm.isMenuShow);
			Back();
			Assert.False(Play.Gm.isMenuShow);
			Assert.True(Play.Gm.isBottomPanelShow);
			Back();
			Assert.False(Play.Gm.isBottomPanelShow);
			Back();
			Assert.True(Dialog.activeSelf);
			Assert.Equal(DataMgr.instance.GetLocalText("exit"), Tc.tutorialText.text);
			Back();
			Assert.False(Dialog.activeSelf);
			Back();
			Play.Click(Dialog, "buttonY");
			Assert.True(Engine.IsQuitRequested);
			Play.AssertClean();
		}

		[Fact]
		public void ComingBackFromThePauseRecomputesTheTimersFromTheClock()
		{
			Play.StartPlayed("100000000");
			BuildHouse2();
			// While paused the timer keeps its old 1190–1200. Resuming recomputes it from
			// houseTime, now 600 s earlier, to 590–600, and push id 1 is set for that remainder.
			Engine.Pause(true);
			Play.User._time["houseTime"] = Play.User._time["houseTime"].AddSeconds(-600);
			Assert.InRange(Play.Gm.houseConstructTime, 1190, 1200);
			Engine.Pause(false);
			Assert.InRange(Play.Gm.houseConstructTime, 590, 600);
			Assert.Matches("LocalPush set id=1 in (59[0-9]|600)s", Play.Log.FindLast(l => l.StartsWith("LocalPush")));
			Play.AssertClean();
		}

		[Fact]
		public void TheTenthHarvestAsksForAReviewAndYesOpensTheStorePage()
		{
			Play.StartPlayed();
			// A stored count of 9 plus one harvest makes the tenth. Yes opens the store page,
			// saves isReview as 1 and closes the dialog.
			Play.User.SetIVal("TRY_COUNT_val", new IVal(9));
			Harvest();
			Assert.True(Dialog.activeSelf);
			Assert.Equal(DataMgr.instance.GetLocalText("q_review"), Tc.tutorialText.text);
			Play.Click(Dialog, "buttonY");
			Assert.Equal("http://onelink.to/ginsengking", Application.lastOpenedURL);
			Assert.Equal(1, PlayerPrefs.GetInt("isReview"));
			Assert.False(Dialog.activeSelf);
			Play.AssertClean();
		}

		// A start whose config server's file holds this json.
		private static void StartWithConfig(string json, Action start)
		{
			string root = Path.Combine(Path.GetTempPath(), "ginseng-tests", Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(root, "config.example"));
			File.WriteAllText(Path.Combine(root, "config.example", "Config.json"), json);
			string old = Environment.GetEnvironmentVariable("UNITY_WWW_ROOT");
			Environment.SetEnvironmentVariable("UNITY_WWW_ROOT", root);
			try
			{
				start();
			}
			finally
			{
				Environment.SetEnvironmentVariable("UNITY_WWW_ROOT", old);
			}
		}

		[Fact]
		public void AnotherAppVersionInTheConfigForcesTheUpdate()
		{
			// With aVer 9.9.9, tuto_103 shows; next opens the store page but the dialog stays
			// open.
			StartWithConfig("{\"isLoadPuzzle\": false, \"coupon\": \"\", \"iosOff\": \"\", \"aVer\": \"9.9.9\", \"iVer\": \"\"}", () => Play.StartPlayed());
			Play.Run(3f);
			Assert.True(Dialog.activeSelf);
			Assert.Equal(DataMgr.instance.GetLocalText("tuto_103"), Tc.tutorialText.text);
			Play.Click(Dialog, "nextButton");
			Assert.Equal("http://onelink.to/ginsengking", Application.lastOpenedURL);
			Assert.True(Dialog.activeSelf);
			Play.AssertClean();
		}

		[Fact]
		public void AHarvestAfterThreeMinutesOfPlayShowsAnInterstitial()
		{
			Play.StartPlayed();
			// A harvest right after the start shows no interstitial. After 180 s more, the next
			// harvest does, leaving the ad time between -20 and 0 and a cool-down of 160–180 s.
			Harvest();
			Assert.DoesNotContain("Advertisement.Show video", Play.Log);
			Play.Run(180f);
			Harvest();
			Assert.Contains("Advertisement.Show video", Play.Log);
			Assert.InRange(Play.User.GetAdTime(AD_TYPE.INTERSTITIAL), -20, 0);
			Assert.InRange(Play.Gm.adInterstitialTime, 160, 180);
			Play.AssertClean();
		}
	}
}
