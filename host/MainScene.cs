// Scene "MainScene" (build index 1): the board, the HUD, the menu, the bottom panel (PanelCtrl), the tutorial panel
// (tutorialCtrl), pets, items and GameMgr with every reference it uses.
using DataType;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Kit;

/// <summary>
/// Builds the whole "MainScene" hierarchy and every reference the scene's behaviours read. The
/// roots are created inactive, so each behaviour's fields are assigned first. Any public field
/// still null is then given a placeholder child. Only after that are the roots switched on, so
/// Awake and OnEnable run against a complete hierarchy.
/// </summary>
internal static class MainScene
{
	// Block 0 of the board; block i sits at P0 + (1.6·(i mod 6), −1.6·⌊i/6⌋).
	public static readonly Vector3 P0 = new Vector3(-4f, 2f, 0f);
	/// <summary>
	/// Pitch is the world-space distance between neighbouring blocks, and also the block collider's
	/// side. Adjacent colliders therefore touch edge to edge. For example, block 7 has 7 mod 6 = 1
	/// and ⌊7/6⌋ = 1, which places it at (−4 + 1.6, 2 − 1.6) = (−2.4, 0.4).
	/// </summary>
	public const float Pitch = 1.6f;

	/// <summary>
	/// Materials and MaterialTypes are parallel arrays. MaterialPanel reads both with the same
	/// index, so they must keep the same length and order. Materials[i] names the buttons and
	/// texts, and (int)MaterialTypes[i] is the argument those buttons pass.
	/// </summary>
	private static readonly string[] Materials = { "wood", "stone", "metal", "fabric", "brick", "bolt", "food", "superfood" };
	private static readonly MATERIAL_TYPE[] MaterialTypes =
	{
		MATERIAL_TYPE.WOOD, MATERIAL_TYPE.STONE, MATERIAL_TYPE.METAL, MATERIAL_TYPE.FABRIC,
		MATERIAL_TYPE.BRICK, MATERIAL_TYPE.BOLT, MATERIAL_TYPE.FOOD, MATERIAL_TYPE.SUPERFOOD
	};

	/// <summary>
	/// SceneManager calls this (registered in Boot.Start) when "MainScene" loads. The camera and
	/// the EventSystem are not under an inactive root, so they are live at once. Everything else
	/// waits for the activations at the end.
	/// </summary>
	public static void Build()
	{
		Camera camera = MainCamera();
		new GameObject("EventSystem").AddComponent<EventSystem>();

		// GameMgr's root stays inactive while it is built, so GameMgr's Awake does not run before
		// the camera and all other references are set below.
		GameObject gmObject = Root("GameMgr", typeof(GameMgr));
		GameMgr gm = gmObject.GetComponent<GameMgr>();
		// The camera must be assigned here because FillNullFields would otherwise give the camera
		// field a new child object carrying its own Camera component.
		gm.c = camera;

		GameObject world = Root("World");
		BuildWorld(world, gm);

		GameObject canvas = CanvasRoot("Canvas");
		BuildHud(canvas, gm);
		BuildMenu(canvas, gm);
		PanelCtrl panel = BuildBottomPanel(canvas, gm);
		tutorialCtrl tutorial = BuildTutorialPanel(canvas, gm);

		// InAppPurchaser gets no references here; it only needs to exist and be activated with the
		// rest.
		GameObject purchaser = Root("InAppPurchaser", typeof(InAppPurchaser));

		// This must run after every Build* step, because only fields still null are filled. The
		// three named fields stay as the builders left them. Every other null public Unity-object
		// field of GameMgr gets a child named after the field.
		FillNullFields(gm, "house", "houseConstructIcon", "bottomPanelCtrl");
		// PanelCtrl and tutorialCtrl are filled the same way; for tutorialCtrl, "adPanel" is the
		// only field excluded.
		FillNullFields(panel);
		FillNullFields(tutorial, "adPanel");

		// GameMgr is switched on first, then the purchaser, the world and the canvas. Children
		// that are themselves active wake only when their root does. Those left inactive (worm,
		// text popups, panels) stay dormant until the game shows them.
		gmObject.SetActive(true);
		purchaser.SetActive(true);
		world.SetActive(true);
		canvas.SetActive(true);
	}

