using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using DataType;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Ginseng.Tests
{
	// Runs the game as the host joins it (Boot) and drives it as a player does: touches, button clicks, frames.
	internal static class Play
	{
		// Error and exception logs, and localization misses, since the last boot.
		public static readonly List<string> Faults = new List<string>();
		public static readonly List<string> Log = new List<string>();
		public static string Dir;

		static Play()
		{
			Application.logMessageReceived += (condition, stackTrace, type) =>
			{
				Log.Add(condition);
				if (type == LogType.Error || type == LogType.Exception || type == LogType.Assert || condition.Contains("Not found localText"))
				{
					Faults.Add(type + ": " + condition + "\n" + stackTrace);
				}
			};
		}

		public static GameMgr Gm => GameMgr.instance;
		public static UserData User => DataMgr.instance.user;
		public static PanelCtrl Panel => GameMgr.instance.bottomPanelCtrl;
		public static tutorialCtrl Tutorial => GameMgr.instance.tutorialPanel.GetComponent<tutorialCtrl>();

		// A first start with a new save folder, or a later start on the folder of an earlier one.
		public static void Start(string dir = null, string culture = "en-US")
		{
			CultureInfo.CurrentUICulture = new CultureInfo(culture);
			Dir = dir ?? Path.Combine(Path.GetTempPath(), "ginseng-tests", Guid.NewGuid().ToString("N"));
			Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Dir);
			Faults.Clear();
			Log.Clear();
			UnityEngine.Random.InitState(7);
			// A new start is a new process: the billing connection InAppPurchaser keeps in its statics starts unset.
			foreach (string f in new[] { "storeController", "extensionProvider" })
			{
				typeof(InAppPurchaser).GetField(f, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
			}
			Boot.Start();
			for (int i = 0; i < 60 && !(SceneManager.GetActiveScene().name == "MainScene" && Gm != null && Gm.user != null); i++)
			{
				Engine.Run(0.5f);
			}
			Assert.True(Gm != null && Gm.user != null, "MainScene did not start");
			Engine.Run(1f);
		}

		// A start past the tutorial (step 13), with money and gold to spend: set on the saved user, then started again.
		public static void StartPlayed(string money = "0", int gold = 0)
		{
			Start();
			User.SetTutorialStep(13);
			User.money = new IVal(money);
			User.AddGold(new IVal(gold));
			DataMgr.instance.SaveUserDataNow();
			Start(Dir);
		}

		public static void Run(float seconds)
		{
			Engine.Run(seconds);
		}

		// Frames of 0.1 s until done holds, for seconds at most.
		public static void Until(Func<bool> done, float seconds = 30f)
		{
			for (float t = 0; t < seconds && !done(); t += 0.1f)
			{
				Run(0.1f);
			}
		}

		public static List<SInt> Ints(params int[] values)
		{
			List<SInt> l = new List<SInt>();
			foreach (int v in values)
			{
				l.Add(new SInt(v));
			}
			return l;
		}

		public static GameObject Find(string name)
		{
			GameObject go = GameObject.Find(name);
			Assert.True(go != null, name + " not found");
			return go;
		}

		// The active child of root named so (Buttons and Texts of a panel).
		public static T Child<T>(GameObject root, string name) where T : Component
		{
			foreach (T c in root.GetComponentsInChildren<T>())
			{
				if (c.name == name)
				{
					return c;
				}
			}
			throw new Exception(name + " not found under " + root.name);
		}

		public static string Text(GameObject root, string name)
		{
			return Child<Text>(root, name).text;
		}

		public static void Click(GameObject root, string buttonName)
		{
			Child<Button>(root, buttonName).onClick.Invoke();
		}

		// The button the panels wire at run time: the parent of the Text named textName.
		public static void ClickText(GameObject root, string textName)
		{
			Child<Text>(root, textName).transform.parent.GetComponent<Button>().onClick.Invoke();
		}

		public static Vector2 BlockPoint(int i)
		{
			return Camera.main.WorldToScreenPoint(Find("Block_" + i).transform.position);
		}

		// A finger down on the first block, moved over the others, lifted on the last.
		public static void Drag(params int[] blocks)
		{
			Input.SetTouch(BlockPoint(blocks[0]), TouchPhase.Began);
			Engine.Tick(Engine.FrameTime);
			for (int i = 1; i < blocks.Length; i++)
			{
				Input.SetTouch(BlockPoint(blocks[i]), TouchPhase.Moved);
				Engine.Run(0.1f);
			}
			Input.SetTouch(BlockPoint(blocks[blocks.Length - 1]), TouchPhase.Ended);
			Engine.Tick(Engine.FrameTime);
			Input.ClearTouches();
		}

		public static void AssertClean()
		{
			Assert.True(Faults.Count == 0, string.Join("\n", Faults));
		}
	}
}
