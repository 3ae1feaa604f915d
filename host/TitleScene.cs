// Scene "Title" (build index 0): the BI and title sprites, the loading UI, "DataMgr" with the managers, and "S_start".
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

internal static class TitleScene
{
	/// <summary>
	/// Creates every title object first and activates the four roots only at the end, after all
	/// DataMgr and SoundMgr fields are assigned.
	/// </summary>
	public static void Build()
	{
		Kit.MainCamera();

		GameObject canvas = Kit.CanvasRoot("Canvas");
		GameObject copyright = Kit.Ui(canvas, "copyright", false);
		GameObject ver = Kit.Child(canvas, "ver", typeof(Text));
		// ver and startButton start hidden and are handed to DataMgr below, so DataMgr holds
		// references to objects that are still inactive.
		ver.SetActive(false);
		GameObject loadingText = Kit.Ui(canvas, "loadingText", false);
		loadingText.AddComponent<LoadingTextCtrl>();
		Kit.Label(loadingText, "Text");
		GameObject startButton = Kit.Btn(canvas, "startButton", "Text").gameObject;
		startButton.SetActive(false);

		GameObject sprites = Kit.Root("TitleSprites");
		SpriteRenderer bi = Kit.Child(sprites, "BI", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
		// BI starts fully transparent (alpha 0), while titleSp starts opaque black.
		bi.color = new Color(1, 1, 1, 0);
		SpriteRenderer titleSp = Kit.Child(sprites, "titleSp", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
		titleSp.color = new Color(0, 0, 0, 1);

		// DataMgr keeps itself with DontDestroyOnLoad(GameObject.Find("DataMgr")): the managers ride along as its children.
		GameObject dataObject = Kit.Root("DataMgr", typeof(DataMgr));
		DataMgr dataMgr = dataObject.GetComponent<DataMgr>();
		// DataMgr receives Boot.Key along with references to every title UI object it drives.
		dataMgr.key = Boot.Key;
		dataMgr.BI = bi;
		dataMgr.titleSp = titleSp;
		dataMgr.copyright = copyright;
		dataMgr.ver = ver;
		dataMgr.loadingText = loadingText;
		dataMgr.startButton = startButton;

		SoundMgr soundMgr = Kit.Child(dataObject, "SoundMgr", typeof(AudioSource), typeof(SoundMgr)).GetComponent<SoundMgr>();
		// Runs on the SoundMgr component just created, so the clips are in place before the object
		// is activated.
		FillSounds(soundMgr);
		Kit.Child(dataObject, "AdMgr", typeof(AdMgr));
		Kit.Child(dataObject, "AdbrixMgr", typeof(AdbrixMgr));
		Kit.Child(dataObject, "PlatformMgr", typeof(PlatformMgr));

		GameObject start = Kit.Root("S_start", typeof(AudioSource));
		start.GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("Sound/S_start");

		// Activation comes last, after every reference above is filled in.
		canvas.SetActive(true);
		sprites.SetActive(true);
		dataObject.SetActive(true);
		start.SetActive(true);
	}

	// Each AudioClip field is the placeholder clip "Sound/<field name>".
	private static void FillSounds(SoundMgr soundMgr)
	{
		// Only public instance AudioClip fields are filled, so the static instance field is
		// skipped; for example, s_click loads "Sound/s_click".
		foreach (FieldInfo f in typeof(SoundMgr).GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (f.FieldType == typeof(AudioClip))
			{
				f.SetValue(soundMgr, Resources.Load<AudioClip>("Sound/" + f.Name));
			}
		}
	}
}