	private static void BuildWorld(GameObject world, GameMgr gm)
	{
		GameObject board = Child(world, "Board");
		// This is a single block at P0 with a Pitch × Pitch collider, which GameMgr keeps in
		// gm.block. No other block is created here.
		GameObject block = Child(board, "block", P0, typeof(BoxCollider2D));
		block.GetComponent<BoxCollider2D>().size = new Vector2(Pitch, Pitch);
		gm.block = block;
		// "imgs" is an empty holder; nothing is placed under it in this builder.
		gm.imgs = Child(world, "imgs");

		// These are world coordinates. With the camera's orthographic size 9.6 the view spans y
		// from −9.6 to 9.6, so the pot, gorang and ginseng sit in the upper part of the screen.
		gm.pot = Child(world, "pot", new Vector3(0, 5.3f, 0), typeof(SpriteRenderer));
		gm.gorang = Child(world, "gorang", new Vector3(0, 4.9f, 0), typeof(SpriteRenderer));
		gm.ginseng = Child(world, "ginseng", new Vector3(0, 5.8f, 0), typeof(SpriteRenderer));

		GameObject comboBar = Child(world, "comboBar", new Vector3(0, 3.2f, 0));
		gm.barSr = Child(comboBar, "bar", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
		// The bar and its mask share one sprite. The mask's x scale of 6 makes it six
		// sprite-widths wide.
		gm.barSr.sprite = Resources.Load<Sprite>("001_UI/nut_gage");
		gm.barMask = Child(comboBar, "barMask", typeof(SpriteMask));
		gm.barMask.GetComponent<SpriteMask>().sprite = Resources.Load<Sprite>("001_UI/nut_gage");
		gm.barMask.transform.localScale = new Vector3(6, 1, 1);

		gm.randomCard = Child(world, "randomCard", new Vector3(4f, 3.9f, 0), typeof(SpriteRenderer));
		// Six card positions in one row at y 3.9: x = −4.6 + 1.3·i, which gives −4.6, −3.3, −2.0,
		// −0.7, 0.6, 1.9. The randomCard at x 4 lies to the right of the last one.
		gm._cardPos = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			gm._cardPos[i] = Child(world, "cardPos_" + i, new Vector3(-4.6f + 1.3f * i, 3.9f, 0));
		}

		// Anchors with no components, used only for their world positions; the parents start
		// empty.
		gm.houseParent = Child(world, "houseParent", new Vector3(-2.6f, 6.6f, 0));
		gm.manPos = Child(world, "manPos", new Vector3(1.5f, 5f, 0));
		gm.constructionParent = Child(world, "constructionParent");
		gm.cloudParent = Child(world, "cloudParent");
		gm.cloudStartPos = Child(world, "cloudStartPos", new Vector3(-7f, 7.5f, 0));
		gm.cloudEndPos = Child(world, "cloudEndPos", new Vector3(7f, 7.5f, 0));
		gm.particleParent = Child(world, "particleParent");
		gm.fireworkParent = Child(world, "fireworkParent", new Vector3(0, 6.5f, 0));
		gm.ginsengOutPos = Child(world, "ginsengOutPos", new Vector3(3f, 10f, 0));

		// The worm starts at x −7, just left of wormPos_0 (x −6). wormPos_1 mirrors it at x 6, all
		// at y −7.6. The worm is deactivated, so WormCtrl stays asleep even after World activates.
		gm.worm = Child(world, "worm", new Vector3(-7f, -7.6f, 0), typeof(SpriteRenderer), typeof(WormCtrl));
		gm.worm.SetActive(false);
		gm.wormPos = new GameObject[] { Child(world, "wormPos_0", new Vector3(-6f, -7.6f, 0)), Child(world, "wormPos_1", new Vector3(6f, -7.6f, 0)) };
		// This reads the pot's position, so the pot must be placed first; the flying ginseng
		// starts at (0, 5.3, 0).
		gm.flyGinsengObj = Child(world, "flyGinsengObj", gm.pot.transform.position, typeof(SpriteRenderer), typeof(GinsengCtrl));
		gm.flyGinsengObj.SetActive(false);
		gm.tutorialFinger = Child(world, "tutorialFinger", typeof(SpriteRenderer), typeof(TutorialFingerCtrl));
		gm.tutorialFinger.SetActive(false);

		// GameMgr.CheckHavePet / CheckHaveItem find "pet_<name>" and "item_<img>" (active at Start) for every data row.
		GameObject pets = Child(world, "Pets");
		// This reads DataMgr.instance, so the scene's DataMgr must already hold its pet and item
		// data when Build runs. Pet i sits at x 2.4 + 0.8·i (pet 2 at x 4.0, y 4.8); item i sits
		// at x 3.6 − 0.9·i (item 2 at x 1.8, y 7).
		for (int i = 0; i < DataMgr.instance._petData.Count; i++)
		{
			Child(pets, "pet_" + DataMgr.instance._petData[i].name, new Vector3(2.4f + 0.8f * i, 4.8f, 0),
				typeof(SpriteRenderer), typeof(Animator), typeof(PetCtrl));
		}
		GameObject items = Child(world, "Items");
		for (int i = 0; i < DataMgr.instance._itemData.Count; i++)
		{
			Child(items, "item_" + DataMgr.instance._itemData[i].img, new Vector3(3.6f - 0.9f * i, 7f, 0), typeof(SpriteRenderer));
		}
	}

