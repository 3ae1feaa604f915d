using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Ginseng.Tests
{
	public class StartTests
	{
		[Fact]
		public void BootReachesMainSceneWithTheBoardAndTheFirstTutorialText()
		{
			Play.Start();
			Assert.Equal("MainScene", SceneManager.GetActiveScene().name);
			for (int i = 0; i < 36; i++)
			{
				Assert.Equal(i.ToString(), Play.Find("Block_" + i).tag);
				Assert.True(Play.Gm._imgs[i] != null && Play.Gm._imgs[i].activeSelf);
			}
			Play.Run(5f);
			Assert.Equal(DataMgr.instance.GetLocalText("tuto_1").Replace("[", "<color=red>").Replace("]", "</color>"), Play.Tutorial.tutorialText.text);
			Play.AssertClean();
		}

		[Fact]
		public void SecondStartLoadsTheSavedUser()
		{
			Play.Start();
			Play.User.AddGold(new DataType.IVal(1234));
			Play.Run(1f);
			Assert.True(File.Exists(Path.Combine(Play.Dir, "udf.bin")));

			Play.Start(Play.Dir);
			Assert.Equal("1,234", Play.User.GetGold().ToCommaString());
			Assert.Equal("1,234", Play.Gm.goldText.text);
			Play.AssertClean();
		}
	}
}
