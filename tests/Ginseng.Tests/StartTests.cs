/*
 * Boots the game through the Play helper and checks what it reaches. The first test checks the
 * scene, the 36 board blocks and the first tutorial line. The second test loads game data in
 * Korean and then English, and checks the table sizes and one localized string. Each test ends
 * with Play.AssertClean.
 */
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
			// Block i is found by the name Block_i, and its tag must be i as text, so the blocks
			// carry tags 0 to 35.
			for (int i = 0; i < 36; i++)
			{
				Assert.Equal(i.ToString(), Play.Find("Block_" + i).tag);
				Assert.True(Play.Gm._imgs[i] != null && Play.Gm._imgs[i].activeSelf);
			}
			Play.Run(5f);
			// Square brackets in the localized tuto_1 text must appear on screen as red rich-text
			// color tags.
			Assert.Equal(DataMgr.instance.GetLocalText("tuto_1").Replace("[", "<color=red>").Replace("]", "</color>"), Play.Tutorial.tutorialText.text);
			Play.AssertClean();
		}

		[Fact]
		public void DataLoadsInKoreanAndEnglish()
		{
			foreach (string culture in new[] { "ko-KR", "en-US" })
			{
				Play.Start(null, culture);
				DataMgr data = DataMgr.instance;
				Assert.Equal(culture == "en-US", data.isEnglish);
				Assert.Equal(3, data._houseData.Count);
				Assert.Equal(2, data._itemData.Count);
				Assert.Equal(3, data._petData.Count);
				Assert.Equal(10, data._hiddenData.Count);
				Assert.All(data._ginsengData, g => Assert.True(g.id <= 82));
				Assert.Equal(27, data._storeData.Count);
				Assert.All(new[] { data._questData_1, data._questData_2, data._questData_3, data._questData_4, data._questData_5,
					data._questData_6, data._questData_7, data._questData_8 }, q => Assert.NotEmpty(q));
				Assert.Equal(8, data._questData.Count);
				Assert.NotEmpty(data._upgrade_ltd);
				Assert.NotEmpty(data._upgrade_crd);
				Assert.NotEmpty(data._upgrade_bnd);
				Assert.NotEmpty(data._tipTxt);
				Assert.Equal(culture == "en-US" ? "Menu" : "메뉴", data.GetLocalText("T_menu"));
				Play.AssertClean();
			}
		}
	}
}