	/// <summary>
	/// HUD positions set with At are anchored positions in canvas pixels against the 1080x1920
	/// reference, not world units.
	/// </summary>
	private static void BuildHud(GameObject canvas, GameMgr gm)
	{
		GameObject top = Ui(canvas, "Top");
		gm.moneyText = Label(top, "moneyText");
		gm.moneyDiff = Child(top, "moneyDiff", typeof(Text), typeof(MoneyDiffCtrl));
		gm.moneyDiff.SetActive(false);
		gm.goldIcon = Img(top, "goldIcon").gameObject;
		gm.goldText = Label(top, "goldText");
		gm.countText = Label(top, "countText");
		gm.timerBar = Img(top, "timerBar");
		gm.paper = Ui(top, "paper");
		// paper and paper2 each carry a child named "Text". paper2 starts inactive, and its two
		// marker objects hold anchored y 700 and y 300.
		Label(gm.paper, "Text");
		gm.paper2 = Ui(top, "paper2", false);
		Label(gm.paper2, "Text");
		gm.paper2Pos = At(Ui(top, "paper2Pos"), 0, 700);
		gm.paper2Pos2 = At(Ui(top, "paper2Pos2"), 0, 300);

		// The array is 0-based but the names are 1-based: _obtainText[0] is "obtainText_1" and
		// _obtainText[4] is "obtainText_5".
		gm._obtainText = new Text[5];
		for (int i = 0; i < 5; i++)
		{
			gm._obtainText[i] = Label(top, "obtainText_" + (i + 1));
		}
		gm.totalObtainText = Label(top, "totalObtainText");
		// comboBarText is a child of ComboTextParent_1. ComboTextParent_2 is created empty and not
		// assigned to any field.
		gm.comboBarText = Label(Ui(top, "ComboTextParent_1"), "comboBarText");
		Ui(top, "ComboTextParent_2");
		gm.comboString = Child(top, "comboString", typeof(Text));
		gm.comboString.SetActive(false);
		gm.comboString2 = Child(top, "comboString2", typeof(Text));
		gm.comboString2.SetActive(false);
		gm.debugText = Label(top, "debugText");

		// The cursor starts inactive; its bar and text are built under it while it is off.
		gm.timerCursor = Ui(canvas, "timerCursor", false);
		gm.timerCursorBar = Img(gm.timerCursor, "timerCursorBar");
		gm.timerCursorText = Label(gm.timerCursor, "timerCursorText");

		gm.startText = Moving(canvas, "startText");
		gm.oneMoreText = Moving(canvas, "oneMoreText");
		gm.growEndText = Moving(canvas, "growEndText");
		// Only growEndText gets its text at build time; the other Moving texts start empty.
		gm.growEndText.text = "재배 끝!";
		gm.chanceCardText = Moving(canvas, "chanceCardText");

		gm.manTalk = Ui(canvas, "manTalk", false);
		gm.manTalkText = Label(gm.manTalk, "manTalkText");

		GameObject cards = Ui(canvas, "CardSlots");
		// Five card buttons, indices 0 to 4 inclusive. Each stores its own index as a persistent
		// int argument, so a click calls gm.OpenCardPanel(i).
		for (int i = 0; i <= 4; i++)
		{
			Click(Btn(cards, "Button_card_" + i), gm.OpenCardPanel, i);
		}

		// The button starts hidden at superWormBtnPos1's coordinates (700, 200). superWormBtnPos2
		// differs only in x (239).
		gm.superWormBtnPos1 = At(Ui(canvas, "superWormBtnPos1"), 700, 200);
		gm.superWormBtnPos2 = At(Ui(canvas, "superWormBtnPos2"), 239, 200);
		gm.superWormBtn = Click(Btn(canvas, "superWormBtn"), gm.ShowSuperWormSelect).gameObject;
		At(gm.superWormBtn, 700, 200).SetActive(false);

		// The notice starts at completeNoticePos1's coordinates (0, 1100), above
		// completeNoticePos2 (0, 850), and is hidden once its text child exists.
		gm.completeNoticePos1 = At(Ui(canvas, "completeNoticePos1"), 0, 1100);
		gm.completeNoticePos2 = At(Ui(canvas, "completeNoticePos2"), 0, 850);
		gm.completeNotice = At(Ui(canvas, "completeNotice"), 0, 1100);
		gm.completeNoticeText = Label(gm.completeNotice, "completeNoticeText");
		gm.completeNotice.SetActive(false);

		gm.ginsengPanel = Img(canvas, "ginsengPanel").gameObject;
		// Alpha 0: the panel is fully transparent at start.
		gm.ginsengPanel.GetComponent<Image>().color = new Color(0, 0, 0, 0);
		gm.ginsengHidePos = At(Ui(canvas, "ginsengHidePos"), 0, 1960);
		// The image starts at the same anchored position as ginsengHidePos (0, 1960), and
		// ginsengInfo starts at ginsengInfoHidePos (−1185, −500).
		gm.ginsengImg = At(Child(canvas, "ginsengImg", typeof(Image), typeof(GinsengCtrl)), 0, 1960);
		gm.ginsengImg.SetActive(false);
		gm.ginsengInfoHidePos = At(Ui(canvas, "ginsengInfoHidePos"), -1185, -500);
		gm.ginsengInfo = At(Child(canvas, "ginsengInfo", typeof(RectTransform), typeof(GinsengCtrl)), -1185, -500);
		Labels(gm.ginsengInfo, "GinsengNew", "GinsengYear", "GinsengName", "GinsengStar", "GinsengPrice", "GinsengSay");
		// transform.Find only sees children that already exist, so this has to come after the
		// Labels call that creates "GinsengNew".
		gm.ginsengNew = gm.ginsengInfo.transform.Find("GinsengNew").gameObject;
		gm.ginsengInfo.SetActive(false);
	}

