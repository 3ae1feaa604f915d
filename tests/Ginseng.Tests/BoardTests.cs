/*
 * Drives the game's board through the Play helper and checks the tutorial, the puzzle, years and
 * turns, harvest, boxes, cards, the super worm and the menu. Each test does the same things in the
 * same order. It starts a user, either fresh or through StartOnBoard with a chosen 6×6 board. It
 * moves by dragging along block indices and waits with Play.Until or Play.Run. It then asserts on
 * UI texts, attribute tags, logs and saved user data. StartOnBoard must save the puzzle before the
 * restart so that the restarted game loads that board. Every test ends with Play.AssertClean.
 */
using System;
using System.Collections.Generic;
using DataType;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Ginseng.Tests
{
	// The board jobs J2-J9: the tutorial, the puzzle, years and turns, harvest, boxes, cards, super worm and menu.
	public class BoardTests
	{
		/// <summary>
		/// The tutorial panel doubles as the game's dialog, so its next, skip and yes buttons are
		/// clicked through this.
		/// </summary>
		private static GameObject Dialog => Play.Gm.tutorialPanel;
		/// <summary>
		/// The dialog's parent holds the card slot and menu buttons, which the tests find by name
		/// here.
		/// </summary>
		private static GameObject Canvas => Play.Gm.tutorialPanel.transform.parent.gameObject;

		// A board without any line of three: colour ((x + 2y) mod 5) + 1.
		private static int[] Board(params int[] indexColour)
		{
			// 36 cells make a 6×6 grid: index i is column i % 6 and row i / 6.
			int[] b = new int[36];
			for (int i = 0; i < 36; i++)
			{
				// Along a row, neighbouring colours differ by 1 mod 5, and down a column by 2 mod
				// 5, so no two neighbours match and no line forms. For example, i = 0 gives 1, i =
				// 1 gives 2 and i = 6 gives ((0 + 2) % 5) + 1 = 3. Colours stay in 1–5.
				b[i] = ((i % 6 + 2 * (i / 6)) % 5) + 1;
			}
			// The arguments are read as (index, colour) pairs, so an odd count fails at k + 1. A
			// later pair overwrites an earlier one for the same cell.
			for (int k = 0; k < indexColour.Length; k += 2)
			{
				b[indexColour[k]] = indexColour[k + 1];
			}
			return b;
		}

		// Row 0 reads 1 1 3 and block 8 holds a 1: dragging 8 up onto 2 lines up three of colour 1.
		private static readonly int[] Match = Board(1, 1, 8, 1);

		// A played user (step 13) whose saved puzzle is this board, then started again; arrange sets more saved data.
		private static void StartOnBoard(int[] board, Action<UserData> arrange = null, string money = "0", int gold = 0)
		{
			// Money and gold are given as they are seeded for the played user before the saved
			// board is written.
			Play.StartPlayed(money, gold);
			List<SInt> puzzle = new List<SInt>();
			List<SInt> box = new List<SInt>();
			foreach (int c in board)
			{
				puzzle.Add(new SInt(c));
				// A box value of 0 means no box on that cell. Boxes() marks cells with 1.
				box.Add(new SInt(0));
			}
			Play.User.SavePuzzle(puzzle);
			Play.User.SaveBox(box);
			// arrange runs after the default board and boxes are saved, so it can replace them,
			// for example with the box list in the box test.
			arrange?.Invoke(Play.User);
			// The data is written out before the restart from Play.Dir, so the new start reads
			// this board instead of a fresh one.
			DataMgr.instance.SaveUserDataNow();
			Play.Start(Play.Dir);
		}

		private static List<SInt> Boxes(params int[] at)
		{
			// The list starts as 36 zeros. A repeated index just sets the same cell to 1 again.
			List<SInt> l = Play.Ints(new int[36]);
			foreach (int i in at)
			{
				l[i].Set(1);
			}
			return l;
		}

		private static string Tags()
		{
			string s = "";
			for (int i = 0; i < 36; i++)
			{
				// Substring(5) drops the "Attr_" prefix, so "Attr_3" adds "3". The result is one
				// character per cell, used to compare the whole board before and after a move.
				s += Play.Gm._imgs[i].tag.Substring(5);
			}
			return s;
		}

		/// <summary>
		/// The paper's number tracks the years grown: "0" at the start and "1" once the combo bar
		/// fills.
		/// </summary>
		private static string Paper => Play.Gm.paper.GetComponentInChildren<Text>().text;

		// Waits for the dialog's next arrow, then clicks the button named so.
		private static void Next(string button = "nextButton")
		{
			// Waiting up to 10 s for the arrow keeps a click from landing while the text is still
			// appearing.
			Play.Until(() => Play.Tutorial.nextButton.activeSelf, 10f);
			Play.Click(Dialog, button);
		}

		private static string Tuto(int n)
		{
			// Brackets in the localised text become red rich-text tags, so "a [b]" is expected as
			// "a <color=red>b</color>".
			return DataMgr.instance.GetLocalText("tuto_" + n).Replace("[", "<color=red>").Replace("]", "</color>");
		}

		[Fact]
		public void TutorialWalksItsTextsAdvancesTheBoardStepsAndRestartsOnYes()
		{
			Play.Start();
			// The skip button is the first choice offered. After 3 s the dialog shows tutorial
			// text 2.
			Next("skipButton");
			Play.Run(3f);
			Assert.Equal(Tuto(2), Play.Tutorial.tutorialText.text);
			// There are five clicks, one for each of texts 2 to 6, after which the dialog closes
			// for the first board.
			for (int n = 2; n <= 6; n++)
			{
				Next();
			}
			Assert.False(Dialog.activeSelf);

			// The finger's paths of boards 0, 1 and 2: each meets its combo target (3, 6, 9).
			Play.Drag(13, 14, 15, 16, 17);
			// The tutorial step is saved once the drag meets the combo target, so this waits until
			// the step reaches 1.
			Play.Until(() => Play.User.GetTutorialStep() == 1);
			Assert.Equal(1, Play.User.GetTutorialStep());
			Play.Run(3f);
			Assert.Equal(Tuto(8), Play.Tutorial.tutorialText.text);
			Next();
			Next();

			Play.Drag(13, 14, 15, 16, 22, 28, 34);
			Play.Until(() => Play.User.GetTutorialStep() == 2);
			Assert.Equal(2, Play.User.GetTutorialStep());
			Next();
			Next();
			Next();

			Play.Drag(12, 18, 19, 20, 21, 15, 9, 3);
			Play.Until(() => Play.User.GetTutorialStep() == 3);
			Assert.Equal(3, Play.User.GetTutorialStep());
			// Eight clicks walk texts 20 to 27, leaving text 28 with its yes/no question.
			for (int n = 20; n < 28; n++)
			{
				Next();
			}
			Play.Run(3f);
			Assert.Equal(Tuto(28), Play.Tutorial.tutorialText.text);
			// Answering yes starts the tutorial again: the step returns to 0 and the dialog shows
			// text 4.
			Play.Click(Dialog, "buttonY");
			Play.Run(3f);
			Assert.Equal(0, Play.Gm.tutorialStep);
			Assert.Equal(Tuto(4), Play.Tutorial.tutorialText.text);
			Play.AssertClean();
		}

		[Fact]
		public void DragOntoANeighbourLinesUpThreeIntoThePotRefillsAndAFullComboBarAddsAYear()
		{
			StartOnBoard(Match);
			Assert.Equal("0", Paper);
			// Swapping 8 with 2 makes row 0 read 1 1 1 and moves 2's old colour 3 down to cell 8.
			Play.Drag(8, 2);
			Assert.Equal("Attr_1", Play.Gm._imgs[2].tag);
			Assert.Equal("Attr_3", Play.Gm._imgs[8].tag);

			// Three matched of a target of 3 fill the bar, and the pot shows 3 obtained.
			Play.Until(() => Play.Gm.comboBarText.text == "3/3");
			Assert.Equal("3/3", Play.Gm.comboBarText.text);
			Assert.Equal("3", Play.Gm._obtainText[0].text);
			Assert.Equal(string.Format(DataMgr.instance.GetLocalText("totalObtain"), 3), Play.Gm.totalObtainText.text);

			// After the refill settles, every attribute is active, sits on its block and matches
			// the saved puzzle. This shows the board is saved after the refill.
			Play.Run(5f);
			List<SInt> saved = Play.User.GetPuzzle();
			for (int i = 0; i < 36; i++)
			{
				GameObject attr = Play.Gm._imgs[i];
				Assert.True(attr.activeSelf);
				Assert.Equal(Play.Find("Block_" + i).transform.position, attr.transform.position);
				Assert.Equal("Attr_" + saved[i].Get(), attr.tag);
			}
			Assert.Equal("1", Paper);
			// The full bar added a year, and the next year's target rises to 4.
			Assert.Equal("0/4", Play.Gm.comboBarText.text);
			Assert.Equal(1, Play.User.GetYear());

			// A move without a line ends the growing.
			Play.Drag(0, 1, 0);
			Play.Until(() => Play.Gm.growEndText.gameObject.activeSelf, 10f);
			Assert.NotEqual("", Play.Gm.growEndText.text);
			Play.AssertClean();
		}

		[Fact]
		public void HarvestSellsTheGinsengRecordsItAndResetsTheBoard()
		{
			// A board with no line and 100 money makes the first empty move end the growing and
			// harvest.
			StartOnBoard(Board(), null, "100");
			Play.Drag(0, 1, 0);
			Play.Until(() => Play.Gm.ginsengInfo.activeSelf);
			int id = Play.Gm.ginsengId;
			GinsengInfo info = DataMgr.instance._ginsengData.Find(x => x.id == id);
			Play.Run(0.5f);
			Assert.Equal(DataMgr.instance.GetLocalText("ginsengName_" + id), Play.Text(Play.Gm.ginsengInfo, "GinsengName"));
			Assert.Equal(string.Format(DataMgr.instance.GetLocalText("price"), info.or.ToString()), Play.Text(Play.Gm.ginsengInfo, "GinsengPrice"));

			Play.Until(() => Play.Gm.startText.gameObject.activeSelf);
			// The expected money is the starting 100 plus the ginseng's or value.
			IVal money = new IVal(100);
			money.Add(info.or);
			Assert.Equal(money.ToString(), Play.User.money.ToString());
			Assert.Equal(Play.User.money.ToString(), Play.Gm.moneyText.text);
			Assert.True(Play.User.IsHaveGinseng(id));
			Assert.Equal(1, Play.User.GetCollectionInfo(id).count.Get());
			Assert.Contains("PlatformMgr ReportScore 1 : 0 True", Play.Log);
			Assert.Equal(DataMgr.instance.GetLocalText("growStart"), Play.Gm.startText.text);
			// After the harvest the board starts over: paper 0, bar 0/3 and nothing obtained.
			Assert.Equal("0", Paper);
			Assert.Equal("0/3", Play.Gm.comboBarText.text);
			Assert.Equal("0", Play.Gm._obtainText[0].text);
			Play.AssertClean();
		}

		[Fact]
		public void BoxesOnMatchedAttributesGiveMaterialGoldTrashOrCards()
		{
			// Boxes sit on cells 0, 1 and 8. The box on 8 travels with its attribute to cell 2, so
			// all three boxes land in the matched line.
			StartOnBoard(Match, u => u.SaveBox(Boxes(0, 1, 8)));
			Assert.NotNull(Play.Gm._imgs[8].GetComponent<AttrCtrl>().box);
			Play.Drag(8, 2);
			Play.Run(8f);

			// Each box gave one thing: a material or food (to the inventory), 100 gold, a trash or a card.
			int materials = Play.User.GetFood();
			foreach (MATERIAL_TYPE m in new[] { MATERIAL_TYPE.WOOD, MATERIAL_TYPE.STONE, MATERIAL_TYPE.METAL, MATERIAL_TYPE.FABRIC, MATERIAL_TYPE.BRICK, MATERIAL_TYPE.BOLT })
			{
				materials += Play.User.GetMaterialCount(m);
			}
			// Each full 100 gold counts as one gift, alongside each material or food.
			int got = materials + int.Parse(Play.User.GetGold().ToNumberString()) / 100;
			foreach (string t in new[] { "poo", "boots", "can", "skull", "bottle", "trashbag" })
			{
				got += PlayerPrefs.GetInt("trash_" + t);
			}
			for (int i = 0; i < 3; i++)
			{
				// A filled card slot among the first three counts as one gift.
				got += Play.User.GetCard()[i].Get() == 0 ? 0 : 1;
			}
			Assert.Equal(3, got);
			// The material notice shows exactly when a material or food came in.
			Assert.Equal(materials > 0, Play.Gm.notice_material.activeSelf);
			Play.AssertClean();
		}

		[Fact]
		public void CardSlotShowsItsCardCardsLastTheirLifeAndTheRandomSlotDrawsOneFor200Gold()
		{
			// Row 0 reads 1 1 3 1 1 2: dragging 8 up onto 2 lines up five of colour 1, refilled by five new ones.
			StartOnBoard(Board(1, 1, 3, 1, 4, 1, 5, 2, 8, 1), u =>
			{
				u.SaveCard(Play.Ints((int)CARD_TYPE.SLOW, (int)CARD_TYPE.NO_ATTR_3, 0, 0));
				u.SaveCardLife(Play.Ints(1, 1, 0, 0));
			}, "0", 200);
			// Slot 0 holds SLOW, and its panel shows the texts keyed by 3. Its description is
			// formatted with the life of 1.
			Play.Click(Canvas, "Button_card_0");
			Play.Run(1f);
			GameObject cardPanel = Play.Panel.cardPanel;
			Assert.Equal(DataMgr.instance.GetLocalText("cardName_3"), Play.Text(cardPanel, "Text_cardName"));
			Assert.Equal(string.Format(DataMgr.instance.GetLocalText("cardDesc_3"), 1), Play.Text(cardPanel, "Text_cardDesc"));
			Play.Click(Play.Gm.bottomPanel, "Button_close");
			Play.Run(1f);

			// SLOW: the timer ticks every 0.2 s (5 ticks in a 1 s hold); NO_ATTR_3: the refill of row 0 has no colour 3.
			Play.Drag(8, 8, 8, 8, 8, 8, 8, 8, 8, 8, 2);
			Assert.Equal("4.5", Play.Gm.countText.text);
			Play.Until(() => Paper == "1");
			// All five refilled cells of row 0 are checked for colour 3.
			for (int i = 0; i < 5; i++)
			{
				Assert.NotEqual("Attr_3", Play.Gm._imgs[i].tag);
			}
			Play.Run(1f);
			// Both cards had a life of 1, so one move empties their slots.
			Assert.Equal(0, Play.User.GetCard()[0].Get());
			Assert.Equal(0, Play.User.GetCard()[1].Get());

			// Slot 3 is the random slot. With exactly 200 gold the dialog asks, and yes spends all
			// of it.
			Play.Click(Canvas, "Button_card_3");
			Assert.Equal(DataMgr.instance.GetLocalText("askRandom"), Play.Tutorial.tutorialText.text);
			Play.Click(Dialog, "buttonY");
			Play.Run(2f);
			Assert.Equal("0", Play.User.GetGold().ToString());
			// The drawn card is shown at _cardPos[4] with the tag "c_" plus its enum name in lower
			// case.
			string card = "c_" + ((CARD_TYPE)Play.Gm._card[3].Get()).ToString().ToLower();
			Assert.Equal(card, Play.Gm._cardPos[4].transform.GetChild(0).tag);
			Assert.Contains("PlatformMgr UnlockAchievement 5 : 100 True", Play.Log);
			Play.AssertClean();
		}

		[Fact]
		public void TheRandomSlotWithTooLittleGoldShowsTheShortageAndDrawsNothing()
		{
			// 199 gold is one short of the 200 the random slot needs, so only the next arrow is
			// offered.
			Play.StartPlayed("0", 199);
			Play.Click(Canvas, "Button_card_3");
			Assert.Equal(DataMgr.instance.GetLocalText("askRandomNoCost"), Play.Tutorial.tutorialText.text);
			Assert.False(Play.Tutorial.buttonY.activeSelf);
			Next();
			Play.Run(1f);
			Assert.False(Dialog.activeSelf);
			Assert.Equal("199", Play.User.GetGold().ToString());
			Assert.Equal(0, Play.Gm._card[3].Get());
			Play.AssertClean();
		}

		[Fact]
		public void WormEatsFingerGivesOneMoreDragAndMansourDoublesTheHarvest()
		{
			StartOnBoard(Board(), u =>
			{
				// Each card has a life of 1, so each is used once and its slot goes to 0.
				u.SaveCard(Play.Ints((int)CARD_TYPE.WORM, (int)CARD_TYPE.FINGER, (int)CARD_TYPE.MANSOUR, 0));
				u.SaveCardLife(Play.Ints(1, 1, 1, 0));
			}, "100");

			// No line: the worm eats 6 attributes into the pot (its last use); 6 of 3 fill the bar, a year.
			Play.Drag(0, 1, 0);
			Play.Until(() => Paper == "1");
			Assert.Equal(string.Format(DataMgr.instance.GetLocalText("totalObtain"), 6), Play.Gm.totalObtainText.text);
			Assert.Equal("3/4", Play.Gm.comboBarText.text);
			Assert.Equal(0, Play.Gm._card[0].Get());

			// 3 of 4: the finger card gives one more drag instead of the harvest.
			Play.Drag(0, 1, 0);
			// The second empty move would end the growing, but the finger card grants one more
			// drag instead.
			Play.Until(() => Play.Gm.oneMoreText.gameObject.activeSelf, 10f);
			Assert.Equal(DataMgr.instance.GetLocalText("oneMore"), Play.Gm.oneMoreText.text);
			Assert.Equal(0, Play.Gm._card[1].Get());
			Play.Run(3f);

			// The third empty move harvests, and MANSOUR doubles the ginseng's or value: the money
			// is 100 + 2 × or.
			Play.Drag(0, 1, 0);
			Play.Until(() => Play.Gm.ginsengInfo.activeSelf);
			GinsengInfo info = DataMgr.instance._ginsengData.Find(x => x.id == Play.Gm.ginsengId);
			Play.Until(() => Play.Gm.startText.gameObject.activeSelf);
			IVal money = new IVal(100);
			money.Add(info.or.Mul(new IVal(2)));
			Assert.Equal(money.ToString(), Play.User.money.ToString());
			Assert.Equal(0, Play.Gm._card[2].Get());
			Play.AssertClean();
		}

		[Fact]
		public void SuperWormComesByAdThenBy1000Gold()
		{
			Play.StartPlayed("0", 1000);
			// The button can take up to 70 s to appear. The first offer is taken through the ad.
			Play.Until(() => Play.Gm.superWormBtn.activeSelf, 70f);
			Play.Run(1f);
			Play.Gm.superWormBtn.GetComponent<Button>().onClick.Invoke();
			Play.ClickText(Dialog, "Text_SuperWorm_ad");
			Play.Run(2f);
			// The ad grants 3 turns and puts a worm card in slot 5.
			Assert.Equal(3, Play.User.GetSuperWormTurn().Get());
			Assert.Equal(1, Play.User.GetDict("isUseAdSuperWorm").Get());
			Assert.Equal("c_worm", Play.Gm._cardPos[5].transform.GetChild(0).tag);

			// The button returns later, up to 90 s. This time the 1000 gold pays, the turns rise
			// to 8 and the gold falls to 0.
			Play.Until(() => Play.Gm.superWormBtn.activeSelf, 90f);
			Assert.True(Play.Gm.superWormBtn.activeSelf);
			Play.Run(1f);
			Play.Gm.superWormBtn.GetComponent<Button>().onClick.Invoke();
			Button buy = Play.Child<Text>(Dialog, "Text_SuperWorm_price").transform.parent.GetComponent<Button>();
			Assert.True(buy.interactable);
			buy.onClick.Invoke();
			Play.Run(1f);
			Assert.Equal(8, Play.User.GetSuperWormTurn().Get());
			Assert.Equal(1, Play.User.GetDict("isUseGoldSuperWorm").Get());
			Assert.Equal("0", Play.User.GetGold().ToString());
			Play.AssertClean();
		}

		[Fact]
		public void MenuOpensWithItsNoticesAndCloses()
		{
			Play.StartPlayed();
			// The house notice flag is set before the menu opens, so opening it shows that notice.
			PlayerPrefs.SetInt("isNoticeHouse", 1);
			Play.Click(Canvas, "menuButton");
			Play.Run(1f);
			// When open, the menu sits at menuPos2 and its button reads close, and the menu's own
			// notice hides.
			Assert.Equal(Play.Gm.menuPos2.GetComponent<RectTransform>().anchoredPosition, Play.Gm.menu.GetComponent<RectTransform>().anchoredPosition);
			Assert.Equal(DataMgr.instance.GetLocalText("close"), Play.Gm.menuText.text);
			Assert.False(Play.Gm.notice_menu.activeSelf);
			Assert.True(Play.Gm.notice_house.activeSelf);
			Assert.True(Play.Gm.notice_setting.activeSelf);

			Play.Click(Canvas, "menuButton");
			Play.Run(1f);
			// When closed, the menu goes back to menuPos1 and shows its notice again.
			Assert.Equal(Play.Gm.menuPos1.GetComponent<RectTransform>().anchoredPosition, Play.Gm.menu.GetComponent<RectTransform>().anchoredPosition);
			Assert.Equal(DataMgr.instance.GetLocalText("T_menu"), Play.Gm.menuText.text);
			Assert.True(Play.Gm.notice_menu.activeSelf);
			Play.AssertClean();
		}

		[Fact]
		public void DragOntoANonNeighbourOrAcrossARowEndMovesNothing()
		{
			StartOnBoard(Match);
			string before = Tags();
			// 8 to 20 skips a row in the same column. 5 to 6 are neighbouring indices, but 5 ends
			// row 0 and 6 starts row 1.
			Play.Drag(8, 20);
			Play.Drag(5, 6);
			Play.Run(3f);
			Assert.Equal(before, Tags());
			for (int i = 0; i < 36; i++)
			{
				Assert.Equal(Play.Find("Block_" + i).transform.position, Play.Gm._imgs[i].transform.position);
			}
			// Neither refused move counts as a move, so the growing does not end and the bar stays
			// at 0/3.
			Assert.False(Play.Gm.growEndText.gameObject.activeSelf);
			Assert.Equal("0/3", Play.Gm.comboBarText.text);
			Play.AssertClean();
		}
	}
}
