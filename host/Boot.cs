// The boot the host and the tests share: the Unity player's part (data build, scenes, prefabs) up to loading the title.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Boot
{
	// DataMgr.key, the scene value: the AES key (16 UTF-8 bytes) of StreamingAssets/*.bin and udf.bin.
	public const string Key = "GinsengKingKey16";

	// Resets the engine, builds the data into Assets/StreamingAssets (the editor's XmlToBin), registers the scenes
	// "Title" (index 0) and "MainScene" (1) and the Resources prefabs, then loads "Title" (built at once: no scene is loaded yet).
	public static void Start()
	{
		Engine.Reset();

		string output = AppContext.BaseDirectory;
		Directory.SetCurrentDirectory(output);
		if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("UNITY_WWW_ROOT")))
		{
			Environment.SetEnvironmentVariable("UNITY_WWW_ROOT", Path.Combine(output, "www"));
		}

		BuildData();

		SceneManager.AddScene("Title", TitleScene.Build);
		SceneManager.AddScene("MainScene", MainScene.Build);
		Prefabs.Register();

		SceneManager.LoadScene("Title");
	}

	// The editor's data build, on a DataMgr that is not the scene's (XmlToBin only uses key and file paths).
	private static void BuildData()
	{
		Directory.CreateDirectory("Assets/StreamingAssets");
		DataMgr builder = new DataMgr();
		builder.key = Key;
		builder.XmlToBin();
	}
}