	// The bottom bar (menu toggle, inventory, quests, trash can) and the sliding menu; labels are LOCALIZABLE keys.
	private static void BuildMenu(GameObject canvas, GameMgr gm)
	{
		GameObject bar = Ui(canvas, "BottomBar");
		Button menuButton = Click(Btn(bar, "menuButton"), gm.ShowMenu);
		// The menu button's label is a LOCALIZABLE Text named "T_menu", and GameMgr keeps it as
		// menuText.
		gm.menuText = Localizable(menuButton.gameObject, "T_menu");
		gm.notice_menu = Notice(menuButton, "notice_menu");

		// OpenBottomPanel gets a fixed int per button. Here inventory passes 4 and quests 7; the
		// menu below passes house 1, item 2, pet 6, store 9 and setting 8. Elsewhere the
		// collection tabs pass 3 and 12, and compose passes 11.
		Button inven = Click(Menu(bar, "invenButton", "T_material"), gm.OpenBottomPanel, 4);
		gm.invenButton = inven.gameObject;
		gm.notice_material = Notice(inven, "notice_material");
		Button quest = Click(Menu(bar, "Button_quest", "T_quest"), gm.OpenBottomPanel, 7);
		gm.notice_quest = Notice(quest, "notice_quest");
		gm.garbageCan = Click(Btn(bar, "garbageCan"), gm.OpenTrashCan).gameObject;

		// The order is menu, inventory, quest; the trash can is not in this array.
		gm._menuBtn = new Button[] { menuButton, inven, quest };
		gm._noAdsMove = new GameObject[] { bar };

		// The menu starts at menuPos1 (−1200, −600), and menuPos2 differs only in x (−300).
		gm.menuPos1 = At(Ui(canvas, "menuPos1"), -1200, -600);
		gm.menuPos2 = At(Ui(canvas, "menuPos2"), -300, -600);
		gm.menu = At(Ui(canvas, "menu"), -1200, -600);
		// Nested from inside out: Menu creates the button and its localizable label, Click wires
		// the listener, and Notice adds the red dot as the button's next child.
		gm.notice_house = Notice(Click(Menu(gm.menu, "Button_house", "T_house"), gm.OpenBottomPanel, 1), "notice_house");
		Click(Menu(gm.menu, "Button_item", "T_item"), gm.OpenBottomPanel, 2);
		gm.notice_pet = Notice(Click(Menu(gm.menu, "Button_pet", "T_pet"), gm.OpenBottomPanel, 6), "notice_pet");
		gm.notice_collection = Notice(Click(Menu(gm.menu, "Button_collection", "T_collection"), gm.OpenCollectionPanel), "notice_collection");
		Click(Menu(gm.menu, "Button_store", "T_store"), gm.OpenBottomPanel, 9);
		gm.notice_setting = Notice(Click(Menu(gm.menu, "Button_setting", "T_setting"), gm.OpenBottomPanel, 8), "notice_setting");
		Click(Menu(gm.menu, "Button_service", "T_service"), gm.OpenServicePanel);
		Click(Menu(gm.menu, "Button_leaderboard", "T_leaderboard"), gm.ShowLeaderboardUI);
		Click(Menu(gm.menu, "Button_achievement", "T_achievement"), gm.ShowAchievementUI);
	}

	// A button whose label is a LOCALIZABLE Text named after its localization key.
	private static Button Menu(GameObject parent, string name, string key)
	{
		// No textName is given to Btn, so the button's only Text child is the localizable one
		// named after the key.
		Button button = Btn(parent, name);
		Localizable(button.gameObject, key);
		return button;
	}

	// The red dot on a button (GameMgr shows and hides it).
	private static GameObject Notice(Button button, string name)
	{
		return Img(button.gameObject, name).gameObject;
	}

	private static PanelCtrl BuildBottomPanel(GameObject canvas, GameMgr gm)
	{
		// The panel starts at bottomPanelPos2 (0, −1920), and bottomPanelPos1 is at y −400.
		gm.bottomPanelPos1 = At(Ui(canvas, "bottomPanelPos1"), 0, -400);
		gm.bottomPanelPos2 = At(Ui(canvas, "bottomPanelPos2"), 0, -1920);
		gm.bottomPanel = At(Child(canvas, "bottomPanel", typeof(RectTransform), typeof(PanelCtrl)), 0, -1920);
		GameObject bottom = gm.bottomPanel;
		PanelCtrl pc = bottom.GetComponent<PanelCtrl>();

		pc.housePanel = HousePanel(bottom, pc);
		pc.itemPanel = ItemPanel(bottom, pc);
		pc.collectionPanel = CollectionPanel(bottom, pc);
		pc.hiddenPanel = HiddenPanel(bottom, pc);
		// The material panel takes GameMgr instead of PanelCtrl because its buttons call GameMgr
		// methods.
		pc.materialPanel = MaterialPanel(bottom, gm);
		pc.materialInfoPanel = Ui(bottom, "materialInfoPanel", false);
		pc.materialImage = Img(pc.materialInfoPanel, "materialImage");
		Labels(pc.materialInfoPanel, "Text_materialName", "Text_materialDesc");
		pc.cardPanel = Ui(bottom, "cardPanel", false);
		pc.cardImage = Img(pc.cardPanel, "cardImage");
		Labels(pc.cardPanel, "Text_cardName", "Text_cardDesc");
		pc.petPanel = PetPanel(bottom, pc);
		pc.questPanel = QuestPanel(bottom, pc);
		pc.settingPanel = SettingPanel(bottom, pc);
		pc.storePanel = StorePanel(bottom, pc);
		pc.servicePanel = Ui(bottom, "servicePanel", false);
		// This compose panel belongs to PanelCtrl and is separate from the tutorial dialog's
		// composePanel built later.
		pc.composePanel = ComposePanel(bottom);

		pc.tab_collection = Ui(bottom, "tab_collection", false);
		// Both tabs are Buttons with a child "Text" and a notice image; the normal tab opens panel
		// 3 and the hidden tab panel 12.
		Button normal = Click(Btn(pc.tab_collection, "Button_normalGinseng", "Text"), gm.OpenBottomPanel, 3);
		Img(normal.gameObject, "Image_notice");
		Button hidden = Click(Btn(pc.tab_collection, "Button_hiddenGinseng", "Text"), gm.OpenBottomPanel, 12);
		Img(hidden.gameObject, "Image_notice");

		// ShowTabStore parses each Button name "<prefix>_<page>".
		pc.tab_store = Ui(bottom, "tab_store", false);
		for (int page = 0; page < pc._storePage.Length; page++)
		{
			Btn(pc.tab_store, "Tab_" + page, "Text");
		}

		pc.shareText = Child(bottom, "shareText", typeof(Text));
		pc.shareText.SetActive(false);
		// The close button is the panel's last child and calls gm.CloseBottomPanel.
		Click(Btn(bottom, "Button_close"), gm.CloseBottomPanel);
		return pc;
	}

