/*
 * Tests the bottom panel's jobs: houses, items, pets, quests, the store, random boxes, composing,
 * material ads and info, and hints. Each test starts a played user with chosen money and gold. It
 * opens a panel the way the menu or bottom bar does and works it through its buttons. It then
 * checks user data, comma-formatted money and gold, logs and panel texts. Tap and Press assert a
 * button is interactable before invoking it, so a disabled button fails the test rather than being
 * silently clicked. Buy chains a goods press with the dialog's yes.
 */
using System.Linq;
using DataType;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Ginseng.Tests
{
	// J10-J19: the bottom panel's jobs, opened as the menu opens them and driven through their runtime-wired buttons.
	public class PanelTests
	{
		// Per panel type 1-13: a Text the panel fills (the service panel holds none).
		private static readonly string[] Filled = { null, "Text_name", "Text_name", "Text_number", "box_1_count", "Text_cardName",
			"Text_name", "Text_questTitle", "Text_record", "Text_title", null, "Text_per_1", "Text_name", "Text_materialName" };

		[Fact]
		public void J10_EveryPanelOpensFilledBrowsesAndCloses()
		{
			Play.StartPlayed("100000000", 1000);
			PanelCtrl pc = Play.Panel;
			GameObject[] panels = { null, pc.housePanel, pc.itemPanel, pc.collectionPanel, pc.materialPanel, pc.cardPanel, pc.petPanel,
				pc.questPanel, pc.settingPanel, pc.storePanel, pc.servicePanel, pc.composePanel, pc.hiddenPanel, pc.materialInfoPanel };
			for (int type = 1; type <= 13; type++)
			{
				// Type 3 and type 13 have their own openers, and 13 needs a material, here wood.
				if (type == 3) Play.Gm.OpenCollectionPanel();
				else if (type == 13) Play.Gm.OpenMaterialInfoPanel((int)MATERIAL_TYPE.WOOD);
				else Play.Gm.OpenBottomPanel(type);
				Play.Run(0.3f);
				Assert.True(panels[type].activeInHierarchy, "panel " + type);
				// No Text in an open panel may show the NOT FOUND marker.
				Assert.All(panels[type].GetComponentsInChildren<Text>(), t => Assert.DoesNotContain("NOT FOUND", t.text));
				if (Filled[type] != null)
				{
					Assert.NotEqual("", Play.Text(panels[type], Filled[type]));
				}
			}

			// Material info closes back to the material panel, which then slides away.
			Play.Gm.CloseBottomPanel();
			Assert.True(pc.materialPanel.activeInHierarchy);
			Play.Gm.OpenPetPanel(1);
			// Next from the dog shows the cat, and prev comes back to the dog.
			Tap(pc.petPanel, "Text_next");
			Assert.Equal(DataMgr.instance.GetLocalText("pet_cat"), Play.Text(pc.petPanel, "Text_name"));
			Tap(pc.petPanel, "Text_prev");
			Assert.Equal(DataMgr.instance.GetLocalText("pet_dog"), Play.Text(pc.petPanel, "Text_name"));
			Play.Gm.CloseBottomPanel();
			// The close slides the bottom panel away, so it is only inactive after a wait.
			Play.Run(0.5f);
			Assert.False(Play.Gm.bottomPanel.activeSelf);
			Play.AssertClean();
		}

		[Fact]
		public void J11_J25_HouseIsBuiltWithItsLocalPushFinishedWithGoldAndChosen()
		{
			Play.StartPlayed("1,000,000", 3000);
			Play.User.AddMaterialCount(MATERIAL_TYPE.WOOD, 3, true);
			Play.User.AddMaterialCount(MATERIAL_TYPE.STONE, 2, true);
			GameObject house = Play.Panel.housePanel;
			Play.Gm.OpenBottomPanel(1);
			Play.Run(0.3f);
			// House 2 costs 50,000 money plus the 3 wood and 2 stone seeded above, all of which
			// are spent.
			Assert.Equal("50,000", Play.Text(house, "Text_money"));
			Assert.Equal(DataMgr.instance.GetLocalText("buy"), Play.Text(house, "Text_buy"));
			Tap(house, "Text_buy");
			Play.Run(1.5f);

			Assert.Equal("950,000", Play.User.money.ToCommaString());
			Assert.Equal(0, Play.User.GetMaterialCount(MATERIAL_TYPE.WOOD));
			Assert.Equal(0, Play.User.GetMaterialCount(MATERIAL_TYPE.STONE));
			Assert.Equal(2, Play.User.GetHouseId());
			Assert.Equal(DataMgr.instance.GetLocalText("underConstruction"), Play.Text(house, "Text_buy"));
			// The build time is 1200 s, scheduled as a local push. The icon already counts down
			// from 19 minutes.
			Assert.Contains(Play.Log, l => l.StartsWith("LocalPush set id=1 in 1200s"));
			GameObject icon = Play.Gm.houseConstructIcon;
			Assert.StartsWith("19" + DataMgr.instance.GetLocalText("min"), icon.GetComponentInChildren<Text>().text);

			icon.GetComponentInChildren<Button>().onClick.Invoke();
			Play.Run(0.5f);
			GameObject construct = Play.Tutorial.constructPanel;
			Assert.Equal("1,900", Play.Text(construct, "Text_Construct_price"));
			// With too little gold the button is off, and finishing with gold takes nothing and finishes nothing.
			Play.User.SubGold(new IVal(2000));
			Play.Run(1f);
			Assert.False(Child(construct, "Text_Construct_gold").interactable);
			Play.User.ConstructCompleteGold();
			Assert.Equal("1,000", Play.User.GetGold().ToCommaString());
			Assert.True(Play.Gm.houseConstructTime > 0);
			// With 3000 gold, finishing costs 1,900 and leaves 1,100. It zeroes the build time,
			// destroys the icon and cancels the push.
			Play.User.AddGold(new IVal(2000));
			Play.Run(1f);
			Tap(construct, "Text_Construct_gold");
			Play.Run(1f);
			Assert.Equal("1,100", Play.User.GetGold().ToCommaString());
			Assert.Equal(0, Play.Gm.houseConstructTime);
			// A destroyed Unity object compares equal to null, which shows the icon is gone.
			Assert.True(icon == null);
			Assert.Contains("LocalPush cancel id=1", Play.Log);

			Tap(house, "Text_next");
			// The next house costs more than is left, so its buy button is off.
			Assert.Equal(DataMgr.instance.GetLocalText("costShort"), Play.Text(house, "Text_buy"));
			Assert.False(Child(house, "Text_buy").interactable);
			Tap(house, "Text_prev");
			// Going back to house 1, which is already owned, buy only chooses it.
			Tap(house, "Text_prev");
			Tap(house, "Text_buy");
			Assert.Equal(1, Play.User.GetHouseId());
			Assert.Equal(DataMgr.instance.GetLocalText("choiceAlready"), Play.Text(house, "Text_buy"));
			Play.AssertClean();
		}

		[Fact]
		public void J12_ItemIsBoughtAndShownUnderConstruction()
		{
			Play.StartPlayed("100,000");
			Play.User.AddMaterialCount(MATERIAL_TYPE.WOOD, 2, true);
			GameObject item = Play.Panel.itemPanel;
			Play.Gm.OpenBottomPanel(2);
			Play.Run(0.3f);
			// Item 1 costs 30,000 money and 2 wood: 100,000 falls to 70,000.
			Assert.Equal("30,000", Play.Text(item, "Text_money"));
			Tap(item, "Text_buy");
			Play.Run(1.5f);

			Assert.Equal("70,000", Play.User.money.ToCommaString());
			Assert.Equal(0, Play.User.GetMaterialCount(MATERIAL_TYPE.WOOD));
			Assert.True(Play.User.IsHaveItem(1));
			Assert.True(Play.Find("item_1").activeInHierarchy);
			// A build of about 300 s is checked between 295 and 300 to allow for the time that has
			// passed. The icon reads 4 minutes and 5x seconds.
			Assert.InRange(Play.Gm.itemConstructTime, 295, 300);
			GameObject icon = Play.Gm.constructionParent.transform.Find("item_1").gameObject;
			Assert.StartsWith("4" + DataMgr.instance.GetLocalText("min") + " 5", icon.GetComponentInChildren<Text>().text);
			Play.AssertClean();
		}

		[Fact]
		public void J13_PetsAreBoughtUpgradedFedRevivedAndAutoFed()
		{
			Play.StartPlayed("100,000,000");
			Play.User.AddPet(2);
			// Feeds of -4 and 1 are saved before the restart, so one move kills one pet and
			// starves the other.
			Play.User.SetPetFeed(2, -4);
			Play.User.AddPet(3);
			Play.User.SetPetFeed(3, 1);
			Play.User.AddFood(2, true);
			Play.User.AddSuperFood(1, true);
			DataMgr.instance.SaveUserDataNow();
			Play.Start(Play.Dir);
			GameObject pet = Play.Panel.petPanel;

			Play.Gm.OpenPetPanel(1);
			Play.Run(0.3f);
			// The first tap buys pet 1 with a feed of 10. The second upgrades it to Lv.1. Together
			// they leave 79,970,000 of the 100,000,000.
			Tap(pet, "Text_buy");
			Assert.True(Play.User.IsHavePet(1));
			Assert.Equal(10, Play.User.GetPetFeed(1));
			Tap(pet, "Text_buy");
			Assert.Equal("Lv.1", Play.Text(pet, "Text_lv"));
			Assert.Equal("79,970,000", Play.User.money.ToCommaString());
			Play.Gm.CloseBottomPanel();
			Play.Run(3f);

			// One move: every pet eats one turn; the bird (1) goes hungry, the cat (-4) dies.
			Play.Drag(0, 1, 0);
			Play.Run(2f);
			// Each pet's feed drops by one per move: pet 1 goes from 10 to 9.
			Assert.Equal(9, Play.User.GetPetFeed(1));
			Animator bird = Play.Find("pet_bird").GetComponent<Animator>();
			Assert.True(bird.GetBool("isHungry"));
			Assert.True(Play.Find("pet_cat").GetComponent<Animator>().GetBool("isDie"));

			Play.Find("HungryIcon_3").GetComponentInChildren<Button>().onClick.Invoke();
			Assert.Equal(DataMgr.instance.GetLocalText("hungryAlert"), Play.Text(pet, "Text_alert"));
			// Feeding pet 3 brings it to 10 and uses up both food.
			Tap(pet, "Text_feed");
			Assert.Equal(10, Play.User.GetPetFeed(3));
			Assert.Equal(0, Play.User.GetFood());
			Assert.False(bird.GetBool("isHungry"));

			Tap(pet, "Text_prev");
			Assert.Equal(DataMgr.instance.GetLocalText("dieAlert"), Play.Text(pet, "Text_alert"));
			// Waking the dead cat uses the single super food and sets its feed to 1020.
			Tap(pet, "Text_wakeup");
			Assert.Equal(1020, Play.User.GetPetFeed(2));
			Assert.Equal(0, Play.User.GetSuperFood());
			Assert.False(Play.Find("pet_cat").GetComponent<Animator>().GetBool("isDie"));

			Tap(pet, "Text_autoFeed");
			Play.Run(0.5f);
			Tap(Play.Tutorial.autoFeedPanel, "Text_autoFeedMovie");
			Play.Run(1f);
			// The movie starts about 300 s of auto-feeding, checked between 295 and 300.
			Assert.InRange(Play.Gm.autoFeedTime, 295, 300);
			Assert.StartsWith(DataMgr.instance.GetLocalText("autoFeedIng").Split('{')[0], Play.Text(pet, "Text_autoFeed"));
			Play.AssertClean();
		}

		[Fact]
		public void J14_AMetQuestIsNoticedPaidAndMovesToItsNextStep()
		{
			Play.StartPlayed("100,000");
			// Line 8 asks for the cat as well: buying the dog completes line 7 and leaves line 8 open.
			QuestInfo cat = DataMgr.instance._questData.Find(x => x.number == 8);
			// The loaded quest data is changed in memory only for this run.
			cat.type = QUEST_TYPE.PET_BUY;
			cat.val.Set(2);
			Play.Gm.OpenPetPanel(1);
			Play.Run(0.3f);
			Tap(Play.Panel.petPanel, "Text_buy");
			Play.Run(0.5f);
			Assert.Equal(0, Play.User.GetQuestCompleteAlready(8));
			Assert.True(Play.Gm.completeNotice.activeSelf);
			Assert.Contains(DataMgr.instance.GetLocalText("pet_dog"), Play.Gm.completeNoticeText.text);
			Assert.True(Play.Gm.notice_quest.activeSelf);

			Play.Click(Play.Find("BottomBar"), "Button_quest");
			Play.Run(0.3f);
			GameObject row = Play.Find("QuestPanel_7");
			Assert.Equal(DataMgr.instance.GetLocalText("questName_7"), Play.Text(row, "Text_questTitle"));
			// Receiving pays 10 food, moves the quest to step 1, shows the next aim for the dog at
			// 1 of 0, and turns the button off.
			Tap(row, "Text_recv");
			Assert.Equal(10, Play.User.GetFood());
			Assert.Equal(1, Play.User.GetQuestStep(7).Get());
			Assert.Equal(string.Format(DataMgr.instance.GetLocalText("questAim_21"), DataMgr.instance.GetLocalText("pet_dog"), 1, 0), Play.Text(row, "Text_questDesc"));
			Assert.False(Child(row, "Text_recv").interactable);
			Play.AssertClean();
		}

		[Fact]
		public void J15_StoreSellsForMoneyAndGoldAndRealMoneyGoodsStayUnpaid()
		{
			Play.StartPlayed("100,000", 1000);
			PanelCtrl pc = Play.Panel;
			Play.Gm.OpenStorePanel(2);
			Play.Run(0.3f);
			GameObject wood = Play.Child<Button>(pc._storePage[2], "Goods_14").gameObject;
			// The count goes 1, 11, 10, 11, 1 and ends at 11. At 5,000 each, that is 55,000.
			Press(wood, "BtnPlus10");
			Press(wood, "BtnMinus1");
			Press(wood, "BtnPlus1");
			Press(wood, "BtnMinus10");
			Press(wood, "BtnPlus10");
			Assert.Equal("55,000", Play.Text(wood, "Text_price"));
			Press(pc._storePage[2], "Goods_14");
			string goods = string.Format(DataMgr.instance.GetLocalText("goods_4"), "11");
			Assert.Equal(string.Format(DataMgr.instance.GetLocalText("q_buy"), goods), Play.Tutorial.tutorialText.text);
			Play.Click(Play.Gm.tutorialPanel, "buttonY");
			Play.Run(1f);
			Assert.Equal(11, Play.User.GetMaterialCount(MATERIAL_TYPE.WOOD));
			// 100,000 less 55,000 leaves 45,000, and the dialog then names the goods bought.
			Assert.Equal("45,000", Play.User.money.ToCommaString());
			Assert.Contains(goods, Play.Tutorial.tutorialText.text);
			Play.Gm.tutorialPanel.SetActive(false);

			Buy(pc._storePage[2], "Goods_17");
			Assert.Equal(1, Play.User.GetRandomBox(false));
			// Goods_17 costs 10 gold and adds one normal random box.
			Assert.Equal("990", Play.User.GetGold().ToCommaString());
			Play.Gm.tutorialPanel.SetActive(false);

			// Real-money goods go to the billing, which answers unpaid; approved, the receipt check still refuses them.
			Play.Click(pc.tab_store, "Tab_3");
			GameObject sets = pc._storePage[3];
			// Without the fake store, billing answers unpaid and nothing changes.
			Buy(sets, "Goods_27");
			UnityEngine.Purchasing.StandardPurchasingModule store = UnityEngine.Purchasing.StandardPurchasingModule.Instance();
			// The fake store approves the purchase, so the receipt check is reached. The finally
			// restores the flag even if the buy throws.
			store.useFakeStoreAlways = true;
			try
			{
				Buy(sets, "Goods_27");
			}
			finally
			{
				store.useFakeStoreAlways = false;
			}
			Assert.Contains("Invalid receipt, not unlocking content", Play.Log);
			// No-ads stays off and the money is untouched, both in Play.Gm and in the saved data.
			Assert.False(Play.Gm.isNoAds);
			Assert.Equal(0, Play.User.GetDict("isNoAds").Get());
			Assert.Equal("45,000", Play.User.money.ToCommaString());
			Play.AssertClean();
		}

		[Fact]
		public void BuyingWithTooLittleMoneyChangesNothingAndShowsTheShortage()
		{
			Play.StartPlayed("9,000");
			Play.Gm.OpenStorePanel(2);
			Play.Run(0.3f);
			Button metal = Play.Child<Button>(Play.Panel._storePage[2], "Goods_16");
			// At 9,000 money the metal goods button is off and its price is red.
			Assert.False(metal.interactable);
			Assert.Equal(Color.red, Play.Child<Text>(metal.gameObject, "Text_price").color);

			// A hint is offered at any money; asked for with too little, the dialog shows the cost in red and only closes.
			OpenHidden();
			Tap(Play.Panel.hiddenPanel, "Text_hintBtn2");
			Play.Run(0.5f);
			tutorialCtrl dialog = Play.Tutorial;
			Assert.Equal(DataMgr.instance.GetLocalText("askHintNoCost"), dialog.tutorialText.text);
			// Hint 2 costs 10,000, which is more than 9,000, so only next is offered and nothing
			// is spent or opened.
			Assert.Equal("10,000", dialog.costText.text);
			Assert.Equal(Color.red, dialog.costText.color);
			Assert.False(dialog.buttonY.activeSelf);
			Play.Click(Play.Gm.tutorialPanel, "nextButton");
			Play.Run(1f);
			Assert.False(Play.Gm.tutorialPanel.activeSelf);
			Assert.Equal("9,000", Play.User.money.ToCommaString());
			Assert.False(Play.User.IsOpenHint(10001, 2));
			Play.AssertClean();
		}

		[Fact]
		public void J16_RandomBoxesGiveMaterialsAndTheContinueButtonOpensFifty()
		{
			Play.StartPlayed();
			Play.User.AddRandomBox(1, false);
			// One normal box and 60 of the second kind, whose count the panel shows as 60.
			Play.User.AddRandomBox(60, true);
			Play.Click(Play.Find("BottomBar"), "invenButton");
			Play.Run(0.3f);
			GameObject panel = Play.Panel.materialPanel;
			Assert.Equal("60", Play.Text(panel, "box_2_count"));

			Tap(panel, "Text_box_1");
			Play.Run(5f);
			Assert.Equal(0, Play.User.GetRandomBox(false));
			// A normal box gives exactly one of wood, stone, metal or fabric.
			Assert.Equal(1, Materials(MATERIAL_TYPE.WOOD, MATERIAL_TYPE.STONE, MATERIAL_TYPE.METAL, MATERIAL_TYPE.FABRIC));
			Assert.False(Play.Gm.tutorialPanel.activeSelf);
			Assert.Equal("0", Play.Text(panel, "box_1_count"));

			int before = Materials(MATERIAL_TYPE.METAL, MATERIAL_TYPE.FABRIC, MATERIAL_TYPE.BRICK, MATERIAL_TYPE.BOLT);
			Tap(panel, "Text_box_2");
			Play.Run(5f);
			// A box of the second kind gives one of metal, fabric, brick or bolt.
			Assert.Equal(before + 1, Materials(MATERIAL_TYPE.METAL, MATERIAL_TYPE.FABRIC, MATERIAL_TYPE.BRICK, MATERIAL_TYPE.BOLT));

			Tap(panel, "Text_box_2_continue");
			Play.Run(2f);
			Assert.EndsWith(DataMgr.instance.GetLocalText("obtain"), Play.Tutorial.random_txt2.text);
			Play.Run(10f);
			// Continue opens 50 more: 60 − 1 − 50 leaves 9, and the materials rise by 51 in all.
			Assert.Equal(9, Play.User.GetRandomBox(true));
			Assert.Equal(before + 51, Materials(MATERIAL_TYPE.METAL, MATERIAL_TYPE.FABRIC, MATERIAL_TYPE.BRICK, MATERIAL_TYPE.BOLT));
			Assert.Equal("9", Play.Text(panel, "box_2_count"));
			Assert.False(Play.Gm.tutorialPanel.activeSelf);
			Play.AssertClean();
		}

		[Fact]
		public void J17_ComposeWithGoldSucceedsAndWithMoneyCanFailIntoTrash()
		{
			Play.StartPlayed("100,000,000", 1000);
			Play.User.AddMaterialCount(MATERIAL_TYPE.WOOD, 60, true);
			Play.Click(Play.Find("BottomBar"), "invenButton");
			Play.Run(0.3f);
			Play.Click(Play.Panel.materialPanel, "Button_compose");
			GameObject panel = Play.Panel.composePanel;
			// The panel shows 60 wood held against the 3 one compose needs.
			Assert.Equal("60/3", Play.Text(panel, "Text_1"));

			// The gold offer at 100 %: the fabric is certain.
			Tap(panel, "Text_compose_3");
			Play.Run(6f);
			Assert.Equal(1, Play.User.GetMaterialCount(MATERIAL_TYPE.FABRIC));
			Assert.Equal(57, Play.User.GetMaterialCount(MATERIAL_TYPE.WOOD));
			// The gold offer costs 80 gold and 3 wood and always gives the fabric.
			Assert.Equal("920", Play.User.GetGold().ToCommaString());
			Assert.True(Play.Panel.materialPanel.activeInHierarchy);

			// The money offer at 10 %, two at a time, until it fails: the wood and money are spent and trash comes instead.
			TRASH_TYPE[] trash = (TRASH_TYPE[])System.Enum.GetValues(typeof(TRASH_TYPE));
			bool failed = false;
			Play.Click(Play.Panel.materialPanel, "Button_compose");
			// Plus doubles the order, so each try uses 6 wood and 3,000,000 money and gives 2
			// fabric on success.
			Tap(panel, "Text_plus");
			for (int i = 0; i < 9 && !failed; i++)
			{
				if (i > 0)
				{
					Play.Click(Play.Panel.materialPanel, "Button_compose");
				}
				Assert.Equal("3,000,000", Play.Text(panel, "Text_price_1"));
				int fabric = Play.User.GetMaterialCount(MATERIAL_TYPE.FABRIC);
				int junk = trash.Sum(t => Play.User.GetTrashCount(t));
				Tap(panel, "Text_compose_1");
				Play.Run(6f);
				failed = Play.User.GetMaterialCount(MATERIAL_TYPE.FABRIC) == fabric;
				Assert.Equal(failed ? junk + 2 : junk, trash.Sum(t => Play.User.GetTrashCount(t)));
				Assert.Equal(failed ? fabric : fabric + 2, Play.User.GetMaterialCount(MATERIAL_TYPE.FABRIC));
				// At try i, the wood is 51 − 6i and the money is 97 − 3i million. For example, i =
				// 0 gives 51 and 97,000,000.
				Assert.Equal(51 - 6 * i, Play.User.GetMaterialCount(MATERIAL_TYPE.WOOD));
				Assert.Equal((97 - 3 * i).ToString() + ",000,000", Play.User.money.ToCommaString());
			}
			// Nine tries at 10 % are allowed, and at least one must fail.
			Assert.True(failed);
			Play.AssertClean();
		}

		[Fact]
		public void J18_MaterialAdGivesFiveAndTheInfoPanelDescribesTheMaterial()
		{
			Play.StartPlayed();
			Play.Click(Play.Find("BottomBar"), "invenButton");
			Play.Run(0.3f);
			GameObject panel = Play.Panel.materialPanel;
			GameObject dialog = Play.Tutorial.materialPanel;
			DataMgr data = DataMgr.instance;
			Play.Click(panel, "Button_get_wood");
			Play.Run(0.5f);
			Assert.StartsWith(string.Format(data.GetLocalText("q_getMaterial"), data.GetLocalText("m_wood")), Play.Text(dialog, "Text_Material_ad"));
			Tap(dialog, "Text_Material_ad");
			Play.Run(2f);
			Assert.Contains("Advertisement.Show rewardedVideo", Play.Log);
			Assert.Equal(5, Play.User.GetMaterialCount(MATERIAL_TYPE.WOOD));
			// The first ad gives 5 wood and moves the ad counter to 2, which the dialog shows as
			// 2/3.
			Assert.Equal(2, Play.Gm.adMaterialCount);
			Assert.Equal(data.GetLocalText("tuto_100"), Play.Tutorial.tutorialText.text);
			Assert.Equal("5", Play.Text(panel, "wood_count"));
			Play.Gm.tutorialPanel.SetActive(false);

			Play.Click(panel, "Button_get_wood");
			Play.Run(0.5f);
			Assert.Contains("(2/3", Play.Text(dialog, "Text_Material_ad"));
			// The store button leaves the dialog for the store's page 2.
			Tap(dialog, "Text_Material_store");
			Play.Run(0.5f);
			Assert.True(Play.Panel._storePage[2].activeInHierarchy);

			Play.Click(Play.Find("BottomBar"), "invenButton");
			Play.Click(panel, "Button_wood");
			GameObject info = Play.Panel.materialInfoPanel;
			Assert.Equal(data.GetLocalText("m_wood"), Play.Text(info, "Text_materialName"));
			Assert.Equal(data.GetLocalText("m_wood_desc"), Play.Text(info, "Text_materialDesc"));
			Play.Gm.CloseBottomPanel();
			// Closing the material info returns to the material panel.
			Assert.True(panel.activeInHierarchy);
			Play.AssertClean();
		}

		[Fact]
		public void J19_HintsOpenForMoneyGoldAndAnAd()
		{
			Play.StartPlayed("100,000", 15000);
			OpenHidden();
			GameObject hidden = Play.Panel.hiddenPanel;
			DataMgr data = DataMgr.instance;
			// Hint 4 stays locked while hints 2, 3 and 1 are opened in turn.
			Assert.Equal(data.GetLocalText("seeHintLock"), Play.Text(hidden, "Text_hintBtn4"));
			foreach (int idx in new[] { 2, 3, 1 })
			{
				Tap(hidden, "Text_hintBtn" + idx);
				Play.Run(0.5f);
				// Hint 1 is paid with an ad, and the other two with money or gold.
				Assert.Equal(data.GetLocalText(idx == 1 ? "askHintAds" : "askHint"), Play.Tutorial.tutorialText.text);
				Play.Click(Play.Gm.tutorialPanel, "buttonY");
				Play.Run(1f);
				Assert.True(Play.User.IsOpenHint(10001, idx));
				Assert.False(Play.Panel._hintBtn[idx - 1].gameObject.activeSelf);
				Assert.Equal(data.GetLocalText("hint") + idx + ": " + data.GetLocalText("hint_10001_" + idx), Play.Text(hidden, "Text_hint" + idx));
			}
			// Hint 2 cost 10,000 money and hint 3 cost 10,000 gold.
			Assert.Equal("90,000", Play.User.money.ToCommaString());
			Assert.Equal("5,000", Play.User.GetGold().ToCommaString());
			Assert.Contains("Advertisement.Show rewardedVideo", Play.Log);
			Play.AssertClean();
		}

		private static int Materials(params MATERIAL_TYPE[] types)
		{
			return types.Sum(t => Play.User.GetMaterialCount(t));
		}

		private static Button Child(GameObject root, string textName)
		{
			// Buttons are found through their Text child, whose parent holds the Button.
			return Play.Child<Text>(root, textName).transform.parent.GetComponent<Button>();
		}

		private static void Press(GameObject root, string buttonName)
		{
			Button b = Play.Child<Button>(root, buttonName);
			Assert.True(b.interactable, buttonName + " is not interactable");
			b.onClick.Invoke();
		}

		// The collection as the menu opens it, then its hidden-ginseng tab.
		private static void OpenHidden()
		{
			Play.Gm.OpenCollectionPanel();
			Play.Run(0.3f);
			Play.Click(Play.Panel.tab_collection, "Button_hiddenGinseng");
		}

		// A store goods button, then Yes in the dialog.
		private static void Buy(GameObject page, string goods)
		{
			// Press fails the test if the goods button is off.
			Press(page, goods);
			Play.Click(Play.Gm.tutorialPanel, "buttonY");
			Play.Run(1f);
		}

		// A player's tap: only on a button that takes it.
		private static void Tap(GameObject root, string textName)
		{
			Assert.True(Child(root, textName).interactable, textName + " is not interactable");
			// Clicks through the Text, as a player's tap reaches the button.
			Play.ClickText(root, textName);
		}
	}
}