	// Name, image, browse buttons: the parts the house/item/pet/collection/hidden panels share.
	private static void PrevNext(GameObject panel, PanelCtrl pc)
	{
		// Every panel wires the same pc.Prev and pc.Next, so which list is browsed depends only on
		// PanelCtrl's own state.
		Click(Btn(panel, "Button_prev", "Text_prev"), pc.Prev);
		Click(Btn(panel, "Button_next", "Text_next"), pc.Next);
	}

	// Six material slots: Image "Image_m<k>" with its Text "Text_m<k>" (PanelCtrl fills them from the first).
	private static void MaterialSlots(GameObject panel, out Image[] images, out Text[] texts)
	{
		// Example: k = 0 creates Image "Image_m1" with child Text "Text_m1". Both out arrays are
		// written straight into PanelCtrl fields by the caller.
		images = new Image[6];
		texts = new Text[6];
		for (int k = 0; k < 6; k++)
		{
			images[k] = Img(panel, "Image_m" + (k + 1));
			texts[k] = Label(images[k].gameObject, "Text_m" + (k + 1));
		}
	}

	private static GameObject HousePanel(GameObject bottom, PanelCtrl pc)
	{
		GameObject p = Ui(bottom, "housePanel", false);
		Img(p, "Image1");
		Img(p, "Image_lock");
		Img(p, "Image_notice");
		Labels(p, "Text_name", "Text_desc", "Text_cost", "Text_money", "Text_time", "Text_effect", "Text_ginseng");
		// The house panel's six slots go to _m_img and _m_text; the item panel uses the separate
		// _item arrays.
		MaterialSlots(p, out pc._m_img, out pc._m_text);
		Btn(p, "Button_buy", "Text_buy");
		PrevNext(p, pc);
		Label(p, "Text_alert");
		return p;
	}

	private static GameObject ItemPanel(GameObject bottom, PanelCtrl pc)
	{
		GameObject p = Ui(bottom, "itemPanel", false);
		Img(p, "Image1");
		Labels(p, "Text_name", "Text_desc", "Text_cost", "Text_money", "Text_time");
		MaterialSlots(p, out pc._m_img_item, out pc._m_text_item);
		Btn(p, "Button_buy", "Text_buy");
		PrevNext(p, pc);
		Label(p, "Text_alert");
		return p;
	}

	// Text_desc comes right after Text_name: PanelCtrl appends "_desc" to the key Text_name left.
	private static GameObject PetPanel(GameObject bottom, PanelCtrl pc)
	{
		GameObject p = Ui(bottom, "petPanel", false);
		Img(p, "Image1");
		Img(p, "Image_notice");
		Labels(p, "Text_lv", "Text_name", "Text_desc", "Text_cost", "Text_money", "Text_effect");
		Btn(p, "Button_buy", "Text_buy");
		// Each of the feed, wakeup and autoFeed buttons holds its Text first and then a food image
		// (Image_food1 to Image_food3); none of them is wired here.
		Img(Btn(p, "Button_feed", "Text_feed").gameObject, "Image_food1");
		Label(p, "Text_feedCount");
		Img(Btn(p, "Button_wakeup", "Text_wakeup").gameObject, "Image_food2");
		Label(p, "Text_wakeupCount");
		Img(Btn(p, "Button_autoFeed", "Text_autoFeed").gameObject, "Image_food3");
		PrevNext(p, pc);
		Label(p, "Text_alert");
		return p;
	}

	private static GameObject CollectionPanel(GameObject bottom, PanelCtrl pc)
	{
		GameObject p = Ui(bottom, "collectionPanel", false);
		Img(p, "Image1");
		Img(p, "Image_lock");
		Img(p, "Image_notice");
		Labels(p, "Text_name", "Text_desc", "Text_count", "Text_year", "Text_reward", "Text_painter");
		PrevNext(p, pc);
		// The collection and hidden panels both bind their share button to pc.ScreenShot.
		Click(Btn(p, "Button_share", "Text_share"), pc.ScreenShot);
		Labels(p, "Text_number", "Text_alert");
		return p;
	}

	private static GameObject HiddenPanel(GameObject bottom, PanelCtrl pc)
	{
		GameObject p = Ui(bottom, "hiddenPanel", false);
		Img(p, "Image1");
		Img(p, "Image_notice");
		Labels(p, "Text_name", "Text_desc", "Text_count", "Text_year", "Text_reward", "Text_hint1", "Text_hint2", "Text_hint3", "Text_hint4");
		// Button_hint1 to Button_hint4 each carry Text_hintBtn1 to Text_hintBtn4. The Text_hint1
		// to Text_hint4 labels are separate siblings.
		pc._hintBtn = new Button[4];
		for (int i = 0; i < 4; i++)
		{
			pc._hintBtn[i] = Btn(p, "Button_hint" + (i + 1), "Text_hintBtn" + (i + 1));
		}
		PrevNext(p, pc);
		Click(Btn(p, "Button_share", "Text_share"), pc.ScreenShot);
		Labels(p, "Text_number", "Text_alert");
		return p;
	}

	// Per material: an info button holding its count and notice, and a "get more" button; then the random boxes.
	private static GameObject MaterialPanel(GameObject bottom, GameMgr gm)
	{
		GameObject p = Ui(bottom, "materialPanel", false);
		for (int i = 0; i < Materials.Length; i++)
		{
			// Example: i = 0 creates "Button_wood", which calls
			// OpenMaterialInfoPanel((int)MATERIAL_TYPE.WOOD) and holds "wood_count" and
			// "Notice_wood". It also creates "Button_get_wood", which calls ShowGetMaterial with
			// the same value.
			GameObject info = Click(Btn(p, "Button_" + Materials[i]), gm.OpenMaterialInfoPanel, (int)MaterialTypes[i]).gameObject;
			Label(info, Materials[i] + "_count");
			Img(info, "Notice_" + Materials[i]);
			Click(Btn(p, "Button_get_" + Materials[i]), gm.ShowGetMaterial, (int)MaterialTypes[i]);
		}
		// Box 1 passes 0 and box 2 passes 1 to UseRandomBox. Their count labels and notices are
		// children of the panel, not of the buttons.
		for (int box = 1; box <= 2; box++)
		{
			Label(p, "box_" + box + "_count");
			Img(p, "Notice_box_" + box);
			Click(Btn(p, "Button_box_" + box, "Text_box_" + box), gm.UseRandomBox, box - 1);
		}
		Click(Btn(p, "Button_box_2_continue", "Text_box_2_continue"), gm.UseRandomBoxContinue);
		// Made with Menu, so its label is the LOCALIZABLE "T_compose"; it opens panel 11.
		Click(Menu(p, "Button_compose", "T_compose"), gm.OpenBottomPanel, 11);
		return p;
	}

	// QuestPanel_1 is the row PanelCtrl clones; its first Button is the one whose child is Text_recv.
	private static GameObject QuestPanel(GameObject bottom, PanelCtrl pc)
	{
		GameObject p = Ui(bottom, "questPanel", false);
		pc.questContent = Ui(p, "questContent");
		// The row holds four Texts, two Images and one Button, in that hierarchy order.
		GameObject row = Ui(pc.questContent, "QuestPanel_1");
		Labels(row, "Text_questTitle", "Text_questDesc", "Text_reward", "Text_rewardCount");
		Img(row, "Image_notice");
		Img(row, "Image_rewardIcon");
		Btn(row, "Button_recv", "Text_recv");
		return p;
	}

	private static GameObject SettingPanel(GameObject bottom, PanelCtrl pc)
	{
		GameObject p = Ui(bottom, "settingPanel", false);
		Label(p, "Text_sound");
		Click(Btn(p, "Button_sound", "Text_btnSound"), pc.SwitchSound);
		Click(Btn(p, "Button_coupon", "Text_btnCoupon"), pc.ShowCouponInput);
		Button see = Click(Btn(p, "Button_couponSee", "Text_btnCouponSee"), pc.SeeCoupon);
		// The notice is a child of the button's Text, not of the button, and Find works because
		// Btn has just created that Text.
		Img(see.transform.Find("Text_btnCouponSee").gameObject, "Image_notice");
		Click(Btn(p, "Button_restore", "Text_btnRestore"), pc.Restore);
		Click(Btn(p, "Button_cafe", "Text_btnCafe"), pc.GoCafe);
		Label(p, "Text_record");
		// Text_record is a plain label; only playTimeText is kept by PanelCtrl.
		pc.playTimeText = Label(p, "playTimeText");
		return p;
	}

	// Six pages; each goods Button is "Goods_<store id>". Page 2 (food, materials, random box) is the one the code opens
	// for food, pages 4 and 5 the auto-feed ones.
	private static readonly int[][] StorePages =
	{
		new[] { 1, 2, 3, 4, 5, 6 },
		new[] { 7, 8, 9, 10, 11, 12 },
		new[] { 13, 14, 15, 16, 17 },
		new[] { 24, 25, 26, 27 },
		new[] { 18, 19, 20 },
		new[] { 21, 22, 23 }
	};

	private static GameObject StorePanel(GameObject bottom, PanelCtrl pc)
	{
		GameObject p = Ui(bottom, "storePanel", false);
		// One page object per StorePages row, named page0 to page5, all inactive.
		pc._storePage = new GameObject[StorePages.Length];
		for (int page = 0; page < StorePages.Length; page++)
		{
			pc._storePage[page] = Ui(p, "page" + page, false);
			foreach (int id in StorePages[page])
			{
				Goods(pc._storePage[page], id);
			}
		}
		Click(Btn(p, "Button_prev", "Text"), pc.Prev);
		Click(Btn(p, "Button_next", "Text"), pc.Next);
		return p;
	}

	private static void Goods(GameObject page, int id)
	{
		GameObject goods = Btn(page, "Goods_" + id).gameObject;
		Labels(goods, "Text_title", "Text_price");
		// Ids below 13 (pages 0 and 1) get only a title and a price. For example, id 7 stops here,
		// id 20 gets the extra texts and pay image, and id 15 also gets the four quantity buttons.
		if (id < 13)
		{
			return;
		}
		Labels(goods, "Text_bigTitle", "Text_desc");
		Img(goods, "Image_pay");
		// Only ids 13 to 17, all on page 2, get the ±1 and ±10 buttons.
		if (id <= 17)
		{
			Btn(goods, "BtnPlus10");
			Btn(goods, "BtnPlus1");
			Btn(goods, "BtnMinus10");
			Btn(goods, "BtnMinus1");
		}
	}

	private static GameObject ComposePanel(GameObject bottom)
	{
		GameObject p = Ui(bottom, "composePanel", false);
		Img(p, "Image1");
		Img(p, "Image2");
		Labels(p, "Text_1", "Text_2", "Text_count");
		// Three compose options, Button_compose_1 to Button_compose_3, each holding its text,
		// price, per-text and pay image.
		for (int i = 1; i <= 3; i++)
		{
			GameObject compose = Btn(p, "Button_compose_" + i, "Text_compose_" + i).gameObject;
			Labels(compose, "Text_price_" + i, "Text_per_" + i);
			Img(compose, "Image_pay_" + i);
		}
		// The ±1 and ±10 buttons get no listener here.
		Btn(p, "Button_plus", "Text_plus");
		Btn(p, "Button_minus", "Text_minus");
		Btn(p, "Button_plus_10", "Text_plus_10");
		Btn(p, "Button_minus_10", "Text_minus_10");
		return p;
	}

	// The dialog panel (darkened Image + tutorialCtrl), inactive; its ad sub-panels are inactive too.
	private static tutorialCtrl BuildTutorialPanel(GameObject canvas, GameMgr gm)
	{
		GameObject t = Child(canvas, "tutorialPanel", typeof(Image), typeof(tutorialCtrl));
		// The dialog's Image is transparent, and the panel is built active and then deactivated at
		// the end, so tutorialCtrl does not wake until shown.
		t.GetComponent<Image>().color = new Color(0, 0, 0, 0);
		tutorialCtrl tc = t.GetComponent<tutorialCtrl>();
		gm.tutorialPanel = t;

		tc.tutoMan = Img(t, "tutoMan").gameObject;
		tc.textPanel = Img(t, "textPanel").gameObject;
		tc.tutorialText = Label(tc.textPanel, "tutorialText");
		tc.costImage = Img(tc.textPanel, "costImage");
		tc.costText = Label(tc.costImage.gameObject, "costText");
		// costImage is hidden only after its costText child is made, so the reference is set while
		// building.
		tc.costImage.gameObject.SetActive(false);
		tc.skipButton = Click(Btn(t, "skipButton"), tc.SkipText).gameObject;
		tc.nextButtonPos = At(Ui(t, "nextButtonPos"), 400, -700);
		// The next button starts at nextButtonPos's coordinates (400, −700).
		tc.nextButton = At(Btn(t, "nextButton").gameObject, 400, -700);
		// The Y and N buttons are created with a "Text" child but no listener.
		tc.buttonY = Btn(t, "buttonY", "Text").gameObject;
		tc.buttonN = Btn(t, "buttonN", "Text").gameObject;
		tc.stopButton = Click(Btn(t, "stopButton", "Text"), tc.StopRandomAction).gameObject;
		tc.stopButton.SetActive(false);
		tc.tutoRandomCardBtn = Click(Btn(t, "tutoRandomCardBtn"), tc.GetRandomCard).gameObject;
		tc.tutoRandomCardBtn.SetActive(false);
		tc.pointFinger = Img(t, "pointFinger").gameObject;
		tc.pointFinger.SetActive(false);
		// The ad panels' off-screen and shown positions are (0, −1500) and (0, 0).
		tc.adPanelPos1 = At(Ui(t, "adPanelPos1"), 0, -1500);
		tc.adPanelPos2 = At(Ui(t, "adPanelPos2"), 0, 0);

		tc.autoFeedPanel = AdPanel(t, tc, "autoFeedPanel");
		// Seven auto-feed buttons, each passing its BANNER_TYPE value as an int to
		// SetBannerReward.
		Click(Btn(tc.autoFeedPanel, "Button_autoFeedMovie", "Text_autoFeedMovie"), tc.SetBannerReward, (int)BANNER_TYPE.AUTO_FEED_AD);
		Click(Btn(tc.autoFeedPanel, "Button_food_day", "Text_food_day"), tc.SetBannerReward, (int)BANNER_TYPE.AUTO_FEED_DAY);
		Click(Btn(tc.autoFeedPanel, "Button_food_week", "Text_food_week"), tc.SetBannerReward, (int)BANNER_TYPE.AUTO_FEED_WEEK);
		Click(Btn(tc.autoFeedPanel, "Button_food_month", "Text_food_month"), tc.SetBannerReward, (int)BANNER_TYPE.AUTO_FEED_MONTH);
		Click(Btn(tc.autoFeedPanel, "Button_food_day_s", "Text_food_day_s"), tc.SetBannerReward, (int)BANNER_TYPE.AUTO_FEED_DAY_SUPER);
		Click(Btn(tc.autoFeedPanel, "Button_food_week_s", "Text_food_week_s"), tc.SetBannerReward, (int)BANNER_TYPE.AUTO_FEED_WEEK_SUPER);
		Click(Btn(tc.autoFeedPanel, "Button_food_month_s", "Text_food_month_s"), tc.SetBannerReward, (int)BANNER_TYPE.AUTO_FEED_MONTH_SUPER);
		Label(tc.autoFeedPanel, "Text_autoFeedDesc");

		tc.constructPanel = AdPanel(t, tc, "constructPanel");
		// The construct and super-worm ad and gold buttons get no listener here. Each gold button
		// holds a price Text and an Image_pay.
		Btn(tc.constructPanel, "Button_Construct_ad", "Text_Construct_ad");
		GameObject constructGold = Btn(tc.constructPanel, "Button_Construct_gold", "Text_Construct_gold").gameObject;
		Label(constructGold, "Text_Construct_price");
		Img(constructGold, "Image_pay");

		tc.superWormPanel = AdPanel(t, tc, "superWormPanel");
		Btn(tc.superWormPanel, "Button_SuperWorm_ad", "Text_SuperWorm_ad");
		GameObject wormGold = Btn(tc.superWormPanel, "Button_SuperWorm_gold", "Text_SuperWorm_gold").gameObject;
		Label(wormGold, "Text_SuperWorm_price");
		Img(wormGold, "Image_pay");
		Label(tc.superWormPanel, "Text_SuperWorm_desc");

		tc.materialPanel = AdPanel(t, tc, "materialPanel");
		Btn(tc.materialPanel, "Button_Material_ad", "Text_Material_ad");
		Btn(tc.materialPanel, "Button_Material_store", "Text_Material_store");

		tc.couponPanel = AdPanel(t, tc, "couponPanel");
		Label(tc.couponPanel, "Text_CouponInput");
		// The InputField is a child of the coupon panel with a "Text_Placeholder" Text under it.
		// Button_ok calls CouponVerification.
		tc.couponInputText = Child(tc.couponPanel, "couponInputText", typeof(InputField)).GetComponent<InputField>();
		Label(tc.couponInputText.gameObject, "Text_Placeholder");
		tc.couponInputError = Label(tc.couponPanel, "Text_InputError");
		Click(Btn(tc.couponPanel, "Button_ok", "Text"), tc.CouponVerification);

		// Random box and compose animations: the moving pieces and their positions.
		tc.randomboxPanel = Ui(t, "randomboxPanel", false);
		GameObject rb = tc.randomboxPanel;
		// Positions inside the random-box panel; pos_man and pos_pot keep the default anchored
		// position.
		tc.pos_man = Ui(rb, "pos_man");
		tc.pos_man2 = At(Ui(rb, "pos_man2"), 0, 60);
		tc.pos_box = At(Ui(rb, "pos_box"), 0, -200);
		tc.pos_box2 = At(Ui(rb, "pos_box2"), 0, -140);
		tc.pos_res = At(Ui(rb, "pos_res"), 0, 300);
		tc.random_man = Img(rb, "random_man").gameObject;
		tc.random_box = Img(rb, "random_box").gameObject;
		// Six result icons, one per building material; food and superfood have none here.
		tc.random_res_wood = Resource(rb, "random_res_wood");
		tc.random_res_stone = Resource(rb, "random_res_stone");
		tc.random_res_metal = Resource(rb, "random_res_metal");
		tc.random_res_fabric = Resource(rb, "random_res_fabric");
		tc.random_res_brick = Resource(rb, "random_res_brick");
		tc.random_res_bolt = Resource(rb, "random_res_bolt");
		tc.random_txt = Label(rb, "random_txt");
		tc.random_txt2 = Label(rb, "random_txt2");

		tc.composePanel = Ui(t, "composePanel", false);
		GameObject cp = tc.composePanel;
		tc.pos_start = At(Ui(cp, "pos_start"), -300, -200);
		tc.pos_pot = Ui(cp, "pos_pot");
		tc.pos_compose_res = At(Ui(cp, "pos_compose_res"), 0, 300);
		tc.compose_fire = Img(cp, "compose_fire").gameObject;
		tc.compose_m1 = Img(cp, "compose_m1").gameObject;
		tc.compose_m2 = Img(cp, "compose_m2").gameObject;
		tc.compose_m3 = Img(cp, "compose_m3").gameObject;
		tc.compose_res = Img(cp, "compose_res").gameObject;
		tc.compose_txt = Label(cp, "compose_txt");

		// Deactivating the dialog also keeps its subtree dormant, although the canvas is itself
		// still inactive at this point.
		t.SetActive(false);
		return tc;
	}

	// An ad/choice sub-panel of the dialog, inactive, with its close button (tutorialCtrl.HideExit).
	private static GameObject AdPanel(GameObject dialog, tutorialCtrl tc, string name)
	{
		// Every ad panel starts inactive with Button_exit as its first child, wired to
		// tc.HideExit.
		GameObject p = Ui(dialog, name, false);
		Click(Btn(p, "Button_exit"), tc.HideExit);
		return p;
	}

	// A random-box result icon: cloned by the animation, so the original stays in place, transparent.
	private static GameObject Resource(GameObject parent, string name)
	{
		Image image = Img(parent, name);
		// White at alpha 0, so the source icon is invisible while its clones are shown.
		image.color = new Color(1, 1, 1, 0);
		return image.gameObject;
	}

	// A Text that TextCtrl shows (moving in or scaling up) and hides again: inactive at start.
	private static Text Moving(GameObject canvas, string name)
	{
		// Both the Text and TextCtrl are on the same object, and the object starts inactive.
		GameObject go = Child(canvas, name, typeof(Text), typeof(TextCtrl));
		go.SetActive(false);
		return go.GetComponent<Text>();
	}

	// A label whose object name is a localization key and tagged LOCALIZABLE (DataMgr.LocalizeAll fills its Text).
	private static Text Localizable(GameObject parent, string key)
	{
		// The object name equals the key, so reading the name gives the localization key.
		Text text = Label(parent, key);
		text.gameObject.tag = "LOCALIZABLE";
		return text;
	}
}
