/*
 * Runs the main screen of a match-three growing game on a 6×6 board: drags swap gems, matched
 * groups fly off and are counted per attribute, holes are refilled from above, and when the turns
 * run out a reward is chosen from those counts and paid out. Control runs from Update through
 * CheckTouch and EndTouch into the CheckAttrAndLockTouch coroutine, which alternates CheckAttr,
 * CheckHole and DropNewAttr until the board settles; CheckAddPoint and TouchAllow then either open
 * another turn or end the round through ObtainGinsengCoroutine and ResetGame. Board state is
 * shared through _imgs (gem per cell), _blocks (cell colliders), _hole and _madeAttr, and
 * isTouchAllow keeps input closed while that chain runs. Around the board the class also drives
 * cards, pets, house and item construction, ad cooldowns and rewards, store purchases, tutorials
 * and pooled effects, and writes state to the user data object after each settled turn.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using DataType;

/// <summary>
/// Awake publishes this component through the static instance field, so only one GameMgr is
/// expected per scene; a second one would overwrite the reference.
/// </summary>
public class GameMgr : MonoBehaviour
{
	public static GameMgr instance = null;
	/// <summary>
	/// Board side length. Cells are numbered i = y * GEMSIZE + x with row 0 at the top, so index 14
	/// is column 2 of row 2 and i - GEMSIZE is the cell directly above.
	/// </summary>
	public const int GEMSIZE = 6;

	/// <summary>
	/// Gem object in each cell, or null while a cell is empty between a drop and a refill;
	/// MoveAttr, MakeAttr and SetAttr keep it in step with the gem names Imgs_&lt;index&gt;.
	/// </summary>
	public GameObject[] _imgs = new GameObject[GEMSIZE * GEMSIZE];

	/// <summary>
	/// Gates drag input in Update; cleared while a move resolves and set again by TouchAllow,
	/// ResetGame or the one-more reward.
	/// </summary>
	private bool isTouchAllow = true;

	public Camera c;
	private Vector3 oriCameraPos;

	/// <summary>
	/// True from a touch landing on a block until EndTouch; DoTimer keeps ticking only while it
	/// stays true.
	/// </summary>
	private bool isTouch = false;
	/// <summary>
	/// Cell the dragged gem currently belongs to; null when no drag is active.
	/// </summary>
	private GameObject touchedBlock;
	/// <summary>
	/// Cell colliders in index order; each one's tag is its index as text, which CheckTouch and
	/// MoveAttr parse back to an int.
	/// </summary>
	private List<GameObject> _blocks;

	public GameObject block;
	/// <summary>
	/// Gem being dragged; it follows the finger and is written into _imgs for every cell it enters.
	/// </summary>
	private GameObject selectedImg;
	public GameObject imgs;

	/// <summary>
	/// Shared scratch builders; sb is cleared before each use and reused by many methods, so its
	/// contents never carry over between calls.
	/// </summary>
	private StringBuilder sb;
	private StringBuilder sb2;

	/// <summary>
	/// Candidate gem tags for the next random pick; MakeAttr, CheckAddPoint and CheckAddPointForPet
	/// rebuild it on each use.
	/// </summary>
	public List<string> _attrSub;
	/// <summary>
	/// Gems of the group being resolved, in the order found; CheckAttr clears it at the start of
	/// each call and RemoveAttr nulls entries as gems are credited.
	/// </summary>
	public List<GameObject> _madeAttr;

	/// <summary>
	/// Set once the dragged gem has swapped at least one cell, or when the timer runs out; EndTouch
	/// resolves the board and spends a turn only when it is true.
	/// </summary>
	private bool isMoveAttr = false;
	/// <summary>
	/// Per-cell empty flag: CheckAttr sets it for matched cells, DropAttr moves it upward,
	/// DropNewAttr clears it when a new gem fills the cell.
	/// </summary>
	private List<bool> _hole;

	private List<GameObject> _attrPool;
	private List<GameObject> _cloudPool;

	public Text[] _obtainText;
	public Text totalObtainText;
	private int totalObtainCount;
	/// <summary>
	/// Per-attribute counts for this round, index 0..4 for Attr_1..Attr_5; GinsengJump and
	/// ShowObtainGinseng read them to choose and record the reward.
	/// </summary>
	private List<SInt> _obtain;
	public Text countText;
	public Text moneyText;
	public Text goldText;
	/// <summary>
	/// Turns remaining: SubTurn lowers it per drag, CheckAddTurnCount and the one-more reward raise
	/// it, and zero ends the round in TouchAllow.
	/// </summary>
	private SInt turnCount;
	/// <summary>
	/// Turns spent this round; CheckAddYear advances the year only while it is above zero.
	/// </summary>
	private SInt usedTurnCount;

	public GameObject barMask;
	public SpriteRenderer barSr;
	/// <summary>
	/// World width of the combo bar mask, read in Start; RefreshComboBar slides the mask between
	/// -barMaskWidth (empty) and 0 (full).
	/// </summary>
	private float barMaskWidth;

	/// <summary>
	/// Growth year of the current round; CheckAddYear raises it and ResetGame returns it to 0.
	/// </summary>
	public SInt year;
	private SInt comboCount;
	/// <summary>
	/// Combos needed to earn a turn; kept at year + 3, except on tutorial boards, which set it
	/// directly.
	/// </summary>
	private SInt comboMax;
	public Text comboBarText;

	public Image timerBar;
	/// <summary>
	/// Drag time left in tenths of a second: the starting 50 is five seconds at the default tick;
	/// RefreshTimerBar shows it with one decimal.
	/// </summary>
	public SInt timerTime;
	public int timerMax;
	public GameObject timerCursor;
	public Text timerCursorText;
	public Image timerCursorBar;
	private RectTransform timerCursorTr;

	public GameObject menu;
	public bool isMenuShow;
	public GameObject menuPos1;
	public GameObject menuPos2;
	public GameObject paper;
	public GameObject paper2;
	public GameObject paper2Pos;
	public GameObject paper2Pos2;

	public GameObject pot;
	public GameObject gorang;
	public GameObject ginseng;

	public GameObject cloudStartPos;
	public GameObject cloudParent;

	public UserData user;
	public GameObject moneyDiff;
	public List<GameObject> _objPool;
	public List<GameObject> _diffPool;

	public Text growEndText;
	public Text oneMoreText;
	public Text chanceCardText;
	public Text startText;
	public GameObject ginsengImg;
	public GameObject flyGinsengObj;
	public int ginsengId;

	public GameObject bottomPanel;
	public bool isBottomPanelShow = false;
	public GameObject bottomPanelPos1;
	public GameObject bottomPanelPos2;

	public double houseConstructTime;
	public double itemConstructTime;
	public PanelCtrl bottomPanelCtrl;

	public GameObject house;
	public GameObject houseParent;
	private Dictionary<string, GameObject> _itemDict;
	public Dictionary<string, GameObject> _petDict;

	public IVal obtainMoney;
	public IVal oriObtainMoney;

	private bool isTouchStart = false;
	public GameObject tutorialPanel;
	private GameObject man;
	public GameObject manTalk;
	private RectTransform manTalkTr;
	public Text manTalkText;
	public int tutorialStep;
	public GameObject tutorialFinger;

	/// <summary>
	/// The cooldown fields below hold seconds remaining; GetTimes computes them from user data,
	/// RefreshTimes counts them down once a second, and 0 means available.
	/// </summary>
	public double adOneMoreTime;
	public double adMaterialTime;
	public int adMaterialCount;
	public double adInterstitialTime;
	public bool isSuperAutoFeed = false;
	public double adSuperWormTime;
	public    double goldSuperWormTime;
	public double adAutoFeedTime;
	public double autoFeedTime;
	public double adCutConstructionTime;
	public DataType.SInt autoFeedMin;

	/// <summary>
	/// Seconds this screen has been running; ResetGame considers an interstitial only after it
	/// passes 180.
	/// </summary>
	private int onTime = 0;

	public GameObject goldIcon;
	public GameObject invenButton;
	public GameObject garbageCan;

	public GameObject comboBarParticle;

	public List<SInt> _card;
	public List<SInt> _cardLife;
	/// <summary>
	/// Scene objects for the four card slots, parallel to _card and _cardLife.
	/// </summary>
	private GameObject[] _cardObj = new GameObject[4];
	public GameObject randomCard;

	/// <summary>
	/// MANSOUR cards counted by CheckCard at round end; each one doubles the payout in
	/// ShowObtainGinseng, after which it is reset to 0.
	/// </summary>
	private int card_2x;
	/// <summary>
	/// Payout multiplier built from those doublings, e.g. 2 for one card and 4 for two.
	/// </summary>
	public int xVal;

	/// <summary>
	/// Set when a FINGER card or the one-more reward grants a bonus turn; the next CheckAddYear
	/// consumes it instead of advancing the year, and while it is set CheckAddTurnCount grants no
	/// further FINGER turn.
	/// </summary>
	private bool isExtraDrag = false;
	public GameObject worm;

	public GameObject particleParent;
	/// <summary>
	/// Number of upcoming random gems guaranteed to carry a box; CheckAttr adds one for each group
	/// of six or more gems.
	/// </summary>
	private int blingAttrCount;

	public bool isNewGinseng;
	public GameObject cloudEndPos;
	public GameObject ginsengOutPos;
	public GameObject ginsengHidePos;
	public GameObject ginsengInfo;
	public GameObject ginsengPanel;
	public GameObject ginsengNew;
	public GameObject ginsengInfoHidePos;

	public GameObject constructionParent;
	public GameObject[] _cardPos;
	private GameObject[] _hungryIcon;

	public GameObject manPos;
	public GameObject[] wormPos;

	public Text menuText;

	public SInt chanceRate;

	public GameObject notice_quest;
	public GameObject notice_menu;
	public GameObject notice_house;
	public GameObject notice_pet;
	public GameObject notice_collection;
	public GameObject notice_material;
	public GameObject notice_setting;

	public Text debugText;

	public GameObject menuParent;
	public GameObject menuParent2;
	public UnityEngine.UI.Button[] _menuBtn;

	public GameObject superWormBtn;
	public GameObject superWormBtnPos1;
	public GameObject superWormBtnPos2;
	/// <summary>
	/// Seconds until ShowSuperWormBtn is next tried; RefreshTimes counts it down and every path
	/// that hides or skips the button sets it back to 60.
	/// </summary>
	private int superWormBtnTime;
	public SInt superWormTurn;
	public SInt adSuperWormReuseTurn;
	public SInt goldSuperWormReuseTurn;
	public bool isUseAdSuperWorm = false;
	public bool isUseGoldSuperWorm = false;
	private GameObject superWormCard;
	public bool isNoBackKey = false;
	public int isReview;
	public bool isHighYear = false;
	public GameObject completeNotice;
	public Text completeNoticeText;
	public GameObject completeNoticePos1;
	public GameObject completeNoticePos2;
	public List<string> _completeText;

	public int ginsengCount_normal;
	public int ginsengCount_hidden;

	public SInt bestYearRecord;
	public IVal bestRewardRecord;
	public bool isNoAds;
	public GameObject[] _noAdsMove;
	public GameObject fireworkParent;
	public	bool isNewCoupon = false;
	public bool isFirstHiddenObtain = false;

	public GameObject comboString;
	public GameObject comboString2;
	public GameObject hitString;
	public GameObject focus;

	public bool isWaitShowStart = false;

	private Sprite barSp;
	private Sprite barSp2;

	private List<string> _log;

	/// <summary>
	/// Size of the last matched group and how many groups of that same size have followed one
	/// another in the current move; TouchAllow resets both.
	/// </summary>
	private int lastAttrCount;
	private int madeCount;

	/// <summary>
	/// Groups resolved since the last drag ended; from the second one on, CheckAttr shows a combo
	/// label.
	/// </summary>
	private int obtainAttrCount;
	public int hitCount;

	/// <summary>
	/// Seconds for a gem to fall one cell; CheckAttrAndLockTouch waits this long between gravity
	/// passes.
	/// </summary>
	private float dropTime = 0.125f;
	/// <summary>
	/// Extra wait for a group's staggered flights: flyTimeDiff for every gem after the first.
	/// </summary>
	private float flyAddtime;
	private float flyTimeDiff = 0.05f;
	private float flyWaitTime = 1.3f;
	private bool isPlayEatSound = false;
	private bool isIncreaseBar = false;
	private bool isFirstDrop = true;
	private bool isPlayDropSound = false;
	private bool isBarBlink = false;
	private bool isComboTextAction = false;
	private bool isPotShake = false;
	private Vector3 potScale;
	private Vector3 potScale2;
	public GameObject houseConstructIcon;
	private bool isInvenScale = false;
	private bool isGoldIconScale = false;
	private bool isGarbageScale = false;

	public MATERIAL_TYPE rewardMaterial;

	/// <summary>
	/// Seconds between timer ticks; each SLOW card adds 0.1 and CheckCardLife takes it back when
	/// the card expires, never going below 0.1.
	/// </summary>
	private float timerInterval = 0.1f;

	/// <summary>
	/// Attributes excluded from new gems by NO_ATTR cards, index 0..4 for Attr_1..Attr_5.
	/// </summary>
	private bool[] _isNoAttr = new bool[5];

	public int openHintGinsengID = -1;

	/// <summary>
	/// Enables the debug RandomYearEnd shortcut; cleared once a drag starts and set again after the
	/// board settles.
	/// </summary>
	private bool isRandomYearOK;

	/// <summary>
	/// Ad reward waiting to be applied; Update reads and clears it, then runs the matching reward
	/// once.
	/// </summary>
	public AD_TYPE waitAdRewardType = AD_TYPE.NONE;

	private void Awake()
	{
		// Set in Awake so the reference exists before any Start method runs.
		instance = this;
		Application.targetFrameRate = 60;

		// The reference layout is 576 wide by 1024 tall, expressed as a width/height ratio: 1 /
		// (1024 / 576) = 0.5625.
		float baseHeight = 1024f / 576f;
		float baseWidth = 1024f / 1024f;
		float screenRatio = (float)Screen.width / Screen.height;
		float baseRatio = baseWidth / baseHeight;

		// 횡이 더 작거나 같을 경우
		if (baseRatio >= screenRatio)
		{
			// Screens narrower than the reference widen the orthographic view in proportion: at
			// 1080x2340 the screen ratio is about 0.4615, so ratio ≈ 1.219 and the size becomes
			// about 11.7 instead of 9.6, keeping the full width visible.
			float ratio = baseRatio / screenRatio;
			Camera.main.orthographicSize = ratio * 9.6f;
		}
		else
		{
			// Wider screens keep the camera size and instead make every canvas scale by height.
			CanvasScaler[] cs = FindObjectsOfType<CanvasScaler>();

			for (int i = 0; i < cs.Length; i++)
			{
				cs[i].matchWidthOrHeight = 1;
			}
		}

		float cmPerInch = 2.54f;
		float touchAreaCM = 0.5f;

		// Drag threshold of half a centimetre converted to pixels: at 320 dpi that is 0.5 * 320 /
		// 2.54 ≈ 63.0, truncated to 62; a reported dpi of 0 gives a threshold of 0.
		UnityEngine.EventSystems.EventSystem.current.pixelDragThreshold = (int)(touchAreaCM * Screen.dpi / cmPerInch);

		_log = new List<string>();
		// Errors, assertions and exceptions are copied to the on-screen debug text; OnDestroy
		// removes this handler so it does not outlive the object.
		Application.logMessageReceived += handleUnityLog;

		// Outside debug mode the debug label is blanked, and ShowDebugLog then returns at once.
		if (!DataMgr.instance.isDebugMode)
		{
			this.debugText.text = string.Empty;
		}
	}

	void OnDestroy()
	{
		Application.logMessageReceived -= handleUnityLog;
	}

	private void handleUnityLog(string logString, string stackTrace, LogType type)
	{		
		if (type != LogType.Log && type != LogType.Warning)
		{
			this.ShowDebugLog("logString : " + logString + "\n" + "stackTrace : " + stackTrace + "\n" + "type : " + type);
		}
	}

	/// <summary>
	/// Keeps the latest 10 messages, dropping the oldest, and redraws them all under a separator
	/// line each time one arrives.
	/// </summary>
	public void ShowDebugLog(string t)
	{
		if (!DataMgr.instance.isDebugMode)
		{
			return;
		}

		StringBuilder str = new StringBuilder();

		this._log.Add(t);

		if (this._log.Count > 10)
		{
			this._log.RemoveAt(0);
		}

		str.Append("\n");
		str.Append("========");

		for (int i = 0; i < this._log.Count; i++)
		{
			str.Append("\n");
			str.Append(this._log[i]);
		}

		this.debugText.text = str.ToString();
	}

	/// <summary>
	/// Starts a fresh round after a payout or a tutorial step: clears per-round counters, year,
	/// combo and turn state, saves the board through SavePuzzle and may show an interstitial. The
	/// gems already on the board are kept as they are.
	/// </summary>
	private void ResetGame()
	{
		this.user.SetDict("isHeart_11", 0);
		this.user.Reset1GameCount();

		this.year.Set(0);

		this.user.SaveYear(0);

		this.comboCount.Set(0);
		// The year is 0 again, so the combo requirement returns to 0 + 3.
		this.comboMax.Set(3);
		this.RefreshComboBar();
		this.TimerReset();
		this.SetChanceRate();
		this.paper.GetComponentInChildren<Text>().text = "0";

		// A new round starts with one turn and none spent.
		this.turnCount.Set(1);
		this.usedTurnCount.Set(0);

		for (int i = 0; i < 5; i++)
		{
			this._obtain[i].Set(0);
			this._obtainText[i].text = "0";
		}

		this.totalObtainCount = 0;
		this.totalObtainText.text = string.Format(DataMgr.instance.GetLocalText("totalObtain"), totalObtainCount.ToString());
	
		this.MakeNewGorang();

		this.ginseng.SetActive(true);
		this.man.GetComponent<SpriteRenderer>().sortingOrder = 15;
		this.gorang.GetComponent<SpriteRenderer>().sortingOrder = 11;

		this.isTouchAllow = true;
		this.isTouchStart = false;
		this.isUseAdSuperWorm = false;
		this.isUseGoldSuperWorm = false;

		this.user.SetDict("isUseAdSuperWorm", 0);
		this.user.SetDict("isUseGoldSuperWorm", 0);

		// Saves straight away so a reload resumes the new round rather than the finished one.
		this.SavePuzzle();

		// An interstitial needs more than three minutes on this screen, its cooldown at zero, ads
		// on, no-ads not bought and tutorial step 3 reached.
		if (this.onTime > 180 && this.adInterstitialTime == 0 && DataMgr.instance.isAdOn && !this.isNoAds && this.tutorialStep >= 3)
		{
			AdMgr.instance.ShowInterstitial();	
		}

		this.isRandomYearOK = true;

		// When a tutorial popup has set isWaitShowStart, the start banner waits until
		// CloseBottomPanel calls ShowStart.
		if (this.tutorialStep >= 4 && !this.isWaitShowStart)
		{
			this.ShowStart();
		}
	}

	public void ShowStart()
	{
		this.isWaitShowStart = false;
		this.startText.text = DataMgr.instance.GetLocalText("growStart");
		this.startText.GetComponent<TextCtrl>().MoveIn();
	}

	/// <summary>
	/// Pops the pot in from zero scale with a bounce over 0.8 s.
	/// </summary>
	private void MakeNewGorang()
	{
		pot.transform.localScale = new Vector3(0, 0, 1);
		Hashtable ht = new Hashtable();
		ht.Add("scale", new Vector3(1, 1, 1));
		ht.Add("time", 0.8f);
		ht.Add("easetype", iTween.EaseType.easeOutBounce);
		iTween.ScaleTo(pot, ht);
	}

	/// <summary>
	/// Builds the board and restores saved state. Order matters: GetTimes runs before SetHouse and
	/// CheckHaveItem, which read the construction times it computes; CheckHavePet fills _petDict
	/// before DelaySet calls SetHungryIcon a frame later; and SetCard sets _isNoAttr from saved
	/// cards before any MakeAttr call.
	/// </summary>
	private void Start()
	{
		this.oriCameraPos = c.transform.localPosition;

		this.barSp = Resources.Load<Sprite>("001_UI/nut_gage");
		this.barSp2 = Resources.Load<Sprite>("001_UI/nut_gage_h");

		if (this.tutorialPanel.activeSelf)
		{
			this.tutorialPanel.GetComponent<tutorialCtrl>().CloseAllPanel();
			this.tutorialPanel.SetActive(false);
		}

		if (DataMgr.instance.isAdOn)
		{
			AdMgr.instance.RequestBanner();
		}

		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		this.isWaitShowStart = false;
		this.isNoBackKey = false;
		// All later user reads and writes in this class go through this reference.
		this.user = DataMgr.instance.user;

		this.sb = new StringBuilder();
		this.sb2 = new StringBuilder();

		_completeText = new List<string>();

		this.autoFeedMin = this.user.GetAutoFeedMin();

		this.isUseAdSuperWorm = this.user.GetDict("isUseAdSuperWorm").Get() != 0;
		this.isUseGoldSuperWorm = this.user.GetDict("isUseGoldSuperWorm").Get() != 0;

		this.superWormBtnTime = 60;

		this.superWormTurn = this.user.GetSuperWormTurn();
		this.adSuperWormReuseTurn = this.user.GetAdSuperWormReuseTurn();
		this.goldSuperWormReuseTurn = this.user.GetGoldSuperWormReuseTurn();
		
		this.adMaterialCount = this.user.GetAdMaterialCount();

		this.obtainMoney = new IVal(0);
		this.oriObtainMoney = new IVal(0);

		this._blocks = new List<GameObject>();

		// Demonstration mode starts from year 0 at tutorial step 0 without reading saved progress.
		if (DataMgr.instance.isDemonstration)
		{
			this.year = new SInt(0);
			this.tutorialStep = 0;
		}
		else
		{
			if (DataMgr.instance.isLoadPuzzle)
			{
				this.year = new SInt(this.user.GetYear());
			}
			else
			{
				this.year = new SInt(0);
			}

			this.tutorialStep = this.user.GetTutorialStep();
		}

		this.barMaskWidth = this.barMask.GetComponent<SpriteMask>().bounds.size.x;

		// The timer starts at 50 tenths plus any bonus from user data.
		this.timerTime = new SInt(50 + this.user.GetAddTime());
		this.timerMax = timerTime.Get();

		this.RefreshTimerBar();

		this.timerCursorTr = this.timerCursor.GetComponent<RectTransform>();

		this.moneyText.text = this.user.money.ToString();
		this.goldText.text = this.user.GetGold().ToString();
		this.paper.GetComponentInChildren<Text>().text = this.year.Get().ToString();

		this.usedTurnCount = new SInt(0);
		this.turnCount = new SInt(1);

		this._obtain = new List<SInt>();
		this.totalObtainCount = 0;

		// A resumed round (year above 0) restores per-attribute counts and combo progress;
		// otherwise five zero counters are created.
		if (year.Get() > 0)
		{
			this._obtain = this.user.GetObtainCount();

			for (int i = 0; i < this._obtain.Count; i++)
			{
				int val = this._obtain[i].Get();

				this._obtainText[i].text = val.ToString();
				this.totalObtainCount += val;
			}

			this.comboCount = new SInt(this.user.GetComboCount());
		}
		else
		{
			this.comboCount = new SInt(0);
			for (int i = 0; i < 5; i++)
			{
				this._obtain.Add(new SInt(0));
				this._obtainText[i].text = "0";
			}

		}

		this.totalObtainText.text = string.Format(DataMgr.instance.GetLocalText("totalObtain"), totalObtainCount.ToString());

		// The combo requirement grows with the year: 3 at year 0, 8 at year 5.
		this.comboMax = new SInt(3 + this.year.Get());
		this.RefreshComboBar();

		// The scene's single block becomes cell 0; the other 35 are cloned from it.
		this.block.name = "Block_0";
		this.block.tag = "0";
		this._blocks.Add(this.block);

		Vector3 pos = this.block.transform.position;

		// Lays cells out in rows of six, 1.6 units apart: each step moves right, and at every
		// sixth index the position jumps back 8 units (five steps) and down 1.6 to begin the next
		// row, so row 0 sits at the top.
		for (int i = 1; i < GEMSIZE * GEMSIZE; i++)
		{
			if (i > 0 && i % GEMSIZE == 0)
			{
				pos += new Vector3(-8f, -1.6f, 0);
			}
			else
			{
				pos += new Vector3(1.6f, 0, 0);
			}

			GameObject go = Instantiate(block, pos, Quaternion.identity);
			go.transform.SetParent(this.block.transform.parent);
			go.name = "Block_" + i;
			go.tag = i.ToString();

			this._blocks.Add(go);
		}

		this._attrPool = new List<GameObject>();
		this._hole = new List<bool>();
		this._madeAttr = new List<GameObject>();
		this._attrSub = new List<string>();
		this._cloudPool = new List<GameObject>();

		// Every cell starts filled.
		for (int i = 0; i < GEMSIZE * GEMSIZE; i++)
		{
			this._hole.Add(false);
		}

		this._objPool = new List<GameObject>();
		this._diffPool = new List<GameObject>();
		this.bottomPanelCtrl = this.bottomPanel.GetComponent<PanelCtrl>();

		this.manTalkTr = this.manTalk.GetComponent<RectTransform>();

		this._card = this.user.GetCard();
		this._cardLife = this.user.GetCardLife();

		// Pre-creates three inactive bursts for each of p_ex_1..p_ex_5, parked off-screen, so the
		// pool already holds them at the first match.
		for (int j = 1; j <= 5; j++)
		{
			for (int i = 0; i < 3; i++)
			{
				Vector3 v = new Vector3(2000, 0, 0);
				GameObject o = this.GetObj("p_ex_" + j, v, this.particleParent);
				o.transform.position = v;
				o.GetComponent<ActiveCtrl>().DeActive(0);
			}
		}

		this.SetCard();
		this.StartCoroutine(this.MakeCloud());

		this.GetTimes();

		this.StartCoroutine(this.AddPlayTime());
		this.SetHouse();
		this.CheckHavePet();
		this.CheckHaveItem();
		this.SetMan();

		// Placeholder rate until SetChanceRate reads the real one from user data.
		this.chanceRate = new SInt(10);

		this.SetChanceRate();

		DataMgr.instance.LocalizeAll();

		// Counts owned normal and hidden rewards for the collection.
		for (int i = 0; i < DataMgr.instance._ginsengData.Count; i++)
		{
			if (DataMgr.instance.user.IsHaveGinseng(DataMgr.instance._ginsengData[i].id))
			{
				ginsengCount_normal++;
			}
		}
		for (int i = 0; i < DataMgr.instance._hiddenData.Count; i++)
		{
			if(DataMgr.instance.user.IsHaveGinseng(DataMgr.instance._hiddenData[i].id))
			{
				this.ginsengCount_hidden++;
			}
		}

		if (DataMgr.instance.isOldVer)
		{
			this.invenButton.SetActive(false);
		}

		// A forced update shows its popup and skips the rest of setup.
		if (DataMgr.instance.isForceUpdate)
		{
			this.ShowTutorial(103);
			return;
		}

		// From tutorial step 3 on, a saved board is restored cell by cell with its box flags;
		// without one, 36 fresh gems are placed directly in their cells.
		if (this.tutorialStep >= 3)
		{
			if (this.user.IsHavePuzzle())
			{
				List<SInt> _pz = this.user.GetPuzzle();
				List<SInt> _box = this.user.GetBox();

				for (int i = 0; i < GEMSIZE * GEMSIZE; i++)
				{
					this.SetAttr(i, _pz[i], _box[i].Get());
				}
			}
			else
			{
				for (int i = 0; i < GEMSIZE * GEMSIZE; i++)
				{
					this.MakeAttr(i, true);
				}
			}
		}
		else
		{
			// During the first tutorial steps the menu buttons are disabled and the random-card
			// slot is hidden.
			for (int i = 0; i < this._menuBtn.Length; i++)
			{
				this._menuBtn[i].interactable = false;
			}

			this.randomCard.SetActive(false);

			if (this.tutorialStep == 0)
			{
				this.SetTutorialAttr(false);
				this.ShowTutorial(1);
			}
			else
			{
				this.SetTutorialAttr(false);
			}
		}

		if (this.randomCard.activeSelf)
		{
			this.RandomCardActionStart();
		}

		if (PlayerPrefs.GetInt("isNoticeQuest") == 1)
		{
			this.notice_quest.SetActive(true);
		}
		else
		{
			this.notice_quest.SetActive(false);
		}

		if (PlayerPrefs.GetInt("isNoticeMaterial") == 1)
		{
			this.notice_material.SetActive(true);
		}
		else
		{
			this.notice_material.SetActive(false);
		}

		this.CheckNewDailyCoupon();
		this.CheckMenuNotice();

		this.isReview = PlayerPrefs.GetInt("isReview");

		this.isRandomYearOK = true;
		this.SetBestRecord();
		this.SetNoAds();
		InAppPurchaser.instance.InitializePurchasing();

		// Reopens the tutorial popup that belongs to the saved step.
		if (this.tutorialStep == 4)
		{
            this.ShowTutorial(30);
		}
		else if (this.tutorialStep == 10)
		{
            this.ShowTutorial(40);
		}
		else if (this.tutorialStep == 8)
		{
            this.ShowTutorial(44);
		}
		else if (this.tutorialStep == 12)
		{
            this.ShowTutorial(48);
		}
		else if (this.tutorialStep == 6)
		{
			this.ShowTutorial(60);
		}

		this.StartCoroutine(this.DelaySet());
	}

	/// <summary>
	/// Waits one frame, then places hungry icons over pets whose feed has run out.
	/// </summary>
	private IEnumerator DelaySet()
	{
		yield return null;
		this.SetHungryIcon();
	}

	public void RandomCardActionStart()
	{
		this.StartCoroutine(this.RandomCardAction());
	}

	/// <summary>
	/// Every five seconds shrinks the random-card button to 0.05 over half a second;
	/// RandomCardAction2 then bounces it back to 0.15. The loop never ends on its own.
	/// </summary>
	private IEnumerator RandomCardAction()
	{
		while (true)
		{
			yield return new WaitForSeconds(5);
			Hashtable ht = new Hashtable();
			ht.Add("scale", new Vector3(0.05f, 0.05f, 1));
			ht.Add("time", 0.5f);
			ht.Add("onComplete", "RandomCardAction2");
			ht.Add("onCompleteTarget", this.gameObject);
			iTween.ScaleTo(randomCard, ht);
		}
	}
	
	private void RandomCardAction2()
	{
		Hashtable ht = new Hashtable();
		ht.Add("scale", new Vector3(0.15f, 0.15f, 1));
		ht.Add("delay", 0.2f);
		ht.Add("time", 0.3f);
		ht.Add("easetype", iTween.EaseType.easeOutBounce);
		iTween.ScaleTo(randomCard, ht);
	}

	/// <summary>
	/// Pool lookup by tag: reuses an inactive pooled object with that tag, otherwise loads the
	/// prefab of the same resource name. The resource name is also assigned as the tag, so each
	/// pooled prefab name must be a defined tag; objects return to the pool simply by becoming
	/// inactive.
	/// </summary>
	public GameObject GetObj(string tag, Vector3 pos, GameObject parent)
	{
		GameObject o = this._objPool.Find(x => !x.activeSelf && x.CompareTag(tag));

		if (o == null)
		{
			o = Instantiate(Resources.Load<GameObject>(tag), pos, Quaternion.identity);
			o.transform.SetParent(parent.transform);
			o.tag = tag;
			this._objPool.Add(o);
		}
		else
		{
			o.SetActive(true);
			o.transform.position = pos;
			o.transform.SetParent(parent.transform);
		}

		return o;
	}

	/// <summary>
	/// Returns an inactive floating-number label or clones the moneyDiff template; either way it is
	/// placed under the target's parent, reset to unit scale and drawn last.
	/// </summary>
	public GameObject GetDiff(GameObject target)
	{
		GameObject o = this._diffPool.Find(x => !x.activeSelf);
		if (o == null)
		{
			o = Instantiate(moneyDiff, moneyDiff.transform.position, Quaternion.identity);
			o.transform.SetParent(target.transform.parent.transform);
			RectTransform tr = o.GetComponent<RectTransform>();
			tr.localScale = new Vector3(1, 1, 1);
			tr.SetAsLastSibling();
			this._diffPool.Add(o);
		}
		else
		{
			o.transform.SetParent(target.transform.parent.transform);
			RectTransform tr = o.GetComponent<RectTransform>();
			tr.localScale = new Vector3(1, 1, 1);
			tr.SetAsLastSibling();
		}

		o.SetActive(true);

		return o;
	}

	/// <summary>
	/// Gem pool: reuses an inactive gem with the wanted tag or loads a new one under imgs, then
	/// makes it fully opaque. A reused gem is shrunk by 0.2 to undo the enlargement from FlyAttr;
	/// the callers in this class then set its scale explicitly.
	/// </summary>
	public GameObject GetAttr(string tag, Vector3 pos)
	{
		GameObject o = this._attrPool.Find(x => x.CompareTag(tag) && !x.activeSelf);

		if (o == null)
		{
			o = Instantiate(Resources.Load<GameObject>(tag), pos, Quaternion.identity);
			o.transform.SetParent(this.imgs.transform);
			o.tag = tag;
			this._attrPool.Add(o);
		}
		else
		{
			o.SetActive(true);
			o.transform.position = pos;
			o.transform.localScale -= new Vector3(0.2f, 0.2f, 0);
		}

		o.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);

		return o;
	}

	/// <summary>
	/// Places a random new gem in cell i. With isStart it sits directly in its cell; otherwise it
	/// starts 10 units higher and falls over 0.4 s, ending in BounceAttr. Tags that would complete
	/// a run of three with the two cells to the left or the two above are avoided.
	/// </summary>
	private void MakeAttr(int i, bool isStart)
	{
		int x = i % GEMSIZE;
		int y = i / GEMSIZE;

		// Starts from every attribute not excluded by a NO_ATTR card.
		this._attrSub.Clear();

		if (!_isNoAttr[0])
		{
			this._attrSub.Add("Attr_1");
		}

		if (!_isNoAttr[1])
		{
			this._attrSub.Add("Attr_2");
		}

		if (!_isNoAttr[2])
		{
			this._attrSub.Add("Attr_3");
		}

		if (!_isNoAttr[3])
		{
			this._attrSub.Add("Attr_4");
		}

		if (!_isNoAttr[4])
		{
			this._attrSub.Add("Attr_5");
		}


		// If the two cells to the left share a tag, that tag is dropped: at i = 14 with cells 12
		// and 13 both Attr_2, Attr_2 cannot be picked.
		if (x >= 2)
		{
			GameObject oX_2 = this._imgs[i - 2];
			GameObject oX_1 = this._imgs[i - 1];

			if (oX_2.CompareTag(oX_1.tag))
			{
				this._attrSub.Remove(oX_1.tag);
			}
		}

		// Same test upward against cells i - 6 and i - 12, the two rows above.
		if (y >= 2)
		{
			GameObject oY_1 = this._imgs[i - GEMSIZE];
			GameObject oY_2 = this._imgs[i - 12];

			if (oY_1.CompareTag(oY_2.tag))
			{
				this._attrSub.Remove(oY_2.tag);
			}
		}

		// If the filters left no candidate, the allowed list is rebuilt without the neighbour
		// test, accepting a possible immediate match.
		if (this._attrSub.Count == 0)
		{
			if (!_isNoAttr[0])
			{
				this._attrSub.Add("Attr_1");
			}

			if (!_isNoAttr[1])
			{
				this._attrSub.Add("Attr_2");
			}

			if (!_isNoAttr[2])
			{
				this._attrSub.Add("Attr_3");
			}

			if (!_isNoAttr[3])
			{
				this._attrSub.Add("Attr_4");
			}

			if (!_isNoAttr[4])
			{
				this._attrSub.Add("Attr_5");
			}
		}

		this.sb.Length = 0;
		this.sb.Append(this._attrSub[UnityEngine.Random.Range(0, this._attrSub.Count)]);

		Vector3 pos = this._blocks[i].transform.position;

		if (!isStart)
		{
			pos = pos + new Vector3(0, 10, 0);
		}

		GameObject o = this.GetAttr(this.sb.ToString(), pos);

		o.transform.localScale = new Vector3(1, 1, 1);
		this.sb.Length = 0;
		this.sb.Append("Imgs_");
		this.sb.Append(i.ToString());
		o.name = this.sb.ToString();
		this._imgs[i] = o;

		if (!isStart)
		{
			Hashtable ht = new Hashtable();

			ht.Add("position", this._blocks[i].transform);
			ht.Add("time", 0.4f);
			ht.Add("easetype", iTween.EaseType.linear);
			ht.Add("onComplete", "BounceAttr");
			ht.Add("onCompleteParams", o);
			ht.Add("onCompleteTarget", this.gameObject);
			iTween.MoveTo(o, ht);
		}

		// Tutorial boards are dimmed to 35% opacity.
		if (this.tutorialStep < 3)
		{
			o.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.35f);
		}

		// Boxes appear only after the tutorial while the random-card slot is shown: normally a 1
		// in 30 chance, but while blingAttrCount is positive Range(0, 0) returns 0, so the box is
		// certain and one credit is used.
		if (tutorialStep >= 3 && !DataMgr.instance.isOldVer && this.randomCard.activeSelf)
		{
			int rand = 30;

			if (this.blingAttrCount > 0)
			{
				this.blingAttrCount--;
				rand = 0;
			}

			if (UnityEngine.Random.Range(0, rand) == 0)
			{
				o.GetComponent<AttrCtrl>().box = this.GetObj("box", o.transform.position, o);

				this.StartCoroutine(o.GetComponentInChildren<BoxCtrl>().StartLight(0.5f));
			}
		}
	}

	/// <summary>
	/// Places a gem of a known attribute directly in cell i, for saved boards and fixed tutorial
	/// layouts; isBox 1 attaches a box whose light starts without delay.
	/// </summary>
	private void SetAttr(int i, SInt attrNum, int isBox = 0)
	{
		sb.Length = 0;
		sb.Append("Attr_");
		sb.Append(attrNum.Get());

		Vector3 pos = this._blocks[i].transform.position;
		GameObject o = GetAttr(sb.ToString(), pos);

		o.transform.localScale = new Vector3(1, 1, 1);
		this.sb.Length = 0;
		this.sb.Append("Imgs_");
		this.sb.Append(i.ToString());
		o.name = this.sb.ToString();
		this._imgs[i] = o;

		if (this.tutorialStep < 3)
		{
			o.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.35f);
		}

		if (isBox == 1)
		{
			o.GetComponent<AttrCtrl>().box = this.GetObj("box", o.transform.position, o);
			this.StartCoroutine(o.GetComponentInChildren<BoxCtrl>().StartLight(0));
		}
	}

	/// <summary>
	/// Finds one connected group and marks its cells as holes. Cells in columns 1..4 are tested
	/// against left and right neighbours and cells in rows 1..4 against those above and below. The
	/// first triple found seeds _madeAttr; later triples join only if they share a gem with it, and
	/// passes repeat until one adds nothing, so crossing runs form one group while a separate match
	/// waits for the next call. Then shape quests fire and flights start; returns true when a group
	/// was found.
	/// </summary>
	private bool CheckAttr()
	{
		bool isDone = false;

		bool isRepeat = true;

		this._madeAttr.Clear();

		while (isRepeat)
		{
			// Group size before this pass; an unchanged size after the pass ends the loop.
			int _ma_count = this._madeAttr.Count;

			for (int i = 0; i < GEMSIZE * GEMSIZE; i++)
			{
				int x = i % GEMSIZE;
				int y = i / GEMSIZE;

				// 1, 2, 3, 4
				// 7, 8, 9, 10
				// 13, 14, 15, 16
				// 19, 20, 21, 22
				// 25, 26, 27, 28
				// 31, 32, 33, 34
				if (x > 0 && x < 5)
				{
					GameObject o = this._imgs[i];
					GameObject left = this._imgs[i - 1];
					GameObject right = this._imgs[i + 1];

					if (o != null && left != null && right != null)
					{
						if (o.activeSelf && left.activeSelf && right.activeSelf)
						{
							if (o.CompareTag(left.tag) && o.CompareTag(right.tag))
							{
								if (_madeAttr.Count == 0)
								{
									AddMadeAttr(o);
									AddMadeAttr(left);
									AddMadeAttr(right);

									isDone = true;
									_hole[i] = true;
									_hole[i - 1] = true;
									_hole[i + 1] = true;
								}
								else if (_madeAttr.Contains(o) || _madeAttr.Contains(left) || _madeAttr.Contains(right))
								{
									AddMadeAttr(o);
									AddMadeAttr(left);
									AddMadeAttr(right);

									_hole[i] = true;
									_hole[i - 1] = true;
									_hole[i + 1] = true;
								}
							}
						}
					}
				}

				if (y > 0 && y < 5)
				{
					GameObject o = this._imgs[i];
					GameObject above = this._imgs[i - GEMSIZE];
					GameObject below = this._imgs[i + GEMSIZE];

					if (o != null && above != null && below != null)
					{
						if (o.activeSelf && above.activeSelf && below.activeSelf)
						{
							if (o.CompareTag(above.tag) && o.CompareTag(below.tag))
							{
								if (_madeAttr.Count == 0)
								{
									AddMadeAttr(o);
									AddMadeAttr(above);
									AddMadeAttr(below);

									isDone = true;
									_hole[i] = true;
									_hole[i - GEMSIZE] = true;
									_hole[i + GEMSIZE] = true;
								}
								else if (_madeAttr.Contains(o) || _madeAttr.Contains(above) || _madeAttr.Contains(below))
								{
									AddMadeAttr(o);
									AddMadeAttr(above);
									AddMadeAttr(below);

									_hole[i] = true;
									_hole[i - GEMSIZE] = true;
									_hole[i + GEMSIZE] = true;
								}
							}
						}
					}
				}
			}



			if (_ma_count == this._madeAttr.Count)
			{
				isRepeat = false;
			}
		}


		#region 연출

		// Shape checks read the group's cell indices in ascending order. Groups of six or more
		// also earn a guaranteed box on a later refill.
		if (this._madeAttr.Count >= 6)
		{
			this.blingAttrCount++;

			if (this._madeAttr.Count == 6)
			{
				List<int> _ma = new List<int>();

				for (int i = 0; i < GEMSIZE * GEMSIZE; i++)
				{
					if (this._madeAttr.Contains(this._imgs[i]))
					{
						_ma.Add(i);
					}
				}

				if (_ma.Count == 6)
				{
					// Six cells spanning 5 are a full row (e.g. 12..17); spanning 30, a full
					// column (e.g. 2, 8, ..., 32).
					int span = _ma[_ma.Count - 1] - _ma[0];

					if (span == 5 || span == 30)
					{
						DataMgr.instance.CheckQuestComplete(QUEST_TYPE.MAKE_ONE_LINE, new IVal(1));
						this.user.Add1GameCount(ONEGAME_COUNT_TYPE.ONE_LINE);
					}
				}
			}

			if (this._madeAttr.Count == 7)
			{
				List<int> _ma = new List<int>();

				for (int i = 0; i < GEMSIZE * GEMSIZE; i++)
				{
					if (this._madeAttr.Contains(this._imgs[i]))
					{
						_ma.Add(i);
					}
				}

				if (_ma.Count == 7)
				{
					int span = _ma[_ma.Count - 1] - _ma[0];

					// Seven cells spanning 21: if the first four are consecutive, as in
					// 0,1,2,3,9,15,21, MAKE_GIYUK counts; otherwise, as in 0,6,12,18,19,20,21,
					// MAKE_NIEUN counts.
					if (span == 21)
					{
						if (_ma[3] - _ma[0] == 3)
						{
							DataMgr.instance.CheckQuestComplete(QUEST_TYPE.MAKE_GIYUK, new IVal(1));
							this.user.Add1GameCount(ONEGAME_COUNT_TYPE.GIYUK);
						}
						else
						{
							DataMgr.instance.CheckQuestComplete(QUEST_TYPE.MAKE_NIEUN, new IVal(1));
							this.user.Add1GameCount(ONEGAME_COUNT_TYPE.NIEUN);
						}
					}
					else if (span == 14)
					{
						// Span 14 with offsets 2, 6 and 12 at positions 2, 3 and 4, e.g.
						// 0,1,2,6,12,13,14, counts MAKE_DIGEUK.
						if (_ma[2] - _ma[0] == 2 && _ma[3] - _ma[0] == 6 && _ma[4] - _ma[0] == 12)
						{
							DataMgr.instance.CheckQuestComplete(QUEST_TYPE.MAKE_DIGEUK, new IVal(1));
							this.user.Add1GameCount(ONEGAME_COUNT_TYPE.DIGEUT);
						}
					}
				}
			}

			if (this._madeAttr.Count == 9)
			{
				List<int> _ma = new List<int>();

				for (int i = 0; i < GEMSIZE * GEMSIZE; i++)
				{
					if (this._madeAttr.Contains(this._imgs[i]))
					{
						_ma.Add(i);
					}
				}

				if (_ma.Count == 9)
				{
					int span = _ma[_ma.Count - 1] - _ma[0];

					// Nine cells in a cross of five across and five down: centre 14 gives
					// 2,8,12,13,14,15,16,20,26, with span 24, the third index 10 after the first
					// and the seventh 14 after it.
					if (span == 24)
					{
						if (_ma[2] - _ma[0] == 10 && _ma[6] - _ma[0] == 14)
						{
							DataMgr.instance.CheckQuestComplete(QUEST_TYPE.MAKE_PLUS, new IVal(1));
							this.user.Add1GameCount(ONEGAME_COUNT_TYPE.PLUS);
						}
					}
				}
			}

			// Thirteen gems that all share one tag are tested against fixed index offsets; the
			// quest counted depends on the attribute number parsed from that tag.
			if (this._madeAttr.Count == 13)
			{
				bool isOneAttr = true;

				for (int i = 1; i < this._madeAttr.Count; i++)
				{
					if (isOneAttr && !this._madeAttr[i].CompareTag(this._madeAttr[0].tag))
					{
						isOneAttr = false;
					}
				}

				if (isOneAttr)
				{
					List<int> _ma = new List<int>();

					for (int i = 0; i < GEMSIZE * GEMSIZE; i++)
					{
						if (this._madeAttr.Contains(this._imgs[i]))
						{
							_ma.Add(i);
						}
					}

					if (_ma.Count == 13)
					{
						int span = _ma[_ma.Count - 1] - _ma[0];

						if (span == 24)
						{
							if (_ma[4] - _ma[0] == 4 && _ma[2] - _ma[0] == 2 && _ma[6] - _ma[0] == 12 && _ma[8] - _ma[0] == 24 && _ma[10] - _ma[0] == 26)
							{
								string attrNum = this._madeAttr[0].tag;

								attrNum = attrNum.Replace("Attr_", string.Empty);

								switch (Convert.ToInt32(attrNum))
								{
									case 1:
										DataMgr.instance.CheckQuestComplete(QUEST_TYPE.MAKE_DIGEUK_ATTR_1, new IVal(1));
										break;

									case 2:
										DataMgr.instance.CheckQuestComplete(QUEST_TYPE.MAKE_DIGEUK_ATTR_2, new IVal(1));
										break;

									case 3:
										DataMgr.instance.CheckQuestComplete(QUEST_TYPE.MAKE_DIGEUK_ATTR_3, new IVal(1));
										break;

									case 4:
										DataMgr.instance.CheckQuestComplete(QUEST_TYPE.MAKE_DIGEUK_ATTR_4, new IVal(1));
										break;

									case 5:
										DataMgr.instance.CheckQuestComplete(QUEST_TYPE.MAKE_DIGEUK_ATTR_5, new IVal(1));
										break;
								}
							}
						}
					}
				}
			}
		}

		// An eleven-gem group whose first-found gem is Attr_1 sets isHeart_11; ResetGame clears it
		// each round.
		if (this._madeAttr.Count == 11 && this._madeAttr[0].CompareTag("Attr_1"))
		{
			this.user.SetDict("isHeart_11", 1);
		}

		#endregion

		#region 미션

		// Tracks groups of the same size following one another within a move: three groups of 3 in
		// a row leave lastAttrCount 3 and madeCount 3, and a different size restarts the count at
		// 1.
		if (tutorialStep >= 3 && this._madeAttr.Count > 0)
		{
			if (lastAttrCount != _madeAttr.Count)
			{
				lastAttrCount = _madeAttr.Count;
				madeCount = 1;
			}
			else
			{
				madeCount++;
			}

			if (lastAttrCount == 5 && madeCount > 1)
			{
				// Keeps the round's best repeat count for this group size.
				if (user.Get1GameCount(ONEGAME_COUNT_TYPE.ATTR_5_COMBO_COUNT) < madeCount)
				{
				user.Set1GameCount(ONEGAME_COUNT_TYPE.ATTR_5_COMBO_COUNT, madeCount);

				}
			}
			if (lastAttrCount == 4 && madeCount > 1)
			{
				if (user.Get1GameCount(ONEGAME_COUNT_TYPE.ATTR_4_COMBO_COUNT) < madeCount)
				{
				user.Set1GameCount(ONEGAME_COUNT_TYPE.ATTR_4_COMBO_COUNT, madeCount);

				}
			}
			if (lastAttrCount == 3 && madeCount > 1)
			{
				if (user.Get1GameCount(ONEGAME_COUNT_TYPE.ATTR_3_COMBO_COUNT) < madeCount)
				{
				user.Set1GameCount(ONEGAME_COUNT_TYPE.ATTR_3_COMBO_COUNT, madeCount);
				}
			}

			user.SetMadeComboCount(lastAttrCount, madeCount);

			DataMgr.instance.CheckQuestComplete(QUEST_TYPE.MADE_COMBO_COUNT);
		}

		#endregion

		// Flights are staggered by 0.05 s per gem, so a five-gem group needs an extra 0.2 s;
		// CheckAttrAndLockTouch adds this to its wait.
		this.flyAddtime = this._madeAttr.Count > 0 ? this.flyTimeDiff * (this._madeAttr.Count - 1) : 0;

		float maxX = 0;
		float minX = 0;
		float maxY = 0;
		float minY = 0;

		// Starts each gem's flight and tracks the group's bounding box, whose centre places the
		// combo label.
		for (int i = 0; i < this._madeAttr.Count; i++)
		{
			this.StartCoroutine(this.FlyAttr(i, true));

			Vector3 pos = this._madeAttr[i].transform.position;

			if (i == 0)
			{
				maxX = pos.x;
				minX = pos.x;
				maxY = pos.y;
				minY = pos.y;
				continue;
			}

			if (pos.x > maxX)
			{
				maxX = pos.x;
			}
			else if (pos.x < minX)
			{
				minX = pos.x;
			}

			if (pos.y > maxY)
			{
				maxY = pos.y;
			}
			else if (pos.y < minY)
			{
				minY = pos.y;
			}

			// On the last gem the group is counted; from the second group after a drag the combo
			// label appears, and the repeat count is shown with it when above 1.
			if (i == this._madeAttr.Count - 1)
			{
				this.obtainAttrCount++;

				if (this.obtainAttrCount > 1)
				{
					this.StartCoroutine(this.ShowCombo(new Vector3(maxX - (maxX - minX) / 2, maxY - (maxY - minY) / 2, pos.z), this.obtainAttrCount, lastAttrCount, madeCount));
				}
			}
		}

		return isDone;
	}

	/// <summary>
	/// Lifts a matched gem above the board mask, opens and detaches any box and enlarges it by 0.2;
	/// after 0.3 s plays its attribute's burst when isParticleOn is set and hands the gem to
	/// AttrCtrl.Fly with a delay of 0.05 s per index. The index i is both the gem's slot in
	/// _madeAttr and its place in the stagger.
	/// </summary>
	private IEnumerator FlyAttr(int i, bool isParticleOn = false)
	{
		SoundMgr.instance.PlaySound(SoundMgr.instance.s_attr);

		SpriteRenderer sr = this._madeAttr[i].GetComponent<SpriteRenderer>();
		sr.sortingOrder = 17;
		sr.maskInteraction = SpriteMaskInteraction.None;

		GameObject box = this._madeAttr[i].GetComponent<AttrCtrl>().box;

		if (box != null)
		{
			this.StartCoroutine(box.GetComponent<BoxCtrl>().OpenAndRemove());
			this._madeAttr[i].GetComponent<AttrCtrl>().box = null;
		}

		this._madeAttr[i].transform.localScale += new Vector3(0.2f, 0.2f, 0);


		yield return new WaitForSeconds(0.3f);

		if (isParticleOn)
		{
			Vector3 v = this._madeAttr[i].transform.position;
			GameObject o = this.GetObj("p_ex_" + this._madeAttr[i].GetComponent<AttrCtrl>().attrType, v, this.particleParent);
			o.transform.position = v;
			o.GetComponent<ParticleSystem>().Play();
			o.GetComponent<ActiveCtrl>().DeActive(1.5f);
		}

		this._madeAttr[i].GetComponent<AttrCtrl>().Fly(i, false, this.flyTimeDiff * i);

		SoundMgr.instance.PlaySound(SoundMgr.instance.s_fly);
	}

	/// <summary>
	/// Credits one matched gem: adds a combo, counts its attribute, returns it under the mask at
	/// normal order, deactivates it (back to the pool) and clears its _madeAttr slot. The bar
	/// refresh is coalesced, so many gems arriving together start one IncreaseBar.
	/// </summary>
	public void RemoveAttr(int i)
	{
		this.AddComboCount();
		this.ObtainAttr(this._madeAttr[i].tag);

		SpriteRenderer sr = this._madeAttr[i].GetComponent<SpriteRenderer>();
		sr.sortingOrder = 9;
		sr.maskInteraction = SpriteMaskInteraction.VisibleInsideMask;

		if (this.tutorialStep < 3)
		{
			sr.color = new Color(1, 1, 1, 1);
		}

		this._madeAttr[i].SetActive(false);
		this._madeAttr[i] = null;

		this.PotShake();

		if (!this.isIncreaseBar)
		{
			this.isIncreaseBar = true;
			this.StartCoroutine(this.IncreaseBar());
		}
	}
	
	/// <summary>
	/// Same crediting as RemoveAttr for a gem that is not held in _madeAttr, so no list slot is
	/// cleared.
	/// </summary>
	public void RemoveAttrForBoost(GameObject obj)
	{
		this.AddComboCount();
		this.ObtainAttr(obj.tag);
		
		SpriteRenderer sr = obj.GetComponent<SpriteRenderer>();
		sr.sortingOrder = 9;
		sr.maskInteraction = SpriteMaskInteraction.VisibleInsideMask;
		
		if (this.tutorialStep < 3)
		{
			sr.color = new Color(1, 1, 1, 1);
		}
		
		obj.SetActive(false);		
		this.PotShake();
		
		if (!this.isIncreaseBar)
		{
			this.isIncreaseBar = true;
			this.StartCoroutine(this.IncreaseBar());
		}
	}

	/// <summary>
	/// Shows the combo count near pos: the label starts one unit right, slides in over 0.2 s while
	/// fading in and blinking, shakes, holds, then slides one unit left and fades out before
	/// DeactiveGameObject hides it. When the group size has repeated, the label moves up 0.3 and
	/// ShowCombo2 shows size and repeat count 0.3 below.
	/// </summary>
	private IEnumerator ShowCombo(Vector3 pos, int count, int madeAttrCount, int comboCount)
	{
		this.comboString.SetActive(true);
		this.comboString.transform.localScale = new Vector3(1.5f, 1.5f, 1);

		StringBuilder str = new StringBuilder();
		str.Append(string.Format(DataMgr.instance.GetLocalText("combo"), count));
		this.comboString.GetComponent<Text>().text = str.ToString();

		if (comboCount > 1)
		{
			this.StartCoroutine(this.ShowCombo2(new Vector3(pos.x, pos.y - 0.3f, pos.z), count, madeAttrCount, comboCount));
			pos += new Vector3(0, 0.3f, 0);
		}

		this.comboString.transform.position = new Vector3(pos.x + 1, pos.y, pos.z);

		// The colour starts at zero alpha; FadeInText raises it.
		this.comboString.GetComponent<Text>().color = new Color32(196, 255, 0, 0);
		this.StartCoroutine(this.BlinkText(this.comboString));

		Hashtable ht = new Hashtable();
		ht.Add("position", pos);
		ht.Add("time", 0.2f);
		ht.Add("easetype", iTween.EaseType.easeInQuart);
		ht.Add("onComplete", "Shake");
		ht.Add("onCompleteParams", this.comboString);
		ht.Add("onCompleteTarget", this.gameObject);
		iTween.MoveTo(this.comboString, ht);

		this.StartCoroutine(this.FadeInText(this.comboString));

		yield return new WaitForSeconds(0.8f);

		Hashtable ht2 = new Hashtable();
		ht2.Add("position", new Vector3(pos.x - 1, pos.y, pos.z));
		ht2.Add("time", 0.2f);
		ht2.Add("easetype", iTween.EaseType.easeInQuad);
		ht2.Add("onComplete", "DeactiveGameObject");
		ht2.Add("onCompleteParams", this.comboString);
		ht2.Add("onCompleteTarget", this.gameObject);
		iTween.MoveTo(this.comboString, ht2);

		this.StartCoroutine(this.FadeOutText(this.comboString));

		yield return new WaitForSeconds(0.2f);
	}

	/// <summary>
	/// Second line of the combo display, started 0.2 s after the first and following the same
	/// slide, blink and fade.
	/// </summary>
	private IEnumerator ShowCombo2(Vector3 pos, int count, int madeAttrCount, int comboCount)
	{
		yield return new WaitForSeconds(0.2f);
		this.comboString2.SetActive(true);
		this.comboString2.transform.localScale = new Vector3(1.5f, 1.5f, 1);

		this.comboString2.transform.position = new Vector3(pos.x + 1, pos.y, pos.z);

		this.comboString2.GetComponent<Text>().text = string.Format(DataMgr.instance.GetLocalText("comboAttr"), madeAttrCount, comboCount);
		this.comboString2.GetComponent<Text>().color = new Color32(250, 188, 84, 0);
		this.StartCoroutine(this.BlinkText(this.comboString2));

		Hashtable ht = new Hashtable();
		ht.Add("position", pos);
		ht.Add("time", 0.2f);
		ht.Add("easetype", iTween.EaseType.easeInQuart);
		ht.Add("onComplete", "Shake");
		ht.Add("onCompleteParams", this.comboString2);
		ht.Add("onCompleteTarget", this.gameObject);
		iTween.MoveTo(this.comboString2, ht);

		this.StartCoroutine(this.FadeInText(this.comboString2));

		yield return new WaitForSeconds(0.8f);

		Hashtable ht2 = new Hashtable();
		ht2.Add("position", new Vector3(pos.x - 1, pos.y, pos.z));
		ht2.Add("time", 0.2f);
		ht2.Add("easetype", iTween.EaseType.easeInQuad);
		ht2.Add("onComplete", "DeactiveGameObject");
		ht2.Add("onCompleteParams", this.comboString2);
		ht2.Add("onCompleteTarget", this.gameObject);
		iTween.MoveTo(this.comboString2, ht2);

		this.StartCoroutine(this.FadeOutText(this.comboString2));

		yield return new WaitForSeconds(0.2f);
	}

	/// <summary>
	/// Short 0.1-unit shake once a label has slid into place.
	/// </summary>
	private void Shake(object obj)
	{
		GameObject o = obj as GameObject;

		iTween.ShakePosition(o, new Vector3(0.1f, 0.1f, 0), 0.2f);
	}

	/// <summary>
	/// Raises alpha by 0.1 per frame, about ten frames, then sets it to exactly 1 because the float
	/// steps stop just short.
	/// </summary>
	private IEnumerator FadeInText(GameObject obj)
	{
			Text t = obj.GetComponent<Text>();

			Color c = t.color;

			for (float alpha = 0; alpha < 1; alpha += 0.1f)
			{
				c = t.color;
				c.a = alpha;
				t.color = c;
				yield return null;
			}

			c.a = 1;
			t.color = c;
	}

	/// <summary>
	/// Lowers alpha from its current value by 0.1 per frame, then sets it to exactly 0.
	/// </summary>
	private IEnumerator FadeOutText(GameObject obj)
	{
		Text t = obj.GetComponent<Text>();
		Color c = t.color;

		for (float alpha = t.color.a; alpha >= 0; alpha -= 0.1f)
		{
			c = t.color;
			c.a = alpha;
			t.color = c;
			yield return null;
		}

		c.a = 0;
		t.color = c;
	}

	/// <summary>
	/// Alternates white and the starting colour every 0.05 s for ten cycles, one second in all,
	/// keeping whatever alpha the fades are applying.
	/// </summary>
	private IEnumerator BlinkText(GameObject obj)
	{
		Text txt = obj.GetComponent<Text>();
		Color c = txt.color;

		for (int i = 0; i < 10; i++)
		{
			txt.color = new Color(1, 1, 1, txt.color.a);
			yield return new WaitForSeconds(0.05f);
			txt.color = new Color(c.r, c.g, c.b, txt.color.a);
			yield return new WaitForSeconds(0.05f);
		}
	}

	/// <summary>
	/// Used as an iTween onComplete target; the parameter arrives as object and must be a
	/// GameObject.
	/// </summary>
	private void DeactiveGameObject(object obj)
	{
		GameObject o = obj as GameObject;

		o.SetActive(false);
	}

	/// <summary>
	/// At most one eat sound per 0.05 s, so many gems arriving at once do not stack the clip.
	/// </summary>
	public void EatSound()
	{
		if (!isPlayEatSound)
		{
			this.StartCoroutine(this.PlayEatSound());
		}
	}

	private IEnumerator PlayEatSound()
	{
		this.isPlayEatSound = true;

		SoundMgr.instance.PlaySound(SoundMgr.instance.s_eat);

		yield return new WaitForSeconds(0.05f);

		this.isPlayEatSound = false;
	}

	/// <summary>
	/// After 0.1 s plays the rise sound and refreshes the bar with its highlight; clearing the flag
	/// lets the next credited gem schedule another refresh.
	/// </summary>
	private IEnumerator IncreaseBar()
	{
		yield return new WaitForSeconds(0.1f);

		SoundMgr.instance.PlaySound(SoundMgr.instance.s_up);
		this.RefreshComboBar(true);
		this.isIncreaseBar = false;
	}

	/// <summary>
	/// Adds a gem only once; crossing triples share gems, so duplicates are skipped.
	/// </summary>
	private void AddMadeAttr(GameObject obj)
	{
		if (!this._madeAttr.Contains(obj))
		{
			this._madeAttr.Add(obj);
		}
	}

	/// <summary>
	/// Tweens img to target's cell and records it in _imgs and in its name at once, before the
	/// tween ends. A drop uses easeInQuart on the first gravity pass and linear afterwards and
	/// bounces on landing; a swap during a drag marks the move as made and plays the move sound.
	/// </summary>
	private void MoveAttr(GameObject img, GameObject target, float t, bool isDrop)
	{
		Hashtable ht = new Hashtable();

		ht.Add("position", target.transform);
		ht.Add("time", t);

		if (isDrop)
		{
			if (isFirstDrop)
			{
				ht.Add("easetype", iTween.EaseType.easeInQuart);
			}
			else
			{
				ht.Add("easetype", iTween.EaseType.linear);
			}

			ht.Add("onComplete", "BounceAttr");
			ht.Add("onCompleteParams", img);
			ht.Add("onCompleteTarget", this.gameObject);
		}

		iTween.MoveTo(img, ht);

		this.sb.Length = 0;
		this.sb.Append("Imgs_");
		this.sb.Append(target.tag);
		img.name = this.sb.ToString();
		this._imgs[Convert.ToInt32(target.tag)] = img;

		if (!isDrop)
		{
			this.isMoveAttr = true;
			SoundMgr.instance.PlaySound(SoundMgr.instance.s_move);
		}
	}

	/// <summary>
	/// Landing squash: scales to 1.3 by 0.7 while dipping 0.2, then BounceAttr2 restores both. The
	/// drop sound plays at most once per 0.1 s.
	/// </summary>
	public void BounceAttr(object obj)
	{
		Hashtable ht = new Hashtable();

		ht.Add("scale", new Vector3(1.3f, 0.7f, 1));
		ht.Add("time", 0.2f);
		ht.Add("onComplete", "BounceAttr2");
		ht.Add("onCompleteParams", obj);
		ht.Add("onCompleteTarget", this.gameObject);
		iTween.ScaleTo((GameObject)obj, ht);

		iTween.MoveBy((GameObject)obj, new Vector3(0, -0.2f, 0), 0.2f);

		if (!this.isPlayDropSound)
		{
			this.isPlayDropSound = true;
			this.StartCoroutine(this.PlayDropSound());
		}
	}

	public void BounceAttr2(object obj)
	{
		Hashtable ht = new Hashtable();

		ht.Add("scale", new Vector3(1, 1, 1));
		ht.Add("time", 0.2f);

		iTween.ScaleTo((GameObject)obj, ht);
		iTween.MoveBy((GameObject)obj, new Vector3(0, 0.2f, 0), 0.2f);
	}

	private IEnumerator PlayDropSound()
	{
		SoundMgr.instance.PlaySound(SoundMgr.instance.s_drop);

		yield return new WaitForSeconds(0.1f);

		this.isPlayDropSound = false;
	}

	/// <summary>
	/// Adds one to the attribute named by the tag: Attr_3 parses to 3 and updates _obtain[2], its
	/// label and the total.
	/// </summary>
	private void ObtainAttr(string tag)
	{
		tag = tag.Replace("Attr_", string.Empty);
		int attrNum = Convert.ToInt32(tag);

		SInt obtain = this._obtain[attrNum - 1];
		int count = obtain.Get();
		Text oText = this._obtainText[attrNum - 1];

		count++;

		oText.text = count.ToString();
		obtain.Set(count);

		this.totalObtainCount++;
		this.totalObtainText.text =string.Format(DataMgr.instance.GetLocalText("totalObtain"), totalObtainCount.ToString());
	}

	/// <summary>
	/// One gravity pass: from cell 35 up to 6, each hole pulls the gem directly above it down one
	/// row and the hole moves up. Because the scan goes upward, a whole column above a hole shifts
	/// one row per pass: with holes at 26 and 32 under gems at 2, 8, 14 and 20, two passes move the
	/// column down twice and leave holes at 2 and 8. Holes in row 0 are never scanned; DropNewAttr
	/// fills them. Returns whether anything moved.
	/// </summary>
	private bool CheckHole()
	{
		bool isMove = false;

		for (int i = 35; i > 5; i--)
		{
			if (this._hole[i])
			{
				if (this.DropAttr(i - GEMSIZE))
				{
					isMove = true;
				}
			}
		}

		this.isFirstDrop = false;

		return isMove;
	}

	/// <summary>
	/// Moves the gem in cell i into the empty cell below and moves the hole flag up; an empty or
	/// inactive cell changes nothing.
	/// </summary>
	private bool DropAttr(int i)
	{
		bool isMove = false;

		GameObject o = this._imgs[i];

		if (o != null && o.activeSelf)
		{
			this._hole[i + GEMSIZE] = false;
			this._hole[i] = true;

			this.MoveAttr(o, this._blocks[i + GEMSIZE], dropTime, true);
			this._imgs[i] = null;
			isMove = true;
		}

		return isMove;
	}

	/// <summary>
	/// Fills every remaining hole with a new gem falling from above. If any were made, waits 0.9 s
	/// for the 0.4 s fall and bounce, then resolves again so cascades chain. If the board was
	/// already full the move ends: CheckAddPoint runs and, when it awards nothing, touch is handed
	/// back after 0.2 s.
	/// </summary>
	private IEnumerator DropNewAttr()
	{
		bool isExist = false;

		for (int i = 0; i < GEMSIZE * GEMSIZE; i++)
		{
			if (this._hole[i])
			{
				this._hole[i] = false;

				this.MakeAttr(i, false);

				isExist = true;
			}
		}

		if (isExist)
		{
			yield return new WaitForSeconds(0.9f);

			this.StartCoroutine(this.CheckAttrAndLockTouch());
		}
		else
		{
			if (!this.CheckAddPoint())
			{
				yield return new WaitForSeconds(0.2f);

				this.StartCoroutine(this.TouchAllow());
			}
		}
	}

	/// <summary>
	/// End-of-move bonuses: each WORM card uses a life, a running super worm uses a turn, both
	/// reuse cooldowns tick down, the house may send extra gems and pets may too. Returns true when
	/// anything was awarded; the caller then skips TouchAllow, and this method either schedules
	/// AddPointEnd (no worm) or starts WormCtrl.MoveIn instead.
	/// </summary>
	private bool CheckAddPoint()
	{
		bool hasPoint = false;

		int attrCount = this.user.GetAddPointFromHouse();

		int activeWormCount = 0;
		bool hasSuperWorm = false;

		for (int i = 0; i < this._card.Count; i++)
		{
			if (this._card[i].Get() == (int)CARD_TYPE.WORM)
			{
				activeWormCount++;
				hasPoint = true;
				int life = this._cardLife[i].Get();

				// A WORM card with one life left is spent now: it is cleared and its card removed.
				life--;
				if (life <= 0)
				{
					this._cardLife[i].Set(0);
					this._card[i].Set((int)CARD_TYPE.NONE);
					this._cardObj[i].GetComponent<CardCtrl>().RemoveCard();
				}
				else
				{
					this._cardLife[i].Set(life);
				}
			}
		}

		int turn = this.superWormTurn.Get();

		if (turn > 0)
		{
			hasSuperWorm = true;
			hasPoint = true;
			turn--;
			this.superWormTurn.Set(turn);
			this.user.SetSuperWormTurn(turn);

			// Last super worm turn: the card is removed and the button countdown restarts at 60 s.
			if (turn == 0)
			{
				this.superWormCard.GetComponent<CardCtrl>().RemoveCard();
				this.superWormBtnTime = 60;
			}
		}

		turn = this.adSuperWormReuseTurn.Get();

		if (turn > 0)
		{
			turn--;
			this.adSuperWormReuseTurn.Set(turn);
			this.user.SetAdSuperWormReuseTurn(turn);
		}

		turn = this.goldSuperWormReuseTurn.Get();

		if (turn > 0)
		{
			turn--;
			this.goldSuperWormReuseTurn.Set(turn);
			this.user.SetGoldSuperWormReuseTurn(turn);
		}

		if (activeWormCount > 0 || hasSuperWorm)
		{
			if (this.isBottomPanelShow && this.bottomPanelCtrl.type == (int)PANEL_TYPE.CARD)
			{
				this.bottomPanelCtrl.RefreshPanel();
			}
		}

		// House gems appear at the house and fly like matched gems. _madeAttr is empty at this
		// point because the last CheckAttr call found no group, so only these new gems are flown.
		if (attrCount > 0)
		{
			hasPoint = true;
			this._attrSub.Clear();
			this._attrSub.Add("Attr_1");
			this._attrSub.Add("Attr_2");
			this._attrSub.Add("Attr_3");
			this._attrSub.Add("Attr_4");
			this._attrSub.Add("Attr_5");

			for (int i = 0; i < attrCount; i++)
			{
				this.sb.Length = 0;
				this.sb.Append(this._attrSub[UnityEngine.Random.Range(0, this._attrSub.Count)]);

				Vector3 pos = this.houseParent.transform.position;

				GameObject o = this.GetAttr(this.sb.ToString(), pos);
				o.transform.localScale = new Vector3(1, 1, 1);
				this._madeAttr.Add(o);
			}
			for (int i = 0; i < this._madeAttr.Count; i++)
			{
				this.StartCoroutine(this.FlyAttr(i));
			}
		}

		if (this.CheckAddPointForPet())
		{
			hasPoint = true;
		}

		// Without a worm, AddPointEnd waits for the flights and then hands touch back.
		if (hasPoint && activeWormCount == 0 && !hasSuperWorm)
		{	
			this.StartCoroutine(this.AddPointEnd());
		}

		if (activeWormCount > 0 || hasSuperWorm)
		{
			this.worm.SetActive(true);
			// With two WORM cards and no super worm the worm is told 1 more remains; with the
			// super worm entering it is told 2.
			this.worm.GetComponent<WormCtrl>().MoveIn(hasSuperWorm, hasSuperWorm ? activeWormCount : activeWormCount - 1);
		}

		return hasPoint;
	}

	/// <summary>
	/// For each owned INCREASE pet, the gem count and percent chance depend on feed: above 1000
	/// uses v2 with wp, 1..1000 uses v1 with fp, -4..0 uses v1 with the level bonus only, and -5 or
	/// less gives nothing. Range(1, 101) &lt; rate succeeds on rate - 1 of 100 rolls, e.g. 29% at
	/// rate 30. Gems appear at the pet at 1.2 scale and are sent off through AttrCtrl.Fly.
	/// </summary>
	private bool CheckAddPointForPet()
	{
		bool hasPoint = false;

		for (int i = 0; i < DataMgr.instance._petData.Count; i++)
		{
			PetInfo info = DataMgr.instance._petData[i];

			if (this.user.IsHavePet(info.id))
			{
				if (info.type == (int)PET_TYPE.INCREASE)
				{
					int count = 0;
					int rate = 0;

					int feed = this.user.GetPetFeed(info.id);

					if (feed > 1000)
					{
						count = info.v2.Get();
						rate = info.dv.Get() + info.lp.Get() * this.user.GetPetLv(info.id) + info.wp.Get();
					}
					else if (feed > 0)
					{
						count = info.v1.Get();
						rate = info.dv.Get()  + info.lp.Get() * this.user.GetPetLv(info.id) + info.fp.Get();
					}
					else if (feed > -5)
					{
						count = info.v1.Get();
						rate = info.dv.Get()  + info.lp.Get() * this.user.GetPetLv(info.id);
					}

					if (UnityEngine.Random.Range(1, 101) < rate)
					{
						this.sb.Length = 0;
						this.sb.Append("pet_");
						this.sb.Append(info.name);

						GameObject target = this._petDict[this.sb.ToString()];
						Vector3 pos = target.transform.position;

						hasPoint = true;

						this._attrSub.Clear();
						this._attrSub.Add("Attr_1");
						this._attrSub.Add("Attr_2");
						this._attrSub.Add("Attr_3");
						this._attrSub.Add("Attr_4");
						this._attrSub.Add("Attr_5");

						for (int k = 0; k < count; k++)
						{
							this.sb.Length = 0;
							this.sb.Append(this._attrSub[UnityEngine.Random.Range(0, this._attrSub.Count)]);

							GameObject o = this.GetAttr(this.sb.ToString(), pos);
							o.transform.localScale = new Vector3(1.2f, 1.2f, 1);

							SpriteRenderer sr = o.GetComponent<SpriteRenderer>();
							sr.sortingOrder = 17;
							sr.maskInteraction = SpriteMaskInteraction.None;

							o.GetComponent<AttrCtrl>().Fly(0, true, 0);
							SoundMgr.instance.PlaySound(SoundMgr.instance.s_fly);
						}
					}
				}
			}
		}

		return hasPoint;
	}

	public void AddPointEndForBoost(int waitWormCount = 0)
	{
		this.StartCoroutine(this.AddPointEnd(waitWormCount));
	}

	/// <summary>
	/// Waits 1.5 s for bonus flights; with worms still queued sends the worm in with one fewer,
	/// otherwise hands touch back.
	/// </summary>
	public IEnumerator AddPointEnd(int waitWormCount = 0)
	{
		yield return new WaitForSeconds(1.5f);

		if (waitWormCount > 0)
		{
			this.worm.SetActive(true);
			this.worm.GetComponent<WormCtrl>().MoveIn(false, waitWormCount - 1);
		}
		else
		{
			this.StartCoroutine(this.TouchAllow());
		}
	}

	/// <summary>
	/// Closes a move once the board has settled. After the tutorial: with no turns left, tries to
	/// turn combo progress or a FINGER card into a turn; after 0.3 s ages cards and pets; with a
	/// turn available resets timer and rate, reopens input, advances the year and saves; otherwise
	/// shows the end text and after 2 s offers one more turn by ad (cooldown done, ads on, year 3
	/// or more) or pays out. During the tutorial CheckTutorial decides instead.
	/// </summary>
	private IEnumerator TouchAllow()
	{
		if (this.tutorialStep >= 3)
		{
			if (this.turnCount.Get() == 0)
			{
				this.CheckAddTurnCount();
			}

			yield return new WaitForSeconds(0.3f);

			// Card lives and pet hunger tick once per finished move, before the next turn opens.
			this.CheckCardLife();
			this.SubPetFeed();

			if (this.turnCount.Get() > 0)
			{
				this.TimerReset();
				this.SetChanceRate();
				this.isTouchAllow = true;
				this.StartCoroutine(this.comboTextAction());
				this.CheckAddYear();
				this.SavePuzzle();
			}
			else
			{
				SoundMgr.instance.PlaySound(SoundMgr.instance.s_end);

				this.growEndText.gameObject.SetActive(true);
				this.growEndText.gameObject.GetComponent<TextCtrl>().ScaleUp(2);
				yield return new WaitForSeconds(2);

				bool isShowOneMorePop = false;

				if (this.adOneMoreTime == 0 && DataMgr.instance.isAdOn && this.year.Get() >= 3)
				{
					isShowOneMorePop = true;
				}

				if (isShowOneMorePop)
				{
					this.ShowOneMore();
				}
				else
				{
					this.ObtainGinseng();
				}
			}
		}
		else
		{
			this.CheckTutorial();
		}

		// Repeat tracking and the debug shortcut reset at the end of every move, whichever branch
		// ran.
		this.lastAttrCount = 0;
		this.madeCount = 0;
		this.isRandomYearOK = true;
	}

	public void ObtainGinseng()
	{
		this.StartCoroutine(this.ObtainGinsengCoroutine());
	}

	/// <summary>
	/// Round payout sequence: MANSOUR cards are counted and removed, the plant vanishes in 20 dust
	/// puffs, the pot is drawn behind the character while the reward jumps out; after 1 s the
	/// reward is shown, after 3 s more the money is added, and 0.7 s later a new round starts.
	/// </summary>
	public IEnumerator ObtainGinsengCoroutine()
	{
		this.CheckCard();
		this.ginseng.SetActive(false);

		for (int i = 0; i < 20; i++)
		{
			this.GetObj("dust", this.pot.transform.position, this.cloudParent).GetComponent<DustCtrl>().Jump();
		}

		this.gorang.GetComponent<SpriteRenderer>().sortingOrder = 10;
		this.man.GetComponent<SpriteRenderer>().sortingOrder = 11;

		GinsengJump();

		yield return new WaitForSeconds(1f);

		this.ShowObtainGinseng();

		yield return new WaitForSeconds(3f); 
		this.GetMoney();

		yield return new WaitForSeconds(0.7f);
		this.ResetGame();
	}

	/// <summary>
	/// Handles a touch at screen point pos. The first hit on a block picks up that cell's gem,
	/// raises it above the mask, enlarges it and starts the timer. Later hits on another cell swap
	/// with that neighbour by moving the neighbour into the old cell and claiming the new one in
	/// _imgs. Touches off the board are ignored.
	/// </summary>
	private void CheckTouch(Vector3 pos)
	{
		Ray2D ray = new Ray2D(Camera.main.ScreenToWorldPoint(pos), Vector2.zero);
		RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction);

		if (hit.collider != null)
		{
			if (hit.collider.gameObject.name.Contains("Block"))
			{
				isRandomYearOK = false;
				this.isTouch = true;

				if (this.touchedBlock == null)
				{
					this.touchedBlock = hit.collider.transform.gameObject;
					this.selectedImg = this._imgs[Convert.ToInt32(this.touchedBlock.tag)];

					SpriteRenderer sr = this.selectedImg.GetComponent<SpriteRenderer>();
					sr.sortingOrder = 17;
					sr.maskInteraction = SpriteMaskInteraction.None;

					selectedImg.transform.localScale += new Vector3(0.5f, 0.5f, 0);

					GameObject box = this.selectedImg.GetComponent<AttrCtrl>().box;

					if (box != null)
					{
						box.GetComponent<SpriteRenderer>().sortingOrder = 16;
						box.GetComponentInChildren<ParticleSystemRenderer>().sortingOrder = 18;
					}

					this.StartCoroutine(this.DoTimer());
				}
				else
				{
					bool isPass = true;

					if (this.touchedBlock != hit.collider.transform.gameObject)
					{
						int touch = Convert.ToInt32(this.touchedBlock.tag);
						int curr = Convert.ToInt32(hit.collider.transform.gameObject.tag);

						// Orthogonal neighbour, ±1 or ±6. Leaving column 0 to the left or column 5
						// to the right would wrap into another row, so those steps are refused.
						if (curr == touch + 1 || curr == touch - 1 || curr == touch + GEMSIZE || curr == touch - GEMSIZE)
						{
							bool isException = false;

							if (touch % GEMSIZE == 0 && curr == touch - 1)
							{
								isException = true;
							}

							if (touch % GEMSIZE == 5 && curr == touch + 1)
							{
								isException = true;
							}

							if (!isException)
							{
								GameObject oCurr = this._imgs[curr];

								this.MoveAttr(oCurr, this.touchedBlock, 0.2f, false);

								this.touchedBlock = hit.collider.transform.gameObject;

								this.sb.Length = 0;
								this.sb.Append("Imgs_");
								this.sb.Append(this.touchedBlock.tag);
								this.selectedImg.name = this.sb.ToString();
								this._imgs[Convert.ToInt32(this.touchedBlock.tag)] = this.selectedImg;
							}
						}
						else if (curr == touch + 5 || curr == touch + 7)
						{
							bool isException = false;

							if (touch % GEMSIZE == 5)
							{
								isException = true;
							}

							if (touch % GEMSIZE == 0 && curr == touch + 5)
							{
								isException = true;
							}

							if (!isException)
							{
								curr = touch + GEMSIZE;

								GameObject oCurr = this._imgs[curr];

								this.MoveAttr(oCurr, this.touchedBlock, 0.2f, false);

								this.touchedBlock = this._blocks[curr];

								sb.Length = 0;
								sb.Append("Imgs_");
								sb.Append(this.touchedBlock.tag);
								this.selectedImg.name = this.sb.ToString();
								this._imgs[Convert.ToInt32(this.touchedBlock.tag)] = this.selectedImg;
							}
						}
						else if (curr == touch - 5 || curr == touch - 7)
						{
							bool isException = false;

							if (touch % GEMSIZE == 0)
							{
								isException = true;
							}

							if (touch % GEMSIZE == 5 && curr == touch - 5)
							{
								isException = true;
							}

							if (!isException)
							{
								curr = touch - GEMSIZE;

								GameObject oCurr = this._imgs[curr];

								this.MoveAttr(oCurr, this.touchedBlock, 0.2f, false);

								this.touchedBlock = this._blocks[curr];

								sb.Length = 0;
								sb.Append("Imgs_");
								sb.Append(this.touchedBlock.tag);
								this.selectedImg.name = this.sb.ToString();
								this._imgs[Convert.ToInt32(this.touchedBlock.tag)] = this.selectedImg;
							}
						}
						else
						{
							// A farther jump, such as a fast finger skipping cells, is ignored and
							// the gem does not follow this frame.
							isPass = false;
						}
					}

					// The gem follows the finger, and the timer cursor tracks it in canvas units
					// of 100 per world unit, offset by one unit.
					if (isPass)
					{
						if (this.selectedImg != null)
						{
							Vector3 worldPos = c.ScreenToWorldPoint(pos);
							this.selectedImg.transform.position = new Vector3(worldPos.x, worldPos.y, 0);

							if (!this.timerCursor.activeSelf)
							{
								this.timerCursor.SetActive(true);
							}

							this.timerCursorTr.anchoredPosition = new Vector2((worldPos.x + 1) * 100, (worldPos.y + 1) * 100);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Ends the drag: snaps the gem to its final cell, restores sorting and mask, undoes the 0.5
	/// enlargement, and if a swap happened starts resolving the board and spends a turn.
	/// </summary>
	private void EndTouch()
	{
		this.isTouch = false;

		if (this.touchedBlock != null)
		{
			if (this.selectedImg != null)
			{
				this.selectedImg.transform.position = this.touchedBlock.transform.position;

				SpriteRenderer sr = this.selectedImg.GetComponent<SpriteRenderer>();
				sr.sortingOrder = 9;

				GameObject box = this.selectedImg.GetComponent<AttrCtrl>().box;

				if (box != null)
				{
					box.GetComponent<SpriteRenderer>().sortingOrder = 8;
					box.GetComponentInChildren<ParticleSystemRenderer>().sortingOrder = 10;
				}

				sr.maskInteraction = SpriteMaskInteraction.VisibleInsideMask;
				selectedImg.transform.localScale -= new Vector3(0.5f, 0.5f, 0);
			}

			this.touchedBlock = null;
		}

		if (this.isMoveAttr)
		{
			this.isMoveAttr = false;
			// A new resolve restarts combo numbering and the hit count.
			this.obtainAttrCount = 0;
			this.hitCount = 0;
			this.StartCoroutine(this.CheckAttrAndLockTouch());

			this.SubTurn();
		}

		if (this.timerCursor.activeSelf)
		{
			this.timerCursor.SetActive(false);
		}
	}

	/// <summary>
	/// The resolve loop: closes input, waits briefly, then takes one matched group at a time and
	/// waits for its flights (1.3 s plus the stagger) until none is left; runs gravity passes
	/// dropTime apart until nothing falls; then DropNewAttr refills and either comes back here or
	/// ends the move. The saved year reads 0 while this runs; SavePuzzle writes the real one when
	/// the next turn opens.
	/// </summary>
	private IEnumerator CheckAttrAndLockTouch()
	{
		if (this.tutorialFinger.activeSelf)
		{
			this.tutorialFinger.GetComponent<TutorialFingerCtrl>().Remove();
		}

		this.user.SaveYear(0);

		this.isTouchAllow = false;

		yield return new WaitForSeconds(0.05f);

		while (this.CheckAttr())
		{
			yield return new WaitForSeconds(this.flyWaitTime + this.flyAddtime);
		}

		this.isFirstDrop = true;

		while (this.CheckHole())
		{
			yield return new WaitForSeconds(dropTime);
		}

		this.StartCoroutine(this.DropNewAttr());
	}

	/// <summary>
	/// Per frame: the back key closes the topmost popup, touches drive dragging while input is
	/// allowed and no panel or popup is open, the speech bubble follows the character, and a
	/// pending ad reward is applied.
	/// </summary>
	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (!this.isNoBackKey)
			{
				this.closePopup();
			}
		}

		if (this.isTouchAllow && !this.isBottomPanelShow && !this.tutorialPanel.activeSelf)
		{
			// Only the first finger counts: Began picks up, Ended drops, any other phase continues
			// the drag.
			if (Input.touchCount > 0)
			{
				Vector3 touchPos = Input.GetTouch(0).position;
				if (Input.GetTouch(0).phase == TouchPhase.Began)
				{
					this.CheckTouch(touchPos);
				}
				else if (this.isTouch)
				{
					if(Input.GetTouch(0).phase == TouchPhase.Ended)
					{
						this.EndTouch();
					}
					else
					{
						this.CheckTouch(touchPos);
					}
				}

			}
		}

		if (manTalk.activeSelf)
		{
			manTalkTr.anchoredPosition = new Vector2(man.transform.position.x * 100, manTalkTr.anchoredPosition.y);
		}

		// Reads and clears the pending reward before acting, so each reward runs once.
		if (this.waitAdRewardType != AD_TYPE.NONE)
		{
			AD_TYPE type = this.waitAdRewardType;
			this.waitAdRewardType = AD_TYPE.NONE;

			switch (type)
			{
				case AD_TYPE.CONSTRUCT_VIDEO:
					this.user.CutHouseConstructTime();
					DataMgr.instance.SaveUserData();
					break;

				case AD_TYPE.CONSTRUCT_ITEM_VIDEO:
					this.user.ConstructItemCompleteNow();
					DataMgr.instance.SaveUserData();
					break;

				case AD_TYPE.MATERIAL_VIDEO:
				{
					SoundMgr.instance.PlaySound(SoundMgr.instance.s_chest);

					StringBuilder _sb = new StringBuilder();

					if (this.rewardMaterial == MATERIAL_TYPE.FOOD)
					{
						this.user.AddFood(5, true);

						_sb.Append("ad_petfood");
					}
					else
					{
						this.user.AddMaterialCount(this.rewardMaterial, 5, true);

						switch (this.rewardMaterial)
						{
							case MATERIAL_TYPE.WOOD:
								_sb.Append("ad_material_wood");
								break;
							case MATERIAL_TYPE.STONE:
								_sb.Append("ad_material_stone");
								break;
							case MATERIAL_TYPE.METAL:
								_sb.Append("ad_material_metal");
								break;
						}
					}

					DataMgr.instance.SaveUserData();
					// One material ad is taken from the stock that RefreshTimes refills up to
					// three.
					this.adMaterialCount--;
					this.user.SetAdMaterialCount(this.adMaterialCount);
					this.ShowTutorial(100);

					// Per-reward use counters in PlayerPrefs send a retention event at 1, 3, 5,
					// 10, 15, 20 and 25 uses and a "30over" one at exactly 30.
					int savedCount = PlayerPrefs.GetInt(_sb.ToString());
					savedCount++;
					PlayerPrefs.SetInt(_sb.ToString(), savedCount);
					if (savedCount == 1 || savedCount == 3 || savedCount == 5 || savedCount == 10 || savedCount == 15 || savedCount == 20 || savedCount == 25)
					{
						_sb.Append(" ");
						_sb.Append(savedCount.ToString());

						AdbrixMgr.instance.Adbrix_retention(_sb.ToString());
					}
					else if (savedCount == 30)
					{
						_sb.Append(" 30over");
						
						AdbrixMgr.instance.Adbrix_retention(_sb.ToString());
					}
				}
					break;

				case AD_TYPE.ONEMORE_VIDEO:
						// isExtraDrag is set just before the CheckAddYear call below, so that call
						// consumes it and this bonus turn does not advance the year.
						this.isExtraDrag = true;

						int turn = this.turnCount.Get();
						turn++;

						this.turnCount.Set(turn);

						this.oneMoreText.text = DataMgr.instance.GetLocalText("oneMore");
						this.oneMoreText.GetComponent<TextCtrl>().MoveIn();

						this.TimerReset();
						this.SetChanceRate();
						this.isTouchAllow = true;

						this.CheckAddYear();

						this.SavePuzzle();
					break;

				case AD_TYPE.SUPER_WORM_VIDEO:
						// Super worm by ad: three turns, and this option stays unavailable for the
						// next 10 finished moves.
						this.user.SetAdSuperWormReuseTurn(10);

						this.SetSuperWorm(3);
						this.isUseAdSuperWorm = true;
						DataMgr.instance.user.SetDict("isUseAdSuperWorm", 1);

						StringBuilder _sb2 = new StringBuilder();
						_sb2.Append("ad_item_superworm");
						int swCount = PlayerPrefs.GetInt(_sb2.ToString());
						swCount++;
						PlayerPrefs.SetInt(_sb2.ToString(), swCount);
						if (swCount == 1 || swCount == 3 || swCount == 5 || swCount == 10 || swCount == 15 || swCount == 20 || swCount == 25)
						{
							_sb2.Append(" ");
							_sb2.Append(swCount.ToString());
							AdbrixMgr.instance.Adbrix_retention(_sb2.ToString());
						}
						else if (swCount == 30)
						{
							_sb2.Append(" 30over");
							AdbrixMgr.instance.Adbrix_retention(_sb2.ToString());
						}
					break;

				case AD_TYPE.AUTO_FEED_VIDEO:
					this.SetAutoFeed(BANNER_TYPE.AUTO_FEED_AD, false);
					StringBuilder _sb3 = new StringBuilder();
					_sb3.Append("ad_petautofood");
					int autoCount = PlayerPrefs.GetInt(_sb3.ToString());
					autoCount++;
					PlayerPrefs.SetInt(_sb3.ToString(), autoCount);
					if (autoCount == 1 || autoCount == 3 || autoCount == 5 || autoCount == 10 || autoCount == 15 || autoCount == 20 || autoCount == 25)
					{
						_sb3.Append(" ");
						_sb3.Append(autoCount.ToString());
						AdbrixMgr.instance.Adbrix_retention(_sb3.ToString());
					}
					else if (autoCount == 30)
					{
						_sb3.Append(" 30over");
						AdbrixMgr.instance.Adbrix_retention(_sb3.ToString());
					}
					break;

				case AD_TYPE.HINT_VIDEO:
					this.user.SetOpenHint(this.openHintGinsengID, 1);
					if (this.isBottomPanelShow)
					{
					this.bottomPanelCtrl.RefreshPanel();
					}
					break;

				// Declining the one-more offer pays out the round; this is the one case that does
				// not stamp an ad time.
				case AD_TYPE.ONEMORE_VIDEO_CANCEL:
					this.ObtainGinseng();
					break;
			}

			if (type != AD_TYPE.ONEMORE_VIDEO_CANCEL)
			{
				DataMgr.instance.user.SetAdTime(type);
			}
		}
	}

	/// <summary>
	/// Adds turn super worm turns. The first activation takes a green-tinted WORM card from the
	/// pool and shows it in slot 4; while one is running the existing card is shown again. The
	/// total is saved and counted for the round.
	/// </summary>
	public void SetSuperWorm(int turn)
	{
		this.superWormBtn.SetActive(false);

		if (this.superWormTurn.Get() == 0)
		{
			sb.Length = 0;
			sb.Append("c_");
			sb.Append(CARD_TYPE.WORM.ToString().ToLower());

			GameObject go = this.GetObj(sb.ToString(), this.superWormBtnPos2.transform.position, this.imgs);
			go.GetComponent<SpriteRenderer>().color = new Color32(0, 255, 1, 255);

			this.superWormCard = go;

			this.StartCoroutine(go.GetComponent<CardCtrl>().DelayAndShow(4, true));
		}
		else
		{
			this.StartCoroutine(this.superWormCard.GetComponent<CardCtrl>().DelayAndShow(4, true));
		}

		this.superWormTurn.Add(turn);
		this.user.SetSuperWormTurn(this.superWormTurn.Get());
		this.user.Add1GameCount(ONEGAME_COUNT_TYPE.SUPER_WORM);

		DataMgr.instance.SaveUserData();
	}

	/// <summary>
	/// Starts auto-feeding for the given duration in minutes (5 for the ad, 1,440 a day, 10,080 a
	/// week, 43,200 for 30 days) and feeds every pet at 0 or below right away. Super feed sets feed
	/// to wturn + level + 1000 (wturn 10 at level 2 gives 1012); normal feed sets turn + level.
	/// Pets at -5 or below also count as revived.
	/// </summary>
	public void SetAutoFeed(BANNER_TYPE type, bool isNeedGetTime = true)
	{
		bool isSuper = false;
		int min = 0;

		switch (type)
		{
			case BANNER_TYPE.AUTO_FEED_AD:
				min = 5;
				isSuper = false;
				break;

			case BANNER_TYPE.AUTO_FEED_DAY:
				min = 60 * 24;
				isSuper = false;
				break;

			case BANNER_TYPE.AUTO_FEED_WEEK:
				min = 60 * 24 * 7;
				isSuper = false;
				break;

			case BANNER_TYPE.AUTO_FEED_MONTH:
				min = 60 * 24 * 30;
				isSuper = false;
				break;

			case BANNER_TYPE.AUTO_FEED_DAY_SUPER:
				min = 60 * 24;
				isSuper = true;
				break;

			case BANNER_TYPE.AUTO_FEED_WEEK_SUPER:
				min = 60 * 24 * 7;
				isSuper = true;
				break;

			case BANNER_TYPE.AUTO_FEED_MONTH_SUPER:
				min = 60 * 24 * 30;
				isSuper = true;
				break;
		}

		List<PetInfo> _petDatas = DataMgr.instance._petData;

		for (int i = 0; i < _petDatas.Count; i++)
		{
			if (this.user.IsHavePet(_petDatas[i].id))
			{
				int feed = this.user.GetPetFeed(_petDatas[i].id);

				if (feed <= 0)
				{
					int lv = DataMgr.instance.user.GetPetLv(_petDatas[i].id);

					if (isSuper)
					{
						if (feed <= -5)
						{
							DataMgr.instance.CheckQuestComplete(QUEST_TYPE.REVIVE_PET, new IVal(_petDatas[i].id));
							DataMgr.instance.CheckQuestComplete(QUEST_TYPE.FEED_SUPER, new IVal(_petDatas[i].id));
						}
						else
						{
							DataMgr.instance.CheckQuestComplete(QUEST_TYPE.FEED_SUPER, new IVal(_petDatas[i].id));
						}

						SoundMgr.instance.PlaySoundRepeat(SoundMgr.instance.s_food, 3, 0.3f);
						SoundMgr.instance.PlaySound(SoundMgr.instance.s_superFood);
						DataMgr.instance.user.SetPetFeed(_petDatas[i].id, _petDatas[i].wturn.Get() + lv + 1000);
					}

					else
					{
						if (feed <= -5)
						{
							DataMgr.instance.CheckQuestComplete(QUEST_TYPE.REVIVE_PET, new IVal(_petDatas[i].id));
							DataMgr.instance.CheckQuestComplete(QUEST_TYPE.FEED_NORMAL, new IVal(_petDatas[i].id));
						}
						else
						{
							DataMgr.instance.CheckQuestComplete(QUEST_TYPE.FEED_NORMAL, new IVal(_petDatas[i].id));
						}

						SoundMgr.instance.PlaySoundRepeat(SoundMgr.instance.s_food, 3, 0.3f);
						DataMgr.instance.user.SetPetFeed(_petDatas[i].id, _petDatas[i].turn.Get() + lv);
					}
				}
			}
		}

		this.user.SetAutoFeed(min, isSuper);

		// The ad reward path passes false and skips the save and countdown recompute here.
		if (isNeedGetTime)
		{
			DataMgr.instance.SaveUserData();
			this.GetTimes();
		}
	}

	/// <summary>
	/// Spends a turn, never below zero, and counts it as used.
	/// </summary>
	private void SubTurn()
	{
		int turn = this.turnCount.Get();

		turn--;

		if (turn <= 0)
		{
			turn = 0;
		}

		this.turnCount.Set(turn);

		this.usedTurnCount.Add(1);
	}

	/// <summary>
	/// Ages the plant one year after each completed turn: year 4 becomes 5, the requirement becomes
	/// 8, the old year flies off on paper2, the pot grows by 0.2 and the character speaks. A
	/// pending bonus turn (isExtraDrag) is consumed instead and the year stays.
	/// </summary>
	private void CheckAddYear()
	{
		if (this.isExtraDrag)
		{
			this.isExtraDrag = false;
			return;
		}

		int usedTurn = this.usedTurnCount.Get();
		int year = this.year.Get();

		if (usedTurn > 0)
		{
			SoundMgr.instance.PlaySound(SoundMgr.instance.s_grow);

			year++;
			this.year.Set(year);

			this.comboMax.Set(year + 3);

			this.RefreshComboBar();

			this.ShowPaperAction(year - 1);

			Hashtable ht = new Hashtable();
			ht.Add("scale", this.pot.transform.localScale + new Vector3(0.2f, 0.2f, 0));
			ht.Add("time", 0.5f);
			ht.Add("easetype", iTween.EaseType.easeOutBounce);
			iTween.ScaleTo(pot, ht);

			this.StartCoroutine(this.ShowManTalk());
		}

		this.sb.Length = 0;

		this.paper.GetComponentInChildren<Text>().text = year.ToString();
	}

	/// <summary>
	/// Animates a copy of the year card showing the previous year from paper2Pos to paper2Pos2 over
	/// 0.3 s, then hides it.
	/// </summary>
	private void ShowPaperAction(int y)
	{
		this.paper2.SetActive(true);
		this.paper2.GetComponent<RectTransform>().anchoredPosition = this.paper2Pos.GetComponent<RectTransform>().anchoredPosition;

		this.paper2.GetComponentInChildren<Text>().text = y.ToString();

		iTween.ValueTo(paper2, iTween.Hash("from", paper2.GetComponent<RectTransform>().anchoredPosition,
		                                         "to", paper2Pos2.GetComponent<RectTransform>().anchoredPosition,
		                                         "time", 0.3f,
		                                         "onupdatetarget", this.gameObject,
		                                         "onupdate", "MovePaper",
		                                         "onComplete", "InactivePaper",
		                                         "onCompleteTarget", this.gameObject,
		                                         "easetype", iTween.EaseType.easeInQuart
		                                         ));
	}

	/// <summary>
	/// iTween calls this through its string name each update; renaming it breaks the animation with
	/// no compile error, as for every method named in an onupdate or onComplete entry in this
	/// class.
	/// </summary>
	public void MovePaper(Vector2 position)
	{
		this.paper2.GetComponent<RectTransform>().anchoredPosition = position;
	}

	public void InactivePaper()
	{
		this.paper2.SetActive(false);
	}

	/// <summary>
	/// Slides the bar mask to show comboCount against three times the requirement, clamped to full:
	/// combo 6 with max 4 gives 6 / 12 = 0.5 and places the mask at -barMaskWidth / 2. The label
	/// shows combo/max, and isIncrease adds the pulse and blink.
	/// </summary>
	private void RefreshComboBar(bool isIncrease = false)
	{
		int comboCount = this.comboCount.Get();
		int max = this.comboMax.Get();

		float per = ((float)comboCount / (max * 3));

		if (per > 1)
		{
			per = 1;
		}

		Vector3 pos = new Vector3(per * this.barMaskWidth - this.barMaskWidth, barMask.transform.localPosition.y, barMask.transform.localPosition.z);
		Vector3 diff = pos - barMask.transform.localPosition;
		
		Hashtable ht = new Hashtable();
		ht.Add("amount", diff);
		ht.Add("time", 0.3f);
		ht.Add("easeType", iTween.EaseType.linear);
		iTween.MoveBy(barMask, ht);

		this.sb.Length = 0;
		this.sb.Append(comboCount.ToString());
		this.sb.Append("/");
		this.sb.Append(max.ToString());

		this.comboBarText.text = this.sb.ToString();

		if (isIncrease)
		{
			if (!this.isComboTextAction)
			{
				this.StartCoroutine(comboTextAction());
			}

			if (!this.isBarBlink)
			{
				this.StartCoroutine(this.BarBlink());
			}
		}
	}

	/// <summary>
	/// Starts a highlight flash unless one is already running.
	/// </summary>
	public void DoBarBlink()
	{
		if (this.isBarBlink)
		{
			return;
		}

		this.StartCoroutine(this.BarBlink());
	}

	/// <summary>
	/// Flashes the highlight sprite three times, 0.01 s per state, and ends on the normal sprite.
	/// </summary>
	public IEnumerator BarBlink()
	{
		this.isBarBlink = true;
		this.barSr.sprite = this.barSp2;
		yield return new WaitForSeconds(0.01f);
		this.barSr.sprite = this.barSp;
		yield return new WaitForSeconds(0.01f);

		this.barSr.sprite = this.barSp2;
		yield return new WaitForSeconds(0.01f);
		this.barSr.sprite = this.barSp;
		yield return new WaitForSeconds(0.01f);
		this.barSr.sprite = this.barSp2;
		yield return new WaitForSeconds(0.01f);
		this.barSr.sprite = this.barSp;

		this.isBarBlink = false;
	}

	/// <summary>
	/// Pulses the combo label three times, 0.4 s apart.
	/// </summary>
	public IEnumerator comboTextAction()
	{
		this.isComboTextAction = true;

		for (int i = 0; i < 3; i++)
		{
			this.comboTextScale1();
			yield return new WaitForSeconds(0.4f);
		}

		this.isComboTextAction = false;
	}

	/// <summary>
	/// Grows the label to 1.3 in white; comboTextScale2 returns it to normal size in yellow.
	/// </summary>
	private void comboTextScale1()
	{
		Hashtable ht = new Hashtable();
		ht.Add("scale", new Vector3(1.3f, 1.3f, 1));
		ht.Add("time", 0.2f);
		ht.Add("onComplete", "comboTextScale2");
		ht.Add("onCompleteTarget", this.gameObject);

		iTween.ScaleTo(this.comboBarText.gameObject, ht);

		this.comboBarText.color = new Color32(255, 255, 255, 255);
	}

	private void comboTextScale2()
	{
		Hashtable ht = new Hashtable();
		ht.Add("scale", new Vector3(1, 1, 1));
		ht.Add("time", 0.2f);
		ht.Add("onCompleteTarget", this.gameObject);

		iTween.ScaleTo(this.comboBarText.gameObject, ht);

		this.comboBarText.color = new Color32(255, 248, 19, 255);
	}

	/// <summary>
	/// One combo per credited gem.
	/// </summary>
	private void AddComboCount()
	{
		int comboCount = this.comboCount.Get();

		comboCount++;
		this.comboCount.Set(comboCount);
	}

	/// <summary>
	/// Called when turns hit zero. With combo progress at or above the requirement it buys one turn
	/// and keeps the rest: combo 10 with max 8 leaves combo 2 and one turn. Otherwise the first
	/// FINGER card grants one turn, is removed, and sets isExtraDrag so that turn does not age the
	/// plant.
	/// </summary>
	private void CheckAddTurnCount()
	{
		int comboCount = this.comboCount.Get();
		int max = this.comboMax.Get();

		if (comboCount >= max)
		{
			comboCount -= max;

			int turn = this.turnCount.Get();
			turn++;

			this.turnCount.Set(turn);
			this.comboCount.Set(comboCount);
		}
		else
		{
			for (int i = 0; i < this._card.Count; i++)
			{
				CARD_TYPE type = (CARD_TYPE)this._card[i].Get();

				if (type == CARD_TYPE.FINGER)
				{
					if (!this.isExtraDrag)
					{
						this.isExtraDrag = true;

						int turn = this.turnCount.Get();
						turn++;

						this.turnCount.Set(turn);

						this._card[i].Set((int)CARD_TYPE.NONE);
						this._cardObj[i].GetComponent<CardCtrl>().RemoveCard();
						this._cardLife[i].Set(0);

						this.oneMoreText.text = DataMgr.instance.GetLocalText("oneMore");
						this.oneMoreText.GetComponent<TextCtrl>().MoveIn();
					}
				}
			}
		}
	}

	/// <summary>
	/// Shows tenths as seconds with one decimal: 50 becomes 5.0 by inserting a point before the
	/// last digit, 7 becomes 0.7 by prefixing. Fill is timerTime / timerMax.
	/// </summary>
	private void RefreshTimerBar()
	{
		int timerTime = this.timerTime.Get();
		int max = this.timerMax;

		float per = (float)timerTime / (float)max;

		this.timerBar.fillAmount = per;
		string str = timerTime.ToString();
		int length = str.Length;

		if (length == 1)
		{
			str = str.Insert(0, "0.");
		}
		else
		{
			str = str.Insert(length - 1, ".");
		}

		this.countText.text = str;
		this.timerCursorBar.fillAmount = per;
		this.timerCursorText.text = str;
	}

	/// <summary>
	/// While the finger is down, removes one tenth every timerInterval seconds: 50 ticks last 5 s
	/// at 0.1 and 10 s with one SLOW card. Reaching zero ends the drag and counts it as a move even
	/// without a swap.
	/// </summary>
	private IEnumerator DoTimer()
	{
		while (this.isTouch)
		{
			this.isTouchStart = true;

			yield return new WaitForSeconds(this.timerInterval);

			int val = this.timerTime.Get();

			if (val > 0)
			{
				val--;

				if (val <= 0 && this.isTouch)
				{
					this.isMoveAttr = true;
					this.EndTouch();
				}

				this.timerTime.Set(val);
				this.RefreshTimerBar();
			}
		}
	}

	/// <summary>
	/// Refills to 50 tenths plus the user's bonus and makes that the bar's full length.
	/// </summary>
	public void TimerReset()
	{
		this.timerTime.Set(50 + user.GetAddTime());
		this.timerMax = timerTime.Get();
		this.RefreshTimerBar();
	}

	public void SetChanceRate()
	{
		int val = this.user.GetChanceRate();
		this.chanceRate.Set(val);
	}

	/// <summary>
	/// Toggles the side menu, sliding it to menuPos2 when opening and back to menuPos1 when closing
	/// over 0.2 s, swapping the button text and redrawing the notice dots for the new state.
	/// </summary>
	public void ShowMenu()
	{
		if (!this.isMenuShow)
		{
			SoundMgr.instance.PlaySound(SoundMgr.instance.s_click);

			this.isMenuShow = true;
			iTween.ValueTo(menu, iTween.Hash("from", menu.GetComponent<RectTransform>().anchoredPosition,
			                                 "to", menuPos2.GetComponent<RectTransform>().anchoredPosition,
			                                 "time", 0.2f,
			                                 "easetype", iTween.EaseType.easeOutQuart,
			                                 "onupdatetarget", this.gameObject,
			                                 "onupdate", "MoveMenu"
			                                 ));

			menuText.text = DataMgr.instance.GetLocalText("close");
		}
		else
		{
			this.isMenuShow = false;
			
			iTween.ValueTo(menu, iTween.Hash("from", menu.GetComponent<RectTransform>().anchoredPosition,
			                                 "to", menuPos1.GetComponent<RectTransform>().anchoredPosition,
			                                 "time", 0.2f,
			                                 "easetype", iTween.EaseType.easeInQuart,
			                                 "onupdatetarget", this.gameObject,
			                                 "onupdate", "MoveMenu"
			                                 ));

			menuText.text = DataMgr.instance.GetLocalText("T_menu");
		}

		this.CheckMenuNotice();
	}

	public void MoveMenu(Vector2 position)
	{
		this.menu.GetComponent<RectTransform>().anchoredPosition = position;
	}

	/// <summary>
	/// Four-step wobble: grow 0.05, back, grow, back, each 0.05 s, chained through iTween
	/// callbacks. isPotShake blocks overlapping wobbles until the last step starts.
	/// </summary>
	public void PotShake()
	{
		if (this.isPotShake)
		{
			return;
		}

		this.isPotShake = true;

		this.potScale = new Vector3(this.pot.transform.localScale.x, this.pot.transform.localScale.y, this.pot.transform.localScale.z);
		// The compound assignment enlarges the pot at once and also keeps that enlarged scale as
		// the grow target.
		this.potScale2 = this.pot.transform.localScale += new Vector3(0.05f, 0.05f, 0);

		Hashtable ht = new Hashtable();
		ht.Add("scale", this.potScale2);
		ht.Add("time", 0.05f);
		ht.Add("onComplete", "PotShake2");
		ht.Add("onCompleteTarget", this.gameObject);
		iTween.ScaleTo(pot, ht);
	}
	
	private void PotShake2()
	{
		Hashtable ht = new Hashtable();
		ht.Add("scale", this.potScale);
		ht.Add("time", 0.05f);
		ht.Add("onComplete", "PotShake3");
		ht.Add("onCompleteTarget", this.gameObject);
		iTween.ScaleTo(pot, ht);
	}
	
	private void PotShake3()
	{
		Hashtable ht = new Hashtable();
		ht.Add("scale", this.potScale2);
		ht.Add("time", 0.05f);
		ht.Add("onComplete", "PotShake4");
		ht.Add("onCompleteTarget", this.gameObject);
		iTween.ScaleTo(pot, ht);
	}

	private void PotShake4()
	{
		this.isPotShake = false;

		Hashtable ht = new Hashtable();
		ht.Add("scale", this.potScale);
		ht.Add("time", 0.05f);
		iTween.ScaleTo(pot, ht);
	}

	/// <summary>
	/// Floats a +value in green or -value in red next to a UI text.
	/// </summary>
	public void ShowDiff(Text target, string val, bool isPlus)
	{
		GameObject go = this.GetDiff(target.gameObject);

		Text txt = go.GetComponent<Text>();

		this.sb.Length = 0;

		if (isPlus)
		{
			this.sb.Append("+");
			txt.color = new Color32(45, 236, 38, 255);
		}
		else
		{
			this.sb.Append("-");
			txt.color = new Color32(236, 38, 67, 255);
		}

		this.sb.Append(val);

		txt.text = this.sb.ToString();

		go.GetComponent<MoneyDiffCtrl>().Show(target);
	}

	/// <summary>
	/// Pays the round's reward and, unless the review prompt is shown instead, advances tutorial
	/// steps 5, 7, 9 and 11; step 9 only once the money covers the second house's cost. Each
	/// advance holds back the start banner until the popup closes.
	/// </summary>
	private void GetMoney()
	{
		DataMgr.instance.CheckQuestComplete(QUEST_TYPE.SALES_TOTAL, this.obtainMoney);

		this.user.AddMoney(this.obtainMoney);

		if (!this.IsShowGoReview())
		{
			if (this.tutorialStep == 9)
			{
				if (!DataMgr.instance._houseData[1].cost.BiggerThan(this.user.money))
				{
					this.tutorialStep++;
					this.user.SetTutorialStep(this.tutorialStep);
					this.isWaitShowStart = true;
					this.ShowTutorial(40);
				}
			}
			else if (this.tutorialStep == 7)
			{
				this.tutorialStep++;
				this.user.SetTutorialStep(this.tutorialStep);
				this.isWaitShowStart = true;
				this.ShowTutorial(44);
			}
			else if (this.tutorialStep == 11)
			{
				this.tutorialStep++;
				this.user.SetTutorialStep(this.tutorialStep);
				this.isWaitShowStart = true;
				this.ShowTutorial(48);
			}
			else if (this.tutorialStep == 5)
			{
				this.tutorialStep++;
				this.user.SetTutorialStep(this.tutorialStep);
				this.isWaitShowStart = true;
				this.ShowTutorial(60);
			}
		}
	}

	/// <summary>
	/// Updates the money label and any open bottom panel.
	/// </summary>
	public void RefreshMoney()
	{
		this.moneyText.text = this.user.money.ToString();

		if (isBottomPanelShow)
		{
			this.bottomPanelCtrl.RefreshPanel();
		}
	}

	public void RefreshGold()
	{
		this.goldText.text = this.user.GetGold().ToString();

		if (isBottomPanelShow)
		{
			this.bottomPanelCtrl.RefreshPanel();
		}
	}

	/// <summary>
	/// Shows the review prompt exactly when the stored try count equals 10 and no review was
	/// recorded; returns whether it did.
	/// </summary>
	private bool IsShowGoReview()
	{
		if (this.isReview == 1)
		{
			return false;
		}

		this.sb.Length = 0;
		this.sb.Append(QUEST_TYPE.TRY_COUNT.ToString());
		this.sb.Append("_val");

		if (Convert.ToInt32(DataMgr.instance.user.GetIVal(this.sb.ToString()).ToNumberString()) == 10)
		{
			this.tutorialPanel.SetActive(true);
			this.tutorialPanel.GetComponent<tutorialCtrl>().ShowGoReview();
			return true;
		}
		return false;
	}

	#region Cloud
	
	/// <summary>
	/// Spawns a cloud at once and then every 0.3 to 6 s at the start point, raised between -0.5 and
	/// 1.5 units.
	/// </summary>
	private IEnumerator MakeCloud()
	{
		Vector3 pos = new Vector3(this.cloudStartPos.transform.position.x, this.cloudStartPos.transform.position.y + UnityEngine.Random.Range(-0.5f, 1.5f), 0);
		GetCloud(pos);
		
		while(true)
		{
			yield return new WaitForSeconds(UnityEngine.Random.Range(0.3f, 6f));
			pos = new Vector3(this.cloudStartPos.transform.position.x, this.cloudStartPos.transform.position.y + UnityEngine.Random.Range(-0.5f, 1.5f), 0);
			GetCloud(pos);
		}
	}
	
	/// <summary>
	/// Pooled cloud with a random width scale of 0.7 to 1 and height scale of 0.3 to 1, then set
	/// moving.
	/// </summary>
	private GameObject GetCloud(Vector3 pos)
	{
		GameObject o = this._cloudPool.Find(x => !x.activeSelf);
		
		if (o == null)
		{
			o = Instantiate(Resources.Load<GameObject>("cloud1"), pos, Quaternion.identity);
			o.transform.SetParent(this.cloudParent.transform);
			this._cloudPool.Add(o);
		}
		else
		{
			o.SetActive(true);
			o.transform.position = pos;
		}
		
		o.transform.localScale = new Vector3(UnityEngine.Random.Range(0.7f, 1f), UnityEngine.Random.Range(0.3f, 1f), 1);
		o.GetComponent<CloudCtrl>().Move();
		
		return o;
	}
	#endregion

	#region 진세 획득

	/// <summary>
	/// Chooses the round's reward and launches it. Certain years first try a hidden reward (ids
	/// from 10001): if already owned it returns with a 1 in 30 chance, otherwise only when that
	/// year's conditions on counts, pets, house and round counters hold, and a first hidden find
	/// doubles the payout later. Otherwise a normal reward is chosen from the table. isNewGinseng
	/// records whether the result is new.
	/// </summary>
	private void GinsengJump()
	{
		this.sb.Length = 0;

		int obtainYear = this.year.Get();
		this.isFirstHiddenObtain = false;

		bool hasGinseng = false;

		if (obtainYear == 5)
		{
			int id = 10001;

			if (DataMgr.instance.user.IsHaveGinseng(id))
			{
				if (UnityEngine.Random.Range(0, 30) == 0)
				{
					this.ginsengId = id;
					hasGinseng = true;
				}
			}
			else
			{
				// Year 5: exactly 32 gems in total, pet 1 owned with positive feed, and house id
				// 2.
				if (this._obtain[0].Get() + _obtain[1].Get() + _obtain[2].Get() + _obtain[3].Get() + _obtain[4].Get() == 32 && DataMgr.instance.user.IsHavePet(1))
				{
					int feed = DataMgr.instance.user.GetPetFeed(1);

					if (feed > 0 && DataMgr.instance.user.GetHouseId() == 2)
					{
						this.ginsengId = id;
						hasGinseng = true;
						this.isFirstHiddenObtain = true;
					}
				}
			}
		}
		else if (obtainYear == 4)
		{
			int id = 10002;

			if (DataMgr.instance.user.IsHaveGinseng(id))
			{
				if (UnityEngine.Random.Range(0, 30) == 0)
				{
					this.ginsengId = id;
					hasGinseng = true;
				}
			}
			else
			{
				// Year 4: exactly 21 gems, at least 12 of Attr_4, and a random card used this
				// round.
				if (this._obtain[0].Get() + _obtain[1].Get() + _obtain[2].Get() + _obtain[3].Get() + _obtain[4].Get() == 21 && DataMgr.instance.user.Get1GameCount(ONEGAME_COUNT_TYPE.USE_RANDOM_CARD) > 0 && this._obtain[3].Get() >= 12)
				{
					this.ginsengId = id;
					hasGinseng = true;
					this.isFirstHiddenObtain = true;
				}
			}
		}
		else if (obtainYear == 7)
		{
			int id = 10003;
			
			if (DataMgr.instance.user.IsHaveGinseng(id))
			{
				if (UnityEngine.Random.Range(0, 30) == 0)
				{
					this.ginsengId = id;
					hasGinseng = true;
				}
			}
			else
			{
				if (DataMgr.instance.user.IsHavePet(1))
				{
					int feed = DataMgr.instance.user.GetPetFeed(1);
					
					if (feed > 0 && DataMgr.instance.user.Get1GameCount(ONEGAME_COUNT_TYPE.MANSOUR) > 0 && this._obtain[0].Get() >= 21)
					{
						this.ginsengId = id;
						hasGinseng = true;
						this.isFirstHiddenObtain = true;
					}
				}
			}
		}
		else if (obtainYear == 8)
		{
			int id = 10004;

			if (DataMgr.instance.user.IsHaveGinseng(id))
			{
				if (UnityEngine.Random.Range(0, 30) == 0)
				{
					this.ginsengId = id;
					hasGinseng = true;
				}
			}
			else
			{
				if (DataMgr.instance.user.Get1GameCount(ONEGAME_COUNT_TYPE.GIYUK) >= 1 && DataMgr.instance.user.Get1GameCount(ONEGAME_COUNT_TYPE.NIEUN) >= 1 && DataMgr.instance.user.Get1GameCount(ONEGAME_COUNT_TYPE.DIGEUT) >= 1)
				{
					this.ginsengId = id;
					hasGinseng = true;
					this.isFirstHiddenObtain = true;
				}
			}
		}
		else if (obtainYear == 6)
		{
			int id = 10005;

			if (DataMgr.instance.user.IsHaveGinseng(id))
			{
				if (UnityEngine.Random.Range(0, 30) == 0)
				{
					this.ginsengId = id;
					hasGinseng = true;
				}
			}
			else
			{
				// Year 6: exactly 36 gems with at least 18 of Attr_1, plus at least one owned pet
				// and none above -5 feed.
				if (this._obtain[0].Get() + _obtain[1].Get() + _obtain[2].Get() + _obtain[3].Get() + _obtain[4].Get() == 36 && this._obtain[0].Get() >= 18)
				{
					int alivePetCount = 0;
					int petCount = 0;
					List<PetInfo> _pets = DataMgr.instance._petData;

					for (int i = 0; i < _pets.Count; i++)
					{
						if (DataMgr.instance.user.IsHavePet(_pets[i].id))
						{
							petCount++;
							int feed = DataMgr.instance.user.GetPetFeed(_pets[i].id);

							if(feed > -5)
							{
								alivePetCount++;
							}
						}
					}

					if (alivePetCount == 0 && petCount > 0)
					{
						this.ginsengId = id;
						hasGinseng = true;
						this.isFirstHiddenObtain = true;
					}
				}
			}
		}
		else if (obtainYear == 10)
		{
			int id = 10006;
			
			if (DataMgr.instance.user.IsHaveGinseng(id))
			{
				if (UnityEngine.Random.Range(0, 30) == 0)
				{
					this.ginsengId = id;
					hasGinseng = true;
				}
			}
			else
			{
				if (this._obtain[0].Get() + _obtain[1].Get() + _obtain[2].Get() + _obtain[3].Get() + _obtain[4].Get() == 77 && DataMgr.instance.user.Get1GameCount(ONEGAME_COUNT_TYPE.POO) >= 1 && this._obtain[1].Get() >= 35)
				{
					this.ginsengId = id;
					hasGinseng = true;
					this.isFirstHiddenObtain = true;
				}
			}
		}
		else if (obtainYear == 33)
		{
			int id = 10007;
			
			if (DataMgr.instance.user.IsHaveGinseng(id))
			{
				if (UnityEngine.Random.Range(0, 30) == 0)
				{
					this.ginsengId = id;
					hasGinseng = true;
				}
			}
			else
			{
				if (this._obtain[2].Get() >= 222 && DataMgr.instance.user.Get1GameCount(ONEGAME_COUNT_TYPE.SLOW) == 3 && DataMgr.instance.user.GetHouseId() == 10)
				{
					this.ginsengId = id;
					hasGinseng = true;
					this.isFirstHiddenObtain = true;
				}
			}
		}
		else if (obtainYear == 20)
		{
			int id = 10008;
			if (DataMgr.instance.user.IsHaveGinseng(id))
			{
				if (UnityEngine.Random.Range(0, 30) == 0)
				{
					this.ginsengId = id;
					hasGinseng = true;
				}
			}
			else
			{
				if (DataMgr.instance.user.IsHaveGinseng(15) && DataMgr.instance.user.Get1GameCount(ONEGAME_COUNT_TYPE.FINGER) >= 1 && DataMgr.instance.user.Get1GameCount(ONEGAME_COUNT_TYPE.ONE_LINE) == 11)
				{
					this.ginsengId = id;
					hasGinseng = true;
					this.isFirstHiddenObtain = true;
				}
			}
		}
		else if (obtainYear == 18)
		{
			int id = 10009;
			
			if (DataMgr.instance.user.IsHaveGinseng(id))
			{
				if (UnityEngine.Random.Range(0, 30) == 0)
				{
					this.ginsengId = id;
					hasGinseng = true;
				}
			}
			else
			{
				if (DataMgr.instance.user.Get1GameCount(ONEGAME_COUNT_TYPE.ATTR_3_COMBO_COUNT) >= 8 && DataMgr.instance.user.Get1GameCount(ONEGAME_COUNT_TYPE.SKULL) >= 1)
				{
					bool hasHungryPet = false;
					List<PetInfo> _pets = DataMgr.instance._petData;
					int petCount = 0;

					for (int i = 0; i < _pets.Count; i++)
					{
						// Once a hungry pet is found, the remaining pets are skipped.
						if (hasHungryPet)
						{
							continue;
						}

						if (DataMgr.instance.user.IsHavePet(_pets[i].id))
						{
							petCount++;
							int feed = DataMgr.instance.user.GetPetFeed(_pets[i].id);

							if (feed <= 0)
							{
								hasHungryPet = true;
							}
						}
					}

					if (!hasHungryPet && petCount > 0)
					{
						this.ginsengId = id;
						hasGinseng = true;
						this.isFirstHiddenObtain = true;
					}
				}
			}
		}
		else if (obtainYear == 17)
		{
			int id = 10010;

			if (DataMgr.instance.user.IsHaveGinseng(id))
			{
				if (UnityEngine.Random.Range(0, 30) == 0)
				{
					this.ginsengId = id;
					hasGinseng = true;
				}
			}
			else
			{
				// Year 17 requires owning every pet in the table.
				bool hasAllPet = true;
				List<PetInfo> _pets = DataMgr.instance._petData;

				for (int i = 0; i < _pets.Count; i++)
				{
					if (!DataMgr.instance.user.IsHavePet(_pets[i].id))
					{
						hasAllPet = false;
					}
				}

				if (hasAllPet && DataMgr.instance.user.Get1GameCount(ONEGAME_COUNT_TYPE.PLUS) == 12 && DataMgr.instance.user.Get1GameCount(ONEGAME_COUNT_TYPE.REVIVAL) >= 6)
				{
					this.ginsengId = id;
					hasGinseng = true;
					this.isFirstHiddenObtain = true;
				}
			}
		}

		if (!hasGinseng)
		{
			// Normal selection. Candidates are rewards valid for this year whose five minimums the
			// round meets and whose required item or house is owned and finished (a house also
			// needs no construction icon). When the table has a one-year-only entry for exactly
			// this year, only such entries are kept. Otherwise only candidates whose largest
			// requirement equals the highest among all candidates survive: with A needing 10 of
			// Attr_1 and B 20 of Attr_3, only B remains.
			List<GinsengInfo> _getList = new List<GinsengInfo>();

			int maxVal = 0;
			int oneYearOnlyYear = -1;

			for (int i = 0; i < DataMgr.instance._ginsengData.Count; i++)
			{
				GinsengInfo _info = DataMgr.instance._ginsengData[i];

				bool isYearOk = false;
				bool isListIn = false;

				if (_info.oy == 1)
				{
					if (_info.yearMin == obtainYear)
					{
						isYearOk = true;
						oneYearOnlyYear = obtainYear;
					}
				}
				else
				{
					if (_info.yearMin <= obtainYear && obtainYear <= _info.yearMax && _info.oy != 1)
					{
						isYearOk = true;
					}
				}

				if (isYearOk && _info.a1 <= this._obtain[0].Get() && _info.a2 <= this._obtain[1].Get() && _info.a3 <= this._obtain[2].Get() && _info.a4 <= this._obtain[3].Get() && _info.a5 <= this._obtain[4].Get())
				{
					// 건설 중인 하우스, 아이콘은 제외
					bool noBuildingRequired = true;
					bool isRequiredBuilt = false;

					if (_info.item > 0)
					{
						noBuildingRequired = false;

						if (DataMgr.instance.user.IsHaveItem(_info.item))
						{
							// An item counts unless it is the one still under construction with
							// time left.
							if (this.user.GetConstructionItem().Get() != _info.item || itemConstructTime == 0)
							{
								isRequiredBuilt = true;
							}
						}
					}

					if (_info.house > 0)
					{
						noBuildingRequired = false;

						if (DataMgr.instance.user.IsHaveHouse(_info.house))
						{
							if (this.user.GetConstructionHouse().Get() != _info.house || houseConstructTime == 0)
							{
								if (houseConstructIcon == null)
								{
									isRequiredBuilt = true;
								}
							}
						}
					}

					if (noBuildingRequired || isRequiredBuilt)
					{
						_getList.Add(_info);

						isListIn = true;
					}

					if (isListIn)
					{
						if (_info.a1 > maxVal)
						{
							maxVal = _info.a1;
						}

						if (_info.a2 > maxVal)
						{
							maxVal = _info.a2;
						}

						if (_info.a3 > maxVal)
						{
							maxVal = _info.a3;
						}

						if (_info.a4 > maxVal)
						{
							maxVal = _info.a4;
						}

						if (_info.a5 > maxVal)
						{
							maxVal = _info.a5;
						}
					}
				}
			}

			List<GinsengInfo> _findList = new List<GinsengInfo>();

			int lowID = 1000;

			for (int i = 0; i < _getList.Count; i++)
			{
				GinsengInfo _info = _getList[i];

				if (oneYearOnlyYear >= 0)
				{
					if (_info.oy == 1)
					{
						if (_info.yearMin == oneYearOnlyYear)
						{
							_findList.Add(_info);

							if (lowID > _info.id)
							{
								lowID = _info.id;
							}
						}
					}
				}
				else
				{
					if (_info.a1 >= maxVal || _info.a2 >= maxVal || _info.a3 >= maxVal || _info.a4 >= maxVal || _info.a5 >= maxVal)
					{
						_findList.Add(_info);

						if (lowID > _info.id)
						{
							lowID = _info.id;
						}
					}
				}
			}

			// From year 7 without a one-year entry, the list is padded to nine by walking down
			// from the lowest id found and adding each existing reward whose buildings are ready,
			// ignoring year and count limits; the walk stops at id 0.
			if (obtainYear >= 7 && oneYearOnlyYear == -1)
			{
				if (_findList.Count < 9)
				{
					while (_findList.Count < 9 && lowID > 0)
					{
						lowID--;

						GinsengInfo ginInfo = DataMgr.instance._ginsengData.Find(x => x.id == lowID);
						if (ginInfo != null)
						{
							bool noBuildingRequired = true;
							bool isRequiredBuilt = false;

							if (ginInfo.item > 0)
							{
								noBuildingRequired = false;

								if (DataMgr.instance.user.IsHaveItem(ginInfo.item))
								{
									if (this.user.GetConstructionItem().Get() != ginInfo.item || itemConstructTime == 0)
									{
										isRequiredBuilt = true;
									}
								}
							}

							if (ginInfo.house > 0)
							{
								noBuildingRequired = false;

								if (DataMgr.instance.user.IsHaveHouse(ginInfo.house))
								{
									if (this.user.GetConstructionHouse().Get() != ginInfo.house || houseConstructTime == 0)
									{
										if (houseConstructIcon == null)
										{
											isRequiredBuilt = true;
										}
									}
								}
							}

							if (noBuildingRequired || isRequiredBuilt)
							{
								_findList.Add(ginInfo);
							}
						}
					}
				}
			}

			// Uniform pick among the survivors.
			this.ginsengId = _findList[UnityEngine.Random.Range(0, _findList.Count)].id;
		}

		// Sprite resources are named ginseng followed by the id.
		this.sb.Append("ginseng");
		this.sb.Append(this.ginsengId.ToString());

		if (DataMgr.instance.user.IsHaveGinseng(ginsengId))
		{
			this.isNewGinseng = false;
		}
		else
		{
			this.isNewGinseng = true;
		}

		Sprite sp = Resources.Load<Sprite>(this.sb.ToString());

		this.flyGinsengObj.SetActive(true);
		this.flyGinsengObj.GetComponentInChildren<SpriteRenderer>().sprite = sp;

		this.flyGinsengObj.GetComponent<GinsengCtrl>().Jump();

		SoundMgr.instance.PlaySound(SoundMgr.instance.s_jump);
		SoundMgr.instance.PlaySound(SoundMgr.instance.s_jump2);
	}

	/// <summary>
	/// Shows the chosen reward and books it. obtainMoney starts from info.or, doubles once per
	/// MANSOUR card counted at round end (two cards give xVal 4 and four times the amount) and
	/// doubles again for a first hidden find; the card count is then reset. Records high counts,
	/// ownership, collection entry, best records, analytics and the cumulative year score.
	/// </summary>
	private void ShowObtainGinseng()
	{
		GinsengInfo info = null;

		// Ids below 10000 come from the normal table, the rest from the hidden table.
		if (this.ginsengId < 10000)
		{
			info = DataMgr.instance._ginsengData.Find(x => x.id == this.ginsengId);
		}
		else
		{
			info = DataMgr.instance._hiddenData.Find(x => x.id == this.ginsengId);
		}

		this.obtainMoney.Set(info.or);
		// oriObtainMoney keeps the amount before multipliers.
		this.oriObtainMoney.Set(this.obtainMoney);

		for (int i = 0; i < this.card_2x; i++)
		{
			if (i == 0)
			{
				this.xVal = 2;
			}
			else
			{
				this.xVal = this.xVal * 2;
			}

			this.obtainMoney = this.obtainMoney.Mul(new IVal(2));
		}

		if (this.isFirstHiddenObtain)
		{
			this.obtainMoney = this.obtainMoney.Mul(new IVal(2));
		}

		this.card_2x = 0;

		this.ginsengImg.SetActive(true);
		this.sb.Length = 0;
		this.sb.Append("ginseng");
		this.sb.Append(this.ginsengId.ToString());
		Sprite sp = Resources.Load<Sprite>(this.sb.ToString());

		this.ginsengImg.GetComponent<Image>().sprite = sp;

		this.ginsengImg.GetComponent<GinsengCtrl>().MoveDown();

		this.user.SetHighAttr(this._obtain);
		DataMgr.instance.CheckQuestComplete(QUEST_TYPE.OBTAIN_ATTR);

		int obtainYear = this.year.Get();

		this.user.AddGinseng(this.ginsengId);
		this.user.SetCollectionInfo(this.ginsengId, obtainYear, this.obtainMoney);


		if (obtainYear > this.bestYearRecord.Get())
		{
			this.bestYearRecord.Set(obtainYear);
		}

		if (this.obtainMoney.BiggerThan(this.bestRewardRecord))
		{
			this.bestRewardRecord.Set(this.obtainMoney);
		}

		if (this.isBottomPanelShow && this.bottomPanelCtrl.type == (int)PANEL_TYPE.COLLECTION)
		{
			this.bottomPanelCtrl.RefreshPanel();
		}

		this.sb.Length = 0;
		this.sb.Append("play_year ");
		this.sb.Append(obtainYear);

		AdbrixMgr.instance.Adbrix_firstTimeExperience(this.sb.ToString());
		AdbrixMgr.instance.Adbrix_retention(this.sb.ToString());

		// Reports the running total returned by AddSumYear under score id 1.
		PlatformMgr.instance.ReportScore(1, this.user.AddSumYear(obtainYear));
	}

	#endregion

	#region Card

	/// <summary>
	/// Slots 0 to 3 hold regular cards and slot 4 the super worm. An empty slot opens nothing,
	/// except the random-card slot 3 after the tutorial, which asks whether to draw one.
	/// </summary>
	public void OpenCardPanel(int slotIndex)
	{
		CARD_TYPE type = CARD_TYPE.NONE;

		if (slotIndex == 4)
		{
			if (this.superWormTurn.Get() > 0)
			{
				type = CARD_TYPE.SUPER_WORM;
			}
			else
			{
				type = CARD_TYPE.NONE;
			}
		}
		else
		{
			type = (CARD_TYPE)this._card[slotIndex].Get();
		}

		if (type == CARD_TYPE.NONE)
		{
			if (slotIndex == 3 && this.tutorialStep >= 3)
			{
				this.tutorialPanel.SetActive(true);
				this.tutorialPanel.GetComponent<tutorialCtrl>().ShowAskRandomCard();
			}

			return;
		}

		this.bottomPanelCtrl.c_slot = slotIndex;
		this.bottomPanelCtrl.c_type = type;
		this.OpenBottomPanel((int)PANEL_TYPE.CARD);
	}
	
	#endregion

	public void OpenMaterialInfoPanel(int type)
	{
		this.bottomPanelCtrl.infoMaterial = (MATERIAL_TYPE)type;
		this.OpenBottomPanel((int)PANEL_TYPE.MATERIAL_INFO);
	}

	public void OpenCollectionPanel()
	{
		this.OpenBottomPanel(bottomPanelCtrl.collectionPanelType);
	}

	/// <summary>
	/// Closes the side menu if open, slides the bottom panel up if it is down, then shows the
	/// requested page.
	/// </summary>
	public void OpenBottomPanel(int type)
	{
		if (isMenuShow)
		{
			ShowMenu();
		}

		if (!this.isBottomPanelShow)
		{
			this.MoveBottomPanel(true);
		}

		this.bottomPanelCtrl.ShowPanel(type, false);
	}

	/// <summary>
	/// The material info page backs out to the lab page instead of closing. Closing also shows a
	/// start banner that a tutorial popup held back.
	/// </summary>
	public void CloseBottomPanel()
	{
		if (this.bottomPanelCtrl.type == (int)PANEL_TYPE.MATERIAL_INFO)
		{
			this.OpenBottomPanel((int)PANEL_TYPE.LAB);
			return;
		}

		SoundMgr.instance.PlaySound(SoundMgr.instance.s_click);

		this.isBottomPanelShow = false;
		this.MoveBottomPanel(false);

		if (this.isWaitShowStart)
		{
			this.ShowStart();
		}
	}

	/// <summary>
	/// Up activates the panel and slides it to bottomPanelPos1; down slides it to bottomPanelPos2
	/// and HidePanel deactivates it at the end. isBottomPanelShow changes at once, so input reopens
	/// before the slide finishes.
	/// </summary>
	private void MoveBottomPanel(bool isUp)
	{
		if (isUp)
		{
			this.isBottomPanelShow = true;
			this.bottomPanel.SetActive(true);

			Hashtable ht = new Hashtable();
			ht.Add("from", bottomPanel.GetComponent<RectTransform>().anchoredPosition);
			ht.Add("to", this.bottomPanelPos1.GetComponent<RectTransform>().anchoredPosition);
			ht.Add("time", 0.2f);
			ht.Add("onupdatetarget", this.gameObject);
			ht.Add("onupdate", "MovePanel");
			ht.Add("easetype", iTween.EaseType.easeOutQuart);

			iTween.ValueTo(bottomPanel, ht);
		}
		else
		{
			this.isBottomPanelShow = false;

			Hashtable ht = new Hashtable();
			ht.Add("from", bottomPanel.GetComponent<RectTransform>().anchoredPosition);
			ht.Add("to", this.bottomPanelPos2.GetComponent<RectTransform>().anchoredPosition);
			ht.Add("time", 0.2f);
			ht.Add("onupdatetarget", this.gameObject);
			ht.Add("onupdate", "MovePanel");
			ht.Add("onComplete", "HidePanel");
			ht.Add("onCompleteTarget", this.gameObject);
			ht.Add("easetype", iTween.EaseType.easeInQuart);

			iTween.ValueTo(menu, ht);
		}
	}

	public void MovePanel(Vector2 position)
	{
		this.bottomPanel.GetComponent<RectTransform>().anchoredPosition = position;
	}

	public void HidePanel()
	{
		this.bottomPanelCtrl.InactivePanels();
		this.bottomPanel.SetActive(false);
	}

	/// <summary>
	/// Back key priority: an open exit prompt is dismissed first, then the menu, then the bottom
	/// panel; with nothing open after the tutorial, the exit prompt is shown.
	/// </summary>
	public void closePopup()
	{
		if (this.tutorialPanel.activeSelf && this.tutorialPanel.GetComponent<tutorialCtrl>().isShowExit)
		{
			this.tutorialPanel.GetComponent<tutorialCtrl>().HideExit();
		}
		else if (this.isMenuShow)
		{
			this.ShowMenu();
		}
		else if (this.isBottomPanelShow)
		{
			this.CloseBottomPanel();
		}
		else if (!this.tutorialPanel.activeSelf && this.tutorialStep >= 3)
		{
			this.tutorialPanel.SetActive(true);
			this.tutorialPanel.GetComponent<tutorialCtrl>().ShowExit();
		}
	}

	#region Time

	/// <summary>
	/// Recomputes every countdown in seconds: each is its full length (1,200 for one-more and super
	/// worms, 180 for interstitials, 1,800 for material ads and construction cuts, 86,400 for
	/// auto-feed ads) plus the stored value from user data, clamped at zero. Also re-arms the local
	/// notification for house completion.
	/// </summary>
	public void GetTimes()
	{
		HouseInfo info = DataMgr.instance._houseData.Find(x => x.id == this.user.GetHouseId());
		// House build time in the table is in minutes.
		this.houseConstructTime = info.time.Get() * 60 + DataMgr.instance.user.GetHouseConstructTime();

		if (this.houseConstructTime < 0)
		{
			this.houseConstructTime = 0;
		}

		if (this.houseConstructTime > 0)
		{
			AdbrixMgr.instance.CancelLocalPush(1);
			AdbrixMgr.instance.SetLocalPush(Convert.ToInt64(this.houseConstructTime), 1);
		}

		this.adOneMoreTime = 1200 + DataMgr.instance.user.GetAdTime(AD_TYPE.ONEMORE_VIDEO);

		if (this.adOneMoreTime < 0)
		{
			this.adOneMoreTime = 0;
		}

		this.adInterstitialTime = 180 + DataMgr.instance.user.GetAdTime(AD_TYPE.INTERSTITIAL);

		if (this.adInterstitialTime < 0)
		{
			this.adInterstitialTime = 0;
		}

		this.adMaterialTime = 1800 + DataMgr.instance.user.GetAdTime(AD_TYPE.MATERIAL_VIDEO);

		if (this.adMaterialTime < 0)
		{
			this.adMaterialTime = 0;
		}

		this.adAutoFeedTime = 86400 + DataMgr.instance.user.GetAdTime(AD_TYPE.AUTO_FEED_VIDEO);

		if (this.adAutoFeedTime < 0)
		{
			this.adAutoFeedTime = 0;
		}

		this.adSuperWormTime = 1200 + DataMgr.instance.user.GetAdTime(AD_TYPE.SUPER_WORM_VIDEO);

		if (this.adSuperWormTime < 0)
		{
			this.adSuperWormTime = 0;
		}

		this.goldSuperWormTime = 1200 + DataMgr.instance.user.GetGoldSuperWormTime();

		if (this.goldSuperWormTime < 0)
		{
			this.goldSuperWormTime = 0;
		}

		this.adCutConstructionTime = 1800 + DataMgr.instance.user.GetAdTime(AD_TYPE.CONSTRUCT_VIDEO);

		if (this.adCutConstructionTime < 0)
		{
			this.adCutConstructionTime = 0;
		}

		this.autoFeedTime = autoFeedMin.Get() * 60 + DataMgr.instance.user.GetAutoFeedTime();

		if (this.autoFeedTime < 0)
		{
			this.autoFeedTime = 0;
		}
		
		this.isSuperAutoFeed = this.user.isSuperAutoFeed();

		int constructionItemId = this.user.GetConstructionItem().Get();

		if (constructionItemId > 0)
		{
			ItemInfo iteminfo = DataMgr.instance._itemData.Find(x => x.id == constructionItemId);
			this.itemConstructTime = iteminfo.time.Get() * 60 + DataMgr.instance.user.GetItemConstructTime();

			if (this.itemConstructTime < 0)
			{
				this.itemConstructTime = 0;
			}
		}
	}

	/// <summary>
	/// Runs once a second from AddPlayTime: counts every cooldown down and acts on the transitions,
	/// such as a finished house, material ad stock, panel refreshes and the super worm button.
	/// </summary>
	private void RefreshTimes()
	{
		if (this.houseConstructTime > 0)
		{
			this.houseConstructTime--;

			if (this.houseConstructTime == 0)
			{
				this.user.CheckHouseAvailable();
				this.CheckMenuNotice();
			}
		}

		if (this.houseConstructTime <= 0 && this.bottomPanelCtrl.isHouseConstruction)
		{
			this.bottomPanelCtrl.isHouseConstruction = false;
			this.bottomPanelCtrl.RefreshPanel();
		}

		if (this.adOneMoreTime > 0)
		{
			this.adOneMoreTime--;
		}

		if (this.adInterstitialTime > 0)
		{
			this.adInterstitialTime--;
		}

		if (this.adMaterialTime > 0)
		{
			this.adMaterialTime--;
		}

		// While the material timer is at zero and fewer than three are stocked, one is added and
		// the ad time is stamped again.
		if (this.adMaterialTime <= 0 && this.adMaterialCount < 3)
		{
			this.adMaterialCount++;
			this.user.SetAdMaterialCount(this.adMaterialCount);
			this.user.SetAdTime(AD_TYPE.MATERIAL_VIDEO);
		}

		if (this.adAutoFeedTime > 0)
		{
			this.adAutoFeedTime--;
		}

		if (this.autoFeedTime > 0)
		{
			this.autoFeedTime--;

			if (this.isBottomPanelShow)
			{
				if (this.bottomPanelCtrl.type == (int)PANEL_TYPE.PET)
				{
					this.bottomPanelCtrl.RefreshPanel();
				}
			}
		}

		if (this.adSuperWormTime > 0)
		{
			this.adSuperWormTime--;
		}

		if (this.goldSuperWormTime > 0)
		{
			this.goldSuperWormTime--;
		}

		if (this.itemConstructTime > 0)
		{
			this.itemConstructTime--;
		}

		if (this.itemConstructTime <= 0 && this.bottomPanelCtrl.isItemConstruction)
		{
			this.bottomPanelCtrl.isItemConstruction = false;
			this.bottomPanelCtrl.RefreshPanel();
		}

		if (this.superWormBtnTime > 0)
		{
			this.superWormBtnTime--;

			if (this.superWormBtnTime == 0)
			{
				this.ShowSuperWormBtn();
			}
		}

		if (this.adCutConstructionTime > 0)
		{
			this.adCutConstructionTime--;
		}
	}

	/// <summary>
	/// Adds one second of play time each second, rolling 31,536,000 seconds into one play year,
	/// then drives RefreshTimes and onTime.
	/// </summary>
	private IEnumerator AddPlayTime()
	{
		while (true)
		{
			yield return new WaitForSeconds(1);

			DataMgr.instance.playTime++;

			if (DataMgr.instance.playTime >= 3600 * 24 * 365)
			{
				DataMgr.instance.playTime = 0;
				DataMgr.instance.playYear++;				
			}

			this.RefreshTimes();
			this.onTime++;

			if (this.isBottomPanelShow && this.bottomPanelCtrl.type == (int)PANEL_TYPE.COLLECTION)
			{
				this.bottomPanelCtrl.RefreshPlayTimeText();
			}
		}
	}

	/// <summary>
	/// On returning to the foreground, the countdowns are recomputed from user data.
	/// </summary>
	void OnApplicationPause(bool pauseStatus)
	{
		if (!pauseStatus)//ForeGround                                                
		{
			this.GetTimes();
		}
	}

	#endregion

	#region House

	/// <summary>
	/// Replaces the house with the prefab h_&lt;img&gt; for the current house id. A house still
	/// being built, or whose construction icon was never cleared, is greyed to half alpha and gets
	/// a construction icon. Also resets the drag timer.
	/// </summary>
	public void SetHouse()
	{
		StringBuilder sb = new StringBuilder();

		if (this.house != null)
		{
			Destroy(this.house);
		}

		HouseInfo info = DataMgr.instance._houseData.Find(x => x.id == DataMgr.instance.user.GetHouseId());

		sb.Append("h_");
		sb.Append(info.img);
		this.house = Instantiate(Resources.Load<GameObject>(sb.ToString()), this.houseParent.transform.position, Quaternion.identity);
		this.house.transform.SetParent(this.houseParent.transform);

		if (this.houseConstructTime > 0 || DataMgr.instance.user.GetHouseConstructIcon() == 1)
		{
			SpriteRenderer sr = this.house.GetComponentInChildren<SpriteRenderer>();
			sr.material.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);

			this.GetConstructionIcon(houseConstructTime, this.house.transform.position, sb.ToString(), AD_TYPE.CONSTRUCT_VIDEO, this.house);
		}

		this.TimerReset();
	}

	/// <summary>
	/// Spawns a construction countdown 0.6 above the target and wires its button to the
	/// fast-construction offer; for houses the icon is recorded here and flagged in user data, so
	/// SetHouse recreates it after a restart until RemoveHouseConstructIcon clears it.
	/// </summary>
	private void GetConstructionIcon(double time, Vector3 pos, string name, AD_TYPE type, GameObject target)
	{
		GameObject go = Instantiate(Resources.Load<GameObject>("Icon_constuction"), pos + new Vector3(0, 0.6f, 0), Quaternion.identity);
		go.transform.SetParent(this.constructionParent.transform);
		go.transform.localScale = new Vector3(1, 1, 1);
		go.name = name;

		ConstructionCtrl cs = go.GetComponent<ConstructionCtrl>();
		cs.type = type;
		cs.time = time;
		cs.target = target;
		cs.StartTimer();

		Button btn = go.GetComponentInChildren<Button>();
		btn.onClick.RemoveAllListeners();
		btn.onClick.AddListener(() =>
			{
				this.ShowAdBanner(BANNER_TYPE.FAST_CONSTRUCTION);
			});

		if (type == AD_TYPE.CONSTRUCT_VIDEO)
		{
			this.houseConstructIcon = go;
			DataMgr.instance.user.SetHouseConstructIcon(true);
		}
	}

	/// <summary>
	/// Restores full colour, destroys the icon, clears the saved flag and starts the celebration.
	/// </summary>
	public void RemoveHouseConstructIcon()
	{
		SpriteRenderer sr = this.house.GetComponentInChildren<SpriteRenderer>();
		sr.material.color = new Color(1, 1, 1, 1);

		Destroy(this.houseConstructIcon);

		DataMgr.instance.user.SetHouseConstructIcon(false);
		DataMgr.instance.SaveUserData();
		this.houseConstructIcon = null;

		this.SetFest();
	}

	#endregion

	#region Item

	/// <summary>
	/// Maps every item object by the name item_&lt;img&gt;. GameObject.Find only finds active
	/// objects, so all item objects must be active in the scene when this runs; unowned ones are
	/// hidden here, and the item under construction is greyed and gets an icon.
	/// </summary>
	private void CheckHaveItem()
	{
		this._itemDict = new Dictionary<string, GameObject>();
		List<ItemInfo> _listInfo = DataMgr.instance._itemData;

		for (int i = 0; i < _listInfo.Count; i++)
		{
			this.sb.Length = 0;
			this.sb.Append("item_");
			this.sb.Append(_listInfo[i].img);

			GameObject o = GameObject.Find(sb.ToString());
			this._itemDict.Add(this.sb.ToString(), o);

			if (!this.user.IsHaveItem(_listInfo[i].id))
			{	
				o.SetActive(false);
			}
			else 
			{
				if (this.user.GetConstructionItem().Get() == _listInfo[i].id && this.itemConstructTime > 0)
				{
					SpriteRenderer sr = o.GetComponentInChildren<SpriteRenderer>();
					sr.material.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);

					this.GetConstructionIcon(itemConstructTime, o.transform.position, sb.ToString(), AD_TYPE.CONSTRUCT_ITEM_VIDEO, o);
				}
			}
		}
	}

	/// <summary>
	/// Shows a newly owned item, greyed with an icon when it is the one under construction.
	/// </summary>
	public void ItemOn(int id)
	{
		List<ItemInfo> _listInfo = DataMgr.instance._itemData;

		for (int i = 0; i < _listInfo.Count; i++)
		{
			if (this.user.IsHaveItem(id) && _listInfo[i].id == id)
			{
				this.sb.Length = 0;
				this.sb.Append("item_");
				this.sb.Append(_listInfo[i].img);
				GameObject o = this._itemDict[this.sb.ToString()];
				o.SetActive(true);

				if (this.user.GetConstructionItem().Get() == id && this.itemConstructTime > 0)
				{
					SpriteRenderer sr = o.GetComponentInChildren<SpriteRenderer>();
					sr.material.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);

					this.GetConstructionIcon(itemConstructTime, o.transform.position, sb.ToString(), AD_TYPE.CONSTRUCT_ITEM_VIDEO, o);
				}
			}
		}
	}
	#endregion

	#region Pet

	/// <summary>
	/// Same lookup for pets named pet_&lt;name&gt;, also giving each PetCtrl its data. Feed 0 or
	/// below shows hungry, -5 or below dead, and above 1000 starts the colour cycle.
	/// </summary>
	private void CheckHavePet()
	{
		this._petDict = new Dictionary<string, GameObject>();
		List<PetInfo> _listInfo = DataMgr.instance._petData;
		// MakeHungryIcon indexes this by pet id - 1.
		this._hungryIcon = new GameObject[_listInfo.Count];

		for (int i = 0; i < _listInfo.Count; i++)
		{
			this.sb.Length = 0;
			this.sb.Append("pet_");
			this.sb.Append(_listInfo[i].name);

			GameObject o = GameObject.Find(sb.ToString());
			PetCtrl c = o.GetComponent<PetCtrl>();
			c.info = _listInfo[i];
			this._petDict.Add(this.sb.ToString(), o);

			if (!this.user.IsHavePet(_listInfo[i].id))
			{	
				o.SetActive(false);
			}
			else
			{
				int feed = this.user.GetPetFeed(_listInfo[i].id);

				if (feed <= 0)
				{
					c.SetHungry(true);

					if (feed <= -5)
					{
						c.SetDie(true);
					}
				}
				else if (feed > 1000)
				{
					if (!c.isChangeColor)
					{
						c.StartColorChange();
					}
				}
			}
		}
	}

	/// <summary>
	/// Shows an icon over each owned pet whose feed is 0 or below.
	/// </summary>
	public void SetHungryIcon()
	{
		List<PetInfo> _listInfo = DataMgr.instance._petData;
		
		for (int i = 0; i < _listInfo.Count; i++)
		{
			if (this.user.IsHavePet(_listInfo[i].id))
			{
				this.sb.Length = 0;
				this.sb.Append("pet_");
				this.sb.Append(_listInfo[i].name);
				GameObject target = this._petDict[this.sb.ToString()];

				int feed = this.user.GetPetFeed(_listInfo[i].id);
				
				if (feed <= 0)
				{
					this.MakeHungryIcon(target, _listInfo[i].id);
				}
			}
		}
	}

	/// <summary>
	/// Reacts to exact feed values: 0 makes the pet hungry with an icon, -5 dead, and any positive
	/// value clears both, starts the colour cycle above 1000 and removes the icon if it was hungry.
	/// </summary>
	public void RefreshPet()
	{
		List<PetInfo> _listInfo = DataMgr.instance._petData;

		for (int i = 0; i < _listInfo.Count; i++)
		{
			if (this.user.IsHavePet(_listInfo[i].id))
			{
				this.sb.Length = 0;
				this.sb.Append("pet_");
				this.sb.Append(_listInfo[i].name);
				GameObject o = this._petDict[this.sb.ToString()];
				o.SetActive(true);

				int feed = this.user.GetPetFeed(_listInfo[i].id);
				PetCtrl c = o.GetComponent<PetCtrl>();

				if (feed == 0)
				{
					c.SetHungry(true);
					c.StopColorChange();
					this.MakeHungryIcon(o, _listInfo[i].id);
				}
				else if (feed == -5)
				{
					c.SetDie(true);
				}
				else if (feed > 0)
				{
					bool wasHungry = c.isHungry;

					c.SetHungry(false);
					c.SetDie(false);

					if (feed > 1000)
					{
						if (!c.isChangeColor)
						{
							c.StartColorChange();
						}
					}

					if (wasHungry)
					{
						RemoveHungryIcon(_listInfo[i].id);
					}
				}
			}
		}
	}

	/// <summary>
	/// Each finished move takes one feed from every living pet (above -5). 1001 drops to 1000,
	/// which becomes 0, so super feed ends like normal feed. A pet at 0 or below while auto-feed
	/// time remains is refilled at once; otherwise reaching 0 makes it hungry and reaching -5 kills
	/// it.
	/// </summary>
	private void SubPetFeed()
	{
		List<PetInfo> _data = DataMgr.instance._petData;

		for (int i = 0; i < _data.Count; i++)
		{
			if (this.user.IsHavePet(_data[i].id))
			{
				int feed = this.user.GetPetFeed(_data[i].id);

				if (feed > -5)
				{
					feed--;

					if (feed == 1000)
					{
						feed = 0;
					}
					
					this.user.SetPetFeed(_data[i].id, feed);

					if (feed <= 0 && this.autoFeedTime > 0)
					{
						int lv = DataMgr.instance.user.GetPetLv(_data[i].id);
						
						if (this.isSuperAutoFeed)
						{
							DataMgr.instance.CheckQuestComplete(QUEST_TYPE.FEED_SUPER, new IVal(_data[i].id));
							SoundMgr.instance.PlaySoundRepeat(SoundMgr.instance.s_food, 3, 0.3f);
							SoundMgr.instance.PlaySound(SoundMgr.instance.s_superFood);
							DataMgr.instance.user.SetPetFeed(_data[i].id, _data[i].wturn.Get() + lv + 1000);
						}
						else
						{
							DataMgr.instance.CheckQuestComplete(QUEST_TYPE.FEED_NORMAL, new IVal(_data[i].id));
							SoundMgr.instance.PlaySoundRepeat(SoundMgr.instance.s_food, 3, 0.3f);
							DataMgr.instance.user.SetPetFeed(_data[i].id, _data[i].turn.Get() + lv);
						}
					}
					else if (feed == 0)
					{
						this.sb.Length = 0;
						this.sb.Append("pet_");
						this.sb.Append(_data[i].name);
						GameObject go = this._petDict[this.sb.ToString()];
						PetCtrl c = go.GetComponent<PetCtrl>();
						c.SetHungry(true);
						c.StopColorChange();
					}
					else if (feed == -5)
					{
						this.sb.Length = 0;
						this.sb.Append("pet_");
						this.sb.Append(_data[i].name);
						GameObject go = this._petDict[this.sb.ToString()];
						PetCtrl c = go.GetComponent<PetCtrl>();
						c.SetDie(true);
						DataMgr.instance.CheckQuestComplete(QUEST_TYPE.KILL_PET, new IVal(_data[i].id));
					}
				}
			}
		}
	}

	/// <summary>
	/// Creates the icon 1.5 above the pet the first time and reuses it afterwards. The deactivate
	/// and activate pair cycles the new icon's enabled state before IconAction runs.
	/// </summary>
	private void MakeHungryIcon(GameObject target, int id)
	{
		if (this._hungryIcon[id - 1] == null)
		{
			Vector3 pos = target.transform.position;
			pos += new Vector3(0, 1.5f, 0);
			
			GameObject go = Instantiate(Resources.Load<GameObject>("Icon_hungry"), pos, Quaternion.identity);
			go.transform.SetParent(this.constructionParent.transform);
			go.tag = "Icon_hungry";
			go.transform.localScale = new Vector3(1, 1, 1);

			IconHungryCtrl c = go.GetComponent<IconHungryCtrl>();
			c.Init(id, target);
			
			this._hungryIcon[id - 1] = go;

			go.SetActive(false);
			go.SetActive(true);

			c.IconAction();
		}
		else
		{
			this._hungryIcon[id - 1].SetActive(true);
			this._hungryIcon[id - 1].GetComponent<IconHungryCtrl>().IconAction();
		}
	}

	private void RemoveHungryIcon(int id)
	{
		GameObject go = this._hungryIcon[id - 1];

		if (go != null)
		{
			go.SetActive(false);
		}
	}
	#endregion
	
	#region Man
	
	/// <summary>
	/// Recreates the character from Man_1, keeping its current position, or manPos on first
	/// creation.
	/// </summary>
	private void SetMan()
	{
		Vector3 pos;
		
		if (this.man != null)
		{
			pos = this.man.transform.position;
			Destroy(this.man);
		}
		else
		{
			pos = this.manPos.transform.position;
		}
		
		this.man = Instantiate(Resources.Load<GameObject>("Man_1"), pos, Quaternion.identity);
		this.man.name = "Man";
		this.man.transform.SetParent(this.houseParent.transform);
	}
	#endregion

	#region Tutorial

	/// <summary>
	/// Turns the popup panel off and on before showing popup num, so an open panel is re-enabled
	/// for the new content.
	/// </summary>
	public void ShowTutorial(int num, string str = "")
	{
		if (this.tutorialPanel.activeSelf)
		{
			this.tutorialPanel.SetActive(false);
		}
		
		this.tutorialPanel.SetActive(true);
		this.tutorialPanel.GetComponent<tutorialCtrl>().ShowTutorial(num, str);
	}
	#endregion

	#region Puzzle

	/// <summary>
	/// Saves board and round. The attribute number is the last character of each gem's tag (Attr_4
	/// gives 4), so every cell must hold a gem and numbers stay single digits; box flags, counts,
	/// combo, year and cards are saved with it.
	/// </summary>
	private void SavePuzzle()
	{
		List<SInt> _puzzle = new List<SInt>();
		List<SInt> _box = new List<SInt>();

		for (int i = 0; i < GEMSIZE * GEMSIZE; i++)
		{
			GameObject oImg = _imgs[i];
			string attrNum = oImg.tag[oImg.tag.Length - 1].ToString();

			SInt n = new SInt(Convert.ToInt32(attrNum));
			_puzzle.Add(n);

			if (oImg.GetComponent<AttrCtrl>().box != null)
			{
				_box.Add(new SInt(1));
			}
			else
			{
				_box.Add(new SInt(0));
			}
		}

		this.user.SavePuzzle(_puzzle);
		this.user.SaveBox(_box);
		this.user.SaveObtainCount(_obtain);
		this.user.SaveComboCount(comboCount.Get());
		this.user.SaveYear(year.Get());

		this.user.SaveCard(_card);
		this.user.SaveCardLife(_cardLife);
	}
	#endregion

	#region ManTalk

	/// <summary>
	/// One second after a year passes, shows one of manTalk_1..manTalk_16 (Range excludes 17)
	/// formatted with the year, hidden 2 s later.
	/// </summary>
	private IEnumerator ShowManTalk()
	{
		yield return new WaitForSeconds(1);

		manTalk.SetActive(true);
		manTalkTr.anchoredPosition = new Vector2(man.transform.position.x * 100, manTalkTr.anchoredPosition.y);

		int idx = UnityEngine.Random.Range(1, 17);

		this.sb.Length = 0;
		this.sb.Append("manTalk_");
		this.sb.Append(idx.ToString());
		manTalkText.text = string.Format(DataMgr.instance.GetLocalText(this.sb.ToString()), this.year.Get());

		this.StartCoroutine(this.HideManTalk());
	}
	
	private IEnumerator HideManTalk()
	{
		yield return new WaitForSeconds(2);
		manTalk.SetActive(false);
	}
	#endregion

	#region Tutorial
	
	/// <summary>
	/// Clears the board, then for tutorial steps 0 to 2 lays out a fixed board with its combo
	/// target (3, 6, 9) and a finger guide through the listed cells; from step 3 builds a normal
	/// random board with target 3 and shows popup 20. isRetry suppresses the intro popups of steps
	/// 1 and 2.
	/// </summary>
	private void SetTutorialAttr(bool isRetry)
	{
		for (int i = 0; i < GEMSIZE * GEMSIZE; i++)
		{
			GameObject o = _imgs[i];

			if (o != null)
			{
				o.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
				o.SetActive(false);
			}
		}

		if (this.tutorialStep < 3)
		{
			switch (tutorialStep)
			{
				case 0:
					// Row-major layout, six values per row, each an attribute number.
					int[] tutorial1 = {5, 4, 3, 2, 1, 5,
							4, 3, 2, 1, 5, 2,
							3, 2, 1, 5, 4, 3,
							2, 1, 5, 4, 3, 2,
							1, 5, 4, 3, 2, 1,
							5, 4, 3, 2, 1, 5};

					for (int i = 0; i < GEMSIZE * GEMSIZE; i++)
					{
						this.SetAttr(i, new SInt(tutorial1[i]), 0);
					}

					this.comboMax.Set(3);
					this.RefreshComboBar();

					this.tutorialFinger.SetActive(true);
					List<GameObject> _endFinger = new List<GameObject>();
					_endFinger.Add(this._blocks[17]);

					List<GameObject> _blocksFinger = new List<GameObject>();
					_blocksFinger.Add(this._blocks[13]);
					_blocksFinger.Add(this._blocks[14]);
					_blocksFinger.Add(this._blocks[15]);
					_blocksFinger.Add(this._blocks[16]);
					_blocksFinger.Add(this._blocks[17]);

					List<GameObject> _attrFinger = new List<GameObject>();
					_attrFinger.Add(this._imgs[13]);
					_attrFinger.Add(this._imgs[11]);
					_attrFinger.Add(this._imgs[23]);
					this.tutorialFinger.GetComponent<TutorialFingerCtrl>().Init(this._blocks[13], _endFinger, _blocksFinger, _attrFinger);
					break;

				case 1:
					int[] tutorial2 = {5, 4, 3, 2, 1, 5,
							4, 3, 2, 1, 5, 4,
							3, 2, 3, 3, 4, 3,
							2, 1, 5, 4, 3, 2,
							1, 5, 4, 3, 2, 1,
							5, 4, 3, 2, 4, 2};
					for (int i = 0; i < GEMSIZE * GEMSIZE; i++)
					{
						this.SetAttr(i, new SInt(tutorial2[i]), 0);
					}

					if (!isRetry)
					{
						this.ShowTutorial(8);
					}

					this.comboMax.Set(6);
					this.RefreshComboBar();

					this.tutorialFinger.SetActive(true);
					List<GameObject> _endFinger2 = new List<GameObject>();
					_endFinger2.Add(this._blocks[16]);
					_endFinger2.Add(this._blocks[34]);

					List<GameObject> _blocksFinger2 = new List<GameObject>();
					_blocksFinger2.Add(this._blocks[13]);
					_blocksFinger2.Add(this._blocks[14]);
					_blocksFinger2.Add(this._blocks[15]);
					_blocksFinger2.Add(this._blocks[16]);
					_blocksFinger2.Add(this._blocks[22]);
					_blocksFinger2.Add(this._blocks[28]);
					_blocksFinger2.Add(this._blocks[34]);

					List<GameObject> _attrFinger2 = new List<GameObject>();
					_attrFinger2.Add(this._imgs[13]);
					_attrFinger2.Add(this._imgs[12]);
					_attrFinger2.Add(this._imgs[14]);
					_attrFinger2.Add(this._imgs[15]);
					_attrFinger2.Add(this._imgs[33]);
					_attrFinger2.Add(this._imgs[35]);
					this.tutorialFinger.GetComponent<TutorialFingerCtrl>().Init(this._blocks[13], _endFinger2, _blocksFinger2, _attrFinger2);
					break;

				case 2:
					int[] tutorial3 = {5, 4, 3, 2, 3, 5,
							5, 3, 2, 1, 5, 4,
							3, 2, 1, 5, 4, 3,
							5, 1, 5, 4, 3, 2,
							1, 5, 4, 3, 2, 1,
							5, 4, 4, 2, 1, 5};
					for (int i = 0; i < GEMSIZE * GEMSIZE; i++)
					{
						this.SetAttr(i, new SInt(tutorial3[i]), 0);
					}

					if (!isRetry)
					{
						this.ShowTutorial(10);
					}

					this.comboMax.Set(9);
					this.RefreshComboBar();

					this.tutorialFinger.SetActive(true);
					List<GameObject> _endFinger3 = new List<GameObject>();
					_endFinger3.Add(this._blocks[18]);
					_endFinger3.Add(this._blocks[21]);
					_endFinger3.Add(this._blocks[3]);

					List<GameObject> _middleFinger3 = new List<GameObject>();
					_middleFinger3.Add(this._blocks[12]);
					_middleFinger3.Add(this._blocks[18]);
					_middleFinger3.Add(this._blocks[19]);
					_middleFinger3.Add(this._blocks[20]);
					_middleFinger3.Add(this._blocks[21]);
					_middleFinger3.Add(this._blocks[15]);
					_middleFinger3.Add(this._blocks[9]);
					_middleFinger3.Add(this._blocks[3]);

					List<GameObject> _blocksFinger3 = new List<GameObject>();
					_blocksFinger3.Add(this._imgs[0]);
					_blocksFinger3.Add(this._imgs[6]);
					_blocksFinger3.Add(this._imgs[12]);
					_blocksFinger3.Add(this._imgs[18]);
					_blocksFinger3.Add(this._imgs[21]);
					_blocksFinger3.Add(this._imgs[26]);
					_blocksFinger3.Add(this._imgs[32]);
					_blocksFinger3.Add(this._imgs[2]);
					_blocksFinger3.Add(this._imgs[4]);

					this.tutorialFinger.GetComponent<TutorialFingerCtrl>().Init(this._blocks[12], _endFinger3, _middleFinger3, _blocksFinger3);
					break;
			}
		}
		else
		{
			for (int i = 0; i < GEMSIZE * GEMSIZE; i++)
			{
				this.MakeAttr(i, true);
			}

			this.comboMax.Set(3);
			this.RefreshComboBar();
			this.ShowTutorial(20);
		}
	}

	/// <summary>
	/// A tutorial board is passed when the combo count reaches (step + 1) * 3, e.g. 6 on step 1;
	/// passing advances the step and loads the next board, failing reloads the same board and shows
	/// popup 7.
	/// </summary>
	private void CheckTutorial()
	{
		if (this.comboCount.Get() >= (this.tutorialStep + 1) * 3)
		{
			this.tutorialStep++;
			this.user.SetTutorialStep(this.tutorialStep);
			this.ResetGame();
			this.SetTutorialAttr(false);
		}
		else
		{
			this.ResetGame();
			this.SetTutorialAttr(true);

			this.ShowTutorial(7);
		}
	}

	/// <summary>
	/// Returns to the first tutorial board and its opening popup.
	/// </summary>
	public void RestartTutorial()
	{
		this.tutorialStep = 0;
		this.SetTutorialAttr(false);
		this.ShowTutorial(4);
	}
	#endregion

	#region Material

	/// <summary>
	/// Drop at pos: half the time a material, half the time trash. Materials are weighted out of
	/// 1942: food 50, wood 900, stone 900, metal 30, fabric 30, brick 1, bolt 1 and the remaining
	/// 30 gold; a roll of 1000 gives stone. Gold leaves the type at MAX, so no milestone event is
	/// sent for it.
	/// </summary>
	public void GetMaterial(Vector3 pos)
	{
		bool isBuildMaterial = false;

		this.sb.Length = 0;

		int rand = UnityEngine.Random.Range(0, 2);

		if (rand == 0)
		{
			int max = 1942;

			rand = UnityEngine.Random.Range(0, max);

			MATERIAL_TYPE type = MATERIAL_TYPE.MAX;

			if (rand < 50)
			{
				this.sb.Append("mat_food");
				type = MATERIAL_TYPE.FOOD;
			}
			else if (rand < 950)
			{
				this.sb.Append("mat_wood");
				isBuildMaterial = true;
				type = MATERIAL_TYPE.WOOD;
			}
			else if (rand < 1850)
			{
				this.sb.Append("mat_stone");
				isBuildMaterial = true;
				type = MATERIAL_TYPE.STONE;
			}
			else if (rand < 1880)
			{
				this.sb.Append("mat_metal");
				isBuildMaterial = true;
				type = MATERIAL_TYPE.METAL;
			}
			else if (rand < 1910)
			{
				this.sb.Append("mat_fabric");
				isBuildMaterial = true;
				type = MATERIAL_TYPE.FABRIC;
			}
			else if (rand < 1911)
			{
				this.sb.Append("mat_brick");
				isBuildMaterial = true;
				type = MATERIAL_TYPE.BRICK;
			}
			else if (rand < 1912)
			{
				this.sb.Append("mat_bolt");
				isBuildMaterial = true;
				type = MATERIAL_TYPE.BOLT;
			}
			else
			{
				this.sb.Append("mat_gold");
			}

			// Lifetime pickup count per material name in PlayerPrefs drives the milestone events
			// below.
			int savedCount = PlayerPrefs.GetInt(this.sb.ToString());
			savedCount++;
			PlayerPrefs.SetInt(this.sb.ToString(), savedCount);

			this.StartCoroutine(GetObj(sb.ToString(), pos, this.imgs).GetComponent<MatCtrl>().DelayAndFly());

			switch (type)
			{
				case MATERIAL_TYPE.WOOD:
				case MATERIAL_TYPE.STONE:
				case MATERIAL_TYPE.METAL:
					if (savedCount == 1 || savedCount == 3 || savedCount == 5 || savedCount == 10 || savedCount == 15 || savedCount == 20 || savedCount == 25 || savedCount == 30 || savedCount == 50 || savedCount == 100 || savedCount == 150 || savedCount == 200 || savedCount == 250 || savedCount == 300 || savedCount == 500 || savedCount == 600 || savedCount == 700 || savedCount == 800 || savedCount == 1000 || savedCount == 1100 || savedCount == 1200 || savedCount == 1300 || savedCount == 10000 || savedCount == 15000 || savedCount == 20000)
					{
						sb.Append(" ");
						sb.Append(savedCount.ToString());

						AdbrixMgr.instance.Adbrix_retention(this.sb.ToString());
					}
					else if (savedCount == 1550000)
					{
						sb.Append(" 1550000over");
 
						AdbrixMgr.instance.Adbrix_retention(this.sb.ToString());
					}
					break;

				case MATERIAL_TYPE.FABRIC:
				case MATERIAL_TYPE.BRICK:
				case MATERIAL_TYPE.BOLT:
					if (savedCount == 1 || savedCount == 3 || savedCount == 5 || savedCount == 10 || savedCount == 15 || savedCount == 20 || savedCount == 25 || savedCount == 30 || savedCount == 50 || savedCount == 100 || savedCount == 300 || savedCount == 600 || savedCount == 1000 || savedCount == 1500 || savedCount == 2000 || savedCount == 3000 || savedCount == 4000 || savedCount == 5000)
					{
						sb.Append(" ");
						sb.Append(savedCount.ToString());
 
						AdbrixMgr.instance.Adbrix_retention(this.sb.ToString());
					}
					else if (savedCount == 40000)
					{
						sb.Append(" 40000over");
 
						AdbrixMgr.instance.Adbrix_retention(this.sb.ToString());
					}
					break;

				case MATERIAL_TYPE.FOOD:
					if (savedCount == 1 || savedCount == 3 || savedCount == 5 || savedCount == 10 || savedCount == 15 || savedCount == 20 || savedCount == 25)
					{
						sb.Append(" ");
						sb.Append(savedCount.ToString());
 
						AdbrixMgr.instance.Adbrix_retention(this.sb.ToString());
					}
					else if (savedCount == 30)
					{
						sb.Append(" 30over");
 
						AdbrixMgr.instance.Adbrix_retention(this.sb.ToString());
					}
					break;
			}

			if (isBuildMaterial)
			{
				this.user.Add1GameCount(ONEGAME_COUNT_TYPE.MATERIAL);
			}
		}
		else
		{
			// Six trash kinds, equally likely; poo and skull also raise the round counters that
			// hidden rewards check.
			rand = UnityEngine.Random.Range(0, 6);

			switch ((TRASH_TYPE)rand)
			{
				case TRASH_TYPE.POO:
					this.sb.Append("trash_poo");
					this.user.Add1GameCount(ONEGAME_COUNT_TYPE.POO);
					break;

				case TRASH_TYPE.BOOTS:
					this.sb.Append("trash_boots");
					break;

				case TRASH_TYPE.CAN:
					this.sb.Append("trash_can");
					break;

				case TRASH_TYPE.SKULL:
					this.sb.Append("trash_skull");
					this.user.Add1GameCount(ONEGAME_COUNT_TYPE.SKULL);
					break;

				case TRASH_TYPE.BOTTLE:
					this.sb.Append("trash_bottle");
					break;

				case TRASH_TYPE.TRASHBAG:
					this.sb.Append("trash_trashbag");
					break;
			}

			int savedCount = PlayerPrefs.GetInt(this.sb.ToString());
			savedCount++;
			PlayerPrefs.SetInt(this.sb.ToString(), savedCount);

			this.StartCoroutine(GetObj(sb.ToString(), pos, this.imgs).GetComponent<TrashCtrl>().DelayAndFly());
			this.user.Add1GameCount(ONEGAME_COUNT_TYPE.TRASH);

			if( savedCount == 1 || savedCount == 3 || savedCount == 5 || savedCount == 10 || savedCount == 15)
			{
				sb.Append(" ");
				sb.Append(savedCount.ToString());
 
				AdbrixMgr.instance.Adbrix_retention(this.sb.ToString());
			}
			else if (savedCount == 20)
			{
				sb.Append(" 20over");
 
				AdbrixMgr.instance.Adbrix_retention(this.sb.ToString());
			}
		}
	}
	#endregion

	#region Card

	/// <summary>
	/// Fills the first empty slot among 0 to 2, or only slot 3 for the random card, then returns.
	/// The pool holds one entry per still-allowed NO_ATTR card (only while fewer than three
	/// attributes are excluded) plus MANSOUR, FINGER, SLOW and WORM once more per excluded
	/// attribute: none excluded gives 9 entries, each 1 in 9; two excluded give 3 + 12 = 15. The
	/// tutorial always draws SLOW.
	/// </summary>
	public void GetCard(Vector3 pos, bool isRandomCard = false, bool isTuto = false)
	{
		int start = 0;
		int end = 3;

		if (isRandomCard)
		{
			start = 3;
			end = 4;
		}

		for (int i = start; i < end; i++)
		{
			if (this._card[i].Get() == (int)CARD_TYPE.NONE)
			{
				StringBuilder sb = new StringBuilder();

				List<int> _cardTypes = new List<int>();

				int attrNoCount = 0;

				for (int k = 0; k < this._isNoAttr.Length; k++)
				{
					if (this._isNoAttr[k])
					{
						attrNoCount++;
					}
				}

				if (attrNoCount < 3)
				{
					for (int k = 0; k < this._isNoAttr.Length; k++)
					{
						if (!this._isNoAttr[k])
						{
							_cardTypes.Add((int)CARD_TYPE.NO_ATTR_1 + k);
						}
					}
				}

				for (int k = 0; k < attrNoCount + 1; k++)
				{
					_cardTypes.Add((int)CARD_TYPE.MANSOUR);
					_cardTypes.Add((int)CARD_TYPE.FINGER);
					_cardTypes.Add((int)CARD_TYPE.SLOW);
					_cardTypes.Add((int)CARD_TYPE.WORM);
				}

				int rand = UnityEngine.Random.Range(0, _cardTypes.Count);

				int cardType = _cardTypes[rand];

				if (isTuto)
				{
					cardType = (int)CARD_TYPE.SLOW;
				}

				this._card[i].Set(cardType);

				bool isLifeHide = false;

				StringBuilder sbT = new StringBuilder();

				switch ((CARD_TYPE)cardType)
				{
					case CARD_TYPE.MANSOUR:
						this._cardLife[i].Set(0);
						this.user.Add1GameCount(ONEGAME_COUNT_TYPE.MANSOUR);
						sbT.Append("item_mansour");
						break;

					case CARD_TYPE.FINGER:
						this._cardLife[i].Set(0);
						this.user.Add1GameCount(ONEGAME_COUNT_TYPE.FINGER);
						sbT.Append("item_extradrag");
						break;

					// SLOW takes effect at once by lengthening the timer tick, for five finished
					// moves.
					case CARD_TYPE.SLOW:
						timerInterval += 0.1f;
						this._cardLife[i].Set(5);
						this.user.Add1GameCount(ONEGAME_COUNT_TYPE.SLOW);
						sbT.Append("item_slow");
						break;

					// WORM has three uses, spent by CheckAddPoint, and is drawn at full opacity.
					case CARD_TYPE.WORM:
						this._cardLife[i].Set(3);
						isLifeHide = true;
						sbT.Append("item_wormboost");
						break;

					case CARD_TYPE.NO_ATTR_1:
					case CARD_TYPE.NO_ATTR_2:
					case CARD_TYPE.NO_ATTR_3:
					case CARD_TYPE.NO_ATTR_4:
					case CARD_TYPE.NO_ATTR_5:
						// NO_ATTR_n excludes attribute n from new gems for five moves.
						_isNoAttr[cardType - (int)CARD_TYPE.NO_ATTR_1] = true;
						this._cardLife[i].Set(5);
						sbT.Append("item_nomark");
						break;
				}

				sb.Append("c_");
				sb.Append(((CARD_TYPE)cardType).ToString().ToLower());

				GameObject go = GetObj(sb.ToString(), pos, this.imgs);

				if (isLifeHide)
				{
					go.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
				}

				this._cardObj[i] = go;

				this.StartCoroutine(go.GetComponent<CardCtrl>().DelayAndShow(i, isRandomCard));

				// The found-card text starts only when it is not already animating.
				if (iTween.Count(chanceCardText.gameObject) == 0)
				{
					chanceCardText.gameObject.SetActive(true);
					chanceCardText.text = DataMgr.instance.GetLocalText("findCard");
					chanceCardText.GetComponent<TextCtrl>().DealyAndMoveIn();
				}

				this.user.Add1GameCount(ONEGAME_COUNT_TYPE.CARD);

				if (isTuto)
				{
					this.StartCoroutine(this.tutorialPanel.GetComponent<tutorialCtrl>().AfterGetRandomCard());
				}

				int savedCount = PlayerPrefs.GetInt(sbT.ToString());
				savedCount++;
				PlayerPrefs.SetInt(sbT.ToString(), savedCount);
				if (savedCount == 1 || savedCount == 3 || savedCount == 5 || savedCount == 10 || savedCount == 15)
				{
					sbT.Append(" ");
					sbT.Append(savedCount.ToString());

					AdbrixMgr.instance.Adbrix_retention(sbT.ToString());
				}
				else if (savedCount == 20)
				{
					sbT.Append(" 20over");
					
					AdbrixMgr.instance.Adbrix_retention(sbT.ToString());
				}

				if (isRandomCard)
				{
					sbT.Length = 0;
					sbT.Append("buy_random item");

					savedCount = PlayerPrefs.GetInt(sbT.ToString());
					savedCount++;
					PlayerPrefs.SetInt(sbT.ToString(), savedCount);
					if (savedCount == 1 || savedCount == 3 || savedCount == 5 || savedCount == 10 || savedCount == 15)
					{
						sbT.Append(" ");
						sbT.Append(savedCount.ToString());

						AdbrixMgr.instance.Adbrix_retention(sbT.ToString());
					}
					else if (savedCount == 20)
					{
						sbT.Append(" 20over");
						
						AdbrixMgr.instance.Adbrix_retention(sbT.ToString());
					}

					user.Add1GameCount(ONEGAME_COUNT_TYPE.USE_RANDOM_CARD);
				}

				return;
			}
		}
	}

	/// <summary>
	/// Restores saved cards: pads both lists to four, drops any card with zero life, re-applies
	/// SLOW and NO_ATTR effects and places card sprites at _cardPos[1..4], plus the super worm card
	/// at _cardPos[5] while turns remain.
	/// </summary>
	private void SetCard()
	{
		int diff = 4 - this._card.Count;

		if (diff > 0)
		{
			for (int i = 0; i < diff; i++)
			{
				this._card.Add(new SInt((int)CARD_TYPE.NONE));
			}
		}

		diff = 4 - this._cardLife.Count;
		
		if (diff > 0)
		{
			for (int i = 0; i < diff; i++)
			{
				this._cardLife.Add(new SInt(0));
			}
		}

		StringBuilder sb = new StringBuilder();

		for (int i = 0; i < this._card.Count; i++)
		{
			CARD_TYPE type = (CARD_TYPE)this._card[i].Get();
			if (this._cardLife[i].Get() == 0)
			{
				type = CARD_TYPE.NONE;
				this._card[i].Set((int)CARD_TYPE.NONE);
			}

			GameObject slotPos = this._cardPos[i + 1];
			Vector3 pos  = slotPos.transform.position;

			switch (type)
			{
				case CARD_TYPE.SLOW:
					timerInterval += 0.1f;
					break;

				case CARD_TYPE.NO_ATTR_1:
				case CARD_TYPE.NO_ATTR_2:
				case CARD_TYPE.NO_ATTR_3:
				case CARD_TYPE.NO_ATTR_4:
				case CARD_TYPE.NO_ATTR_5:
					_isNoAttr[(int)type - (int)CARD_TYPE.NO_ATTR_1] = true;
					break;
			}

			if (type != CARD_TYPE.NONE)
			{
				sb.Length = 0;
				sb.Append("c_");
				sb.Append(type.ToString().ToLower());
				GameObject go = GetObj(sb.ToString(), pos, this.imgs);
				go.transform.localScale = new Vector3(0.15f, 0.15f, 1);
				go.transform.SetParent(slotPos.transform);
				this._cardObj[i] = go;
				SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
				sr.sortingOrder = 11;
			}
		}

		if (this.superWormTurn.Get() > 0)
		{
			GameObject slotPos = this._cardPos[5];
			Vector3 pos  = slotPos.transform.position;
			
			sb.Length = 0;
			sb.Append("c_");
			sb.Append(CARD_TYPE.WORM.ToString().ToLower());
			GameObject go = GetObj(sb.ToString(), pos, this.imgs);
			go.GetComponent<SpriteRenderer>().color = new Color32(0, 255, 1, 255);
			go.transform.localScale = new Vector3(0.15f, 0.15f, 1);
			go.transform.SetParent(slotPos.transform);
			this.superWormCard = go;
			SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
			sr.sortingOrder = 11;
		}
	}

	/// <summary>
	/// At round end each MANSOUR card adds one payout doubling and is removed.
	/// </summary>
	private void CheckCard()
	{
		for (int i = 0; i < this._card.Count; i++)
		{
			bool isRemove = false;
			CARD_TYPE type = (CARD_TYPE)this._card[i].Get();

			if (type == CARD_TYPE.NONE)
			{
				continue;
			}

			switch (type)
			{
				case CARD_TYPE.MANSOUR:
					this.card_2x++;

					isRemove = true;
					break;
			}

			if (isRemove)
			{
				this._card[i].Set((int)CARD_TYPE.NONE);
				this._cardObj[i].GetComponent<CardCtrl>().RemoveCard();
				this._cardLife[i].Set(0);
			}
		}
	}
	
	/// <summary>
	/// Each finished move costs SLOW and NO_ATTR cards a life; at zero their effect is undone (tick
	/// shortened, never below 0.1 s, or the attribute allowed again) and the card removed. MANSOUR,
	/// FINGER and WORM are spent elsewhere.
	/// </summary>
	private void CheckCardLife()
	{
		for (int i = 0; i < this._card.Count; i++)
		{
			bool isRemove = false;
			CARD_TYPE type = (CARD_TYPE)this._card[i].Get();
			
			if (type == CARD_TYPE.NONE || type == CARD_TYPE.MANSOUR || type == CARD_TYPE.FINGER || type == CARD_TYPE.WORM)
			{
				continue;
			}
			
			int life = this._cardLife[i].Get();
			
			life--;
			
			if (life <= 0)
			{
				isRemove = true;
			}
			else
			{
				this._cardLife[i].Set(life);
			}
			
			if (isRemove)
			{
				switch (type)
				{
					case CARD_TYPE.SLOW:
						timerInterval -= 0.1f;

						if (timerInterval < 0.1f)
						{
							timerInterval = 0.1f;
						}
						break;

					case CARD_TYPE.NO_ATTR_1:
					case CARD_TYPE.NO_ATTR_2:
					case CARD_TYPE.NO_ATTR_3:
					case CARD_TYPE.NO_ATTR_4:
					case CARD_TYPE.NO_ATTR_5:
						_isNoAttr[(int)type - (int)CARD_TYPE.NO_ATTR_1] = false;
						break;
				}

				this._card[i].Set((int)CARD_TYPE.NONE);
				this._cardObj[i].GetComponent<CardCtrl>().RemoveCard();
				this._cardLife[i].Set(0);
			}
		}
		
		if (isBottomPanelShow && bottomPanelCtrl.type == (int)PANEL_TYPE.CARD)
		{
			bottomPanelCtrl.RefreshPanel();
		}
	}
	#endregion

	#region Scale
	
	/// <summary>
	/// Quick 1.1 pop and back on the inventory button; calls during a pop are ignored. The gold and
	/// garbage versions below work the same way.
	/// </summary>
	public void InvenScaleUp()
	{
		if (this.isInvenScale)
		{
			return;
		}

		this.isInvenScale = true;

		Hashtable ht = new Hashtable();

		ht.Add("scale", new Vector3(1.1f, 1.1f, 1));
		ht.Add("time", 0.05f);
		ht.Add("onComplete", "InvenScaleDown");
		ht.Add("onCompleteTarget", this.gameObject);

		iTween.ScaleTo(this.invenButton, ht);
	}

	public void InvenScaleDown()
	{
		this.isInvenScale = false;

		Hashtable ht = new Hashtable();
		
		ht.Add("scale", new Vector3(1, 1, 1));
		ht.Add("time", 0.05f);

		iTween.ScaleTo(this.invenButton, ht);
	}

	public void GoldIconScaleUp()
	{
		if (this.isGoldIconScale)
		{
			return;
		}
		
		this.isGoldIconScale = true;
		
		Hashtable ht = new Hashtable();
		
		ht.Add("scale", new Vector3(1.1f, 1.1f, 1));
		ht.Add("time", 0.05f);
		ht.Add("onComplete", "GoldIconScaleDown");
		ht.Add("onCompleteTarget", this.gameObject);
		
		iTween.ScaleTo(this.goldIcon, ht);
	}
	
	public void GoldIconScaleDown()
	{
		this.isGoldIconScale = false;
		
		Hashtable ht = new Hashtable();
		
		ht.Add("scale", new Vector3(1f, 1f, 1));
		ht.Add("time", 0.05f);
		
		iTween.ScaleTo(this.goldIcon, ht);
	}

	public void GarbageScaleUp()
	{
		if (this.isGarbageScale)
		{
			return;
		}
		
		this.isGarbageScale = true;
		
		Hashtable ht = new Hashtable();
		
		ht.Add("scale", new Vector3(1.1f, 1.1f, 1));
		ht.Add("time", 0.05f);
		ht.Add("onComplete", "GarbageScaleDown");
		ht.Add("onCompleteTarget", this.gameObject);
		
		iTween.ScaleTo(this.garbageCan, ht);
	}
	
	public void GarbageScaleDown()
	{
		this.isGarbageScale = false;

		Hashtable ht = new Hashtable();
		
		ht.Add("scale", new Vector3(1, 1, 1));
		ht.Add("time", 0.05f);
		
		iTween.ScaleTo(this.garbageCan, ht);
	}
	#endregion

	#region AD

	/// <summary>
	/// Re-enables the popup panel and shows the one-more offer.
	/// </summary>
	public void ShowOneMore()
	{
		if (this.tutorialPanel.activeSelf)
		{
			this.tutorialPanel.SetActive(false);
		}

		this.tutorialPanel.SetActive(true);
		this.tutorialPanel.GetComponent<tutorialCtrl>().ShowOneMore();
	}

	public void ShowCompleteNow(AD_TYPE type)
	{
		this.tutorialPanel.SetActive(true);
		this.tutorialPanel.GetComponent<tutorialCtrl>().ShowCompleteNow(type);
	}

	public void ShowAskHint(GinsengInfo info, int idx)
	{
		this.tutorialPanel.SetActive(true);
		this.tutorialPanel.GetComponent<tutorialCtrl>().ShowAskHint(info, idx);
	}

	/// <summary>
	/// Compose-only materials open the compose page; others store the reward type for the ad and
	/// show the material offer.
	/// </summary>
	public void ShowGetMaterial(int materialType)
	{
		if (materialType == (int)MATERIAL_TYPE.REVIVE || materialType == (int)MATERIAL_TYPE.USEDEARTH || materialType == (int)MATERIAL_TYPE.TELEPORT || materialType == (int)MATERIAL_TYPE.SAVE)
		{
			this.OpenComposePanel((MATERIAL_TYPE)materialType);
			return;
		}

		this.rewardMaterial = (MATERIAL_TYPE)materialType;
		this.ShowAdBanner(BANNER_TYPE.MATERIAL_SELECT, this.rewardMaterial);
	}

	public void OpenPetPanel(int id)
	{
		this.bottomPanelCtrl.petId = id;
		this.OpenBottomPanel((int)PANEL_TYPE.PET);
	}

	public void OpenStorePanel(int id)
	{
		this.bottomPanelCtrl.storeId = id;
		this.OpenBottomPanel((int)PANEL_TYPE.STORE);
	}

	public void OpenComposePanel(MATERIAL_TYPE type)
	{
		this.bottomPanelCtrl.composeTarget = type;
		this.OpenBottomPanel((int)PANEL_TYPE.COMPOSE);
	}
	#endregion

	#region Notice

	/// <summary>
	/// Collects notice flags from PlayerPrefs and the coupon state. With the menu open each entry
	/// shows its own dot; closed, one dot on the menu button stands for all and entry dots are
	/// hidden. While the menu is open, dots are only switched on here, never off.
	/// </summary>
	public void CheckMenuNotice()
	{
		bool showHouse = false;
		bool showPet = false;
		bool showCollection = false;
		bool showSetting = false;

		if (PlayerPrefs.GetInt("isNoticeHouse") == 1)
		{
			showHouse = true;
		}

		if (PlayerPrefs.GetInt("isNoticePet") == 1)
		{
			showPet = true;
		}

		if (PlayerPrefs.GetInt("isNoticeCollection") == 1 || PlayerPrefs.GetInt("isNoticeHidden") == 1)
		{
			showCollection = true;
		}

		if (this.isNewCoupon)
		{
			showSetting = true;
		}

		if (this.isMenuShow)
		{
			this.notice_menu.SetActive(false);

			if (showHouse)
			{
				this.notice_house.SetActive(true);
			}

			if (showPet)
			{
				this.notice_pet.SetActive(true);

			}

			if (showCollection)
			{
				this.notice_collection.SetActive(true);
			}

			if (showSetting)
			{
				this.notice_setting.SetActive(true);
			}
		}
		else
		{
			if (showHouse || showPet || showCollection || showSetting)
			{
				this.notice_menu.SetActive(true);
			}
			else
			{
				this.notice_menu.SetActive(false);
			}

			this.notice_house.SetActive(false);
			this.notice_pet.SetActive(false);
			this.notice_collection.SetActive(false);
			this.notice_setting.SetActive(false);
		}
	}
	#endregion

	/// <summary>
	/// Formats play time, omitting zero units above seconds: 90,061 seconds reads as 1 day 1 hour 1
	/// min 1 sec, with unit words from localisation.
	/// </summary>
	public string GetPlayTime()
	{
		int year = DataMgr.instance.playYear;
		int sec = DataMgr.instance.playTime;
		int min = sec / 60;
		int hour = min / 60;
		int day = hour / 24;

		sec -= min * 60;
		min -= hour * 60;
		hour -= day * 24;

		this.sb2.Length = 0;
		this.sb2.Append(DataMgr.instance.GetLocalText("playTime"));

		if (year > 0)
		{
			this.sb2.Append(year.ToString());
			this.sb2.Append(DataMgr.instance.GetLocalText("year"));
			this.sb2.Append(" ");
		}

		if (day > 0)
		{
			this.sb2.Append(day.ToString());
			this.sb2.Append(DataMgr.instance.GetLocalText("day"));
			this.sb2.Append(" ");
		}
		
		if (hour > 0)
		{
			this.sb2.Append(hour.ToString());
			this.sb2.Append(DataMgr.instance.GetLocalText("hour"));
			this.sb2.Append(" ");
		}
		
		if (min > 0)
		{
			this.sb2.Append(min.ToString());
			this.sb2.Append(DataMgr.instance.GetLocalText("min"));
			this.sb2.Append(" ");
		}

		this.sb2.Append(sec.ToString());
		this.sb2.Append(DataMgr.instance.GetLocalText("sec"));

		return this.sb2.ToString();
	}

	/// <summary>
	/// Offered when the ad or the gold super worm is off cooldown, out of reuse turns and unused
	/// this round, and the tutorial has reached step 9; otherwise retried in 60 s. Slides the
	/// button 4.61 units in over 0.3 s.
	/// </summary>
	public void ShowSuperWormBtn()
	{
		bool isShowAdWorm = false;
		bool isShowGoldWorm = false;

		if (adSuperWormTime == 0 && adSuperWormReuseTurn.Get() == 0 && !isUseAdSuperWorm)
		{
			isShowAdWorm = true;
		}

		if (goldSuperWormTime == 0 && goldSuperWormReuseTurn.Get() == 0 && !isUseGoldSuperWorm)
		{
			isShowGoldWorm = true;
		}

		if (!isShowAdWorm && !isShowGoldWorm)
		{
			this.superWormBtnTime = 60;
			return;
		}

		if (this.tutorialStep < 9)
		{
			this.superWormBtnTime = 60;
			return;
		}

		this.superWormBtn.SetActive(true);
		this.superWormBtn.GetComponent<RectTransform>().anchoredPosition = this.superWormBtnPos1.GetComponent<RectTransform>().anchoredPosition;

		Hashtable ht = new Hashtable();
		ht.Add("amount", new Vector3(-4.61f, 0, 0));
		ht.Add("time", 0.3f);
		ht.Add("onComplete", "HideSuperWormBtn");
		ht.Add("onCompleteTarget", this.gameObject);
		iTween.MoveBy(this.superWormBtn, ht);
	}

	public void HideSuperWormBtn()
	{
		this.StartCoroutine(this.DelayAndHideSuperWormBtn());
	}

	/// <summary>
	/// Leaves the button for 10 s, slides it out over 1 s, hides it and restarts the 60 s
	/// countdown.
	/// </summary>
	private IEnumerator DelayAndHideSuperWormBtn()
	{
		yield return new WaitForSeconds(10);
		Hashtable ht = new Hashtable();
		ht.Add("amount", new Vector3(4.61f, 0, 0));
		ht.Add("time", 1);
		ht.Add("easetype", iTween.EaseType.linear);
		iTween.MoveBy(this.superWormBtn, ht);
		yield return new WaitForSeconds(1);
		this.superWormBtn.SetActive(false);
		this.superWormBtnTime = 60;
	}

	public void ShowSuperWormSelect()
	{
		this.ShowAdBanner(BANNER_TYPE.SUPER_WORM);
	}

	#region Banner

	/// <summary>
	/// Hands the extra values to the popup before asking it to show the banner of this type.
	/// </summary>
	public void ShowAdBanner(BANNER_TYPE type, MATERIAL_TYPE mType = MATERIAL_TYPE.FABRIC, int composeRes = 0, bool isComposeSuccess = false)
	{
		this.tutorialPanel.SetActive(true);
		tutorialCtrl panel = this.tutorialPanel.GetComponent<tutorialCtrl>();
		panel.mType = mType;
		panel.composeResult = composeRes;
		panel.isComposeOK = isComposeSuccess;
		panel.ShowAdBanner(type, false);
	}
	#endregion

	#region Pop
	public void ShowBuyPop(StoreInfo info, int count = 1)
	{
		this.tutorialPanel.SetActive(true);
		this.tutorialPanel.GetComponent<tutorialCtrl>().ShowBuyPop(info, count);
	}

	public void ShowBuyReallyPop(StoreInfo info)
	{
		this.tutorialPanel.SetActive(true);
		this.tutorialPanel.GetComponent<tutorialCtrl>().ShowBuyReallyPop(info);
	}
	
	#endregion

	#region 구매
	/// <summary>
	/// Charges and delivers a store item, count times over. Money and gold purchases return without
	/// effect when the price exceeds the balance; IAP items start the platform purchase and return,
	/// and are delivered when called again with isPurchaseComplete. After saving, shows the receipt
	/// popup and sends one-time milestone events.
	/// </summary>
	public void BuyGoods(StoreInfo info, int count = 1, bool isPurchaseComplete = false)
	{
		// Price and amount scale with count: three of a 100-price item charge 300.
		IVal price = count > 1 ? info.price.Mul(new IVal(count)) : info.price;
		IVal infoCount = count > 1 ? info.count.Mul(new IVal(count)) : info.count;

		if (info.payType == PAY_TYPE.MONEY)
		{
			if (price.BiggerThan(DataMgr.instance.user.money))
			{
				return;
			}
			
			this.user.SubMoney(price);
		}
		else if (info.payType == PAY_TYPE.GOLD)
		{
			if (price.BiggerThan(DataMgr.instance.user.GetGold()))
			{
				return;
			}
			
			this.user.SubGold(price);
		}
		else if (info.payType == PAY_TYPE.IAP)
		{
			if (!isPurchaseComplete)
			{
				InAppPurchaser.instance.Buy(info);
				return;
			}
		}

		switch (info.goodsType)
		{
			case GOODS_TYPE.MONEY:
				this.user.AddMoney(infoCount);
				break;

			case GOODS_TYPE.GOLD:
				this.user.AddGold(infoCount);
				break;

			case GOODS_TYPE.FOOD:
				this.user.AddFood(Convert.ToInt32(infoCount.ToNumberString()), true);
				break;

			case GOODS_TYPE.SUPER_FOOD:
				this.user.AddSuperFood(Convert.ToInt32(infoCount.ToNumberString()), true);
				break;

			case GOODS_TYPE.WOOD:
				this.user.AddMaterialCount(MATERIAL_TYPE.WOOD, Convert.ToInt32(infoCount.ToNumberString()), true);
				break;

			case GOODS_TYPE.STONE:
				this.user.AddMaterialCount(MATERIAL_TYPE.STONE, Convert.ToInt32(infoCount.ToNumberString()), true);
				break;

			case GOODS_TYPE.METAL:
				this.user.AddMaterialCount(MATERIAL_TYPE.METAL, Convert.ToInt32(infoCount.ToNumberString()), true);
				break;

			case GOODS_TYPE.RANDOM_BOX_NORMAL:
				this.user.AddRandomBox(count, false);
				break;

			case GOODS_TYPE.RANDOM_BOX_HIGH:
				this.user.AddRandomBox(100, true);
				break;

			case GOODS_TYPE.AUTO_FOOD_DAY:
				this.SetAutoFeed(BANNER_TYPE.AUTO_FEED_DAY);
				break;

			case GOODS_TYPE.AUTO_FOOD_WEEK:
				this.SetAutoFeed(BANNER_TYPE.AUTO_FEED_WEEK);
				break;

			case GOODS_TYPE.AUTO_FOOD_MONTH:
				this.SetAutoFeed(BANNER_TYPE.AUTO_FEED_MONTH);
				break;

			case GOODS_TYPE.AUTO_SUPERFOOD_DAY:
				this.SetAutoFeed(BANNER_TYPE.AUTO_FEED_DAY_SUPER);
				break;

			case GOODS_TYPE.AUTO_SUPERFOOD_WEEK:
				this.SetAutoFeed(BANNER_TYPE.AUTO_FEED_WEEK_SUPER);
				break;

			case GOODS_TYPE.AUTO_SUPERFOOD_MONTH:
				this.SetAutoFeed(BANNER_TYPE.AUTO_FEED_MONTH_SUPER);
				break;

			case GOODS_TYPE.SET_1:
				this.user.AddMoney(new IVal("60,000,000,000"));
				this.SetAutoFeed(BANNER_TYPE.AUTO_FEED_MONTH);
				break;

			case GOODS_TYPE.SET_2:
				this.user.AddMoney(new IVal("60,000,000,000"));
				this.SetAutoFeed(BANNER_TYPE.AUTO_FEED_MONTH_SUPER);
				break;

			case GOODS_TYPE.SET_3:
				this.user.AddGold(new IVal(10000));
				this.SetAutoFeed(BANNER_TYPE.AUTO_FEED_WEEK_SUPER);
				this.user.AddMoney(new IVal("10,000,000,000"));
				this.user.SetDict("buy_set_3", 1);
				if (isBottomPanelShow)
				{
					this.bottomPanelCtrl.RefreshPanel();
				}
				break;

			case GOODS_TYPE.NO_ADS:
				this.user.SetDict("isNoAds", 1);
				this.SetNoAds();
				if (isBottomPanelShow)
				{
					this.bottomPanelCtrl.RefreshPanel();
				}
				AdbrixMgr.instance.Adbrix_retention("buy_remove ads");
				break;
		}

		DataMgr.instance.SaveUserData();

		if (this.tutorialStep >= 3)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("goods_");
			sb.Append((int)info.goodsType);
			this.ShowTutorial(101, string.Format(DataMgr.instance.GetLocalText("tuto_101"), string.Format(DataMgr.instance.GetLocalText(sb.ToString()), infoCount.ToString())));
		}

		if (info.goodsType == GOODS_TYPE.FOOD || info.goodsType == GOODS_TYPE.SUPER_FOOD || info.goodsType == GOODS_TYPE.WOOD || info.goodsType == GOODS_TYPE.STONE || info.goodsType == GOODS_TYPE.METAL || info.goodsType == GOODS_TYPE.RANDOM_BOX_HIGH || info.goodsType == GOODS_TYPE.MONEY || info.goodsType == GOODS_TYPE.GOLD || info.goodsType == GOODS_TYPE.AUTO_FOOD_DAY || info.goodsType == GOODS_TYPE.AUTO_FOOD_WEEK || info.goodsType == GOODS_TYPE.AUTO_FOOD_MONTH || info.goodsType == GOODS_TYPE.AUTO_SUPERFOOD_DAY || info.goodsType == GOODS_TYPE.AUTO_SUPERFOOD_WEEK || info.goodsType == GOODS_TYPE.AUTO_SUPERFOOD_MONTH || info.goodsType == GOODS_TYPE.SET_1 || info.goodsType == GOODS_TYPE.SET_2 || info.goodsType == GOODS_TYPE.SET_3)
		{
			StringBuilder sb = new StringBuilder();
			int c = 0;
			int type = 0;

			switch (info.goodsType)
			{
				case GOODS_TYPE.FOOD:
					sb.Append("buy_petfood");
					c = Convert.ToInt32(infoCount.ToNumberString());
					type = 0;
					break;

				case GOODS_TYPE.SUPER_FOOD:
					sb.Append("buy_petsuperfood");
					c = Convert.ToInt32(infoCount.ToNumberString());
					type = 0;
					break;

				case GOODS_TYPE.WOOD:
					sb.Append("buy_wood");
					c = Convert.ToInt32(infoCount.ToNumberString());
					type = 1;
					break;

				case GOODS_TYPE.STONE:
					sb.Append("buy_stone");
					c = Convert.ToInt32(infoCount.ToNumberString());
					type = 1;
					break;

				case GOODS_TYPE.METAL:
					sb.Append("buy_metal");
					c = Convert.ToInt32(infoCount.ToNumberString());
					type = 1;
					break;

				case GOODS_TYPE.RANDOM_BOX_HIGH:
					sb.Append("buy_material box_purple");
					c = 100;
					type = 2;
					break;

				case GOODS_TYPE.MONEY:
					switch (info.id)
					{
						case 1:
							sb.Append("buy_money_10billion");
							c = 1;
							type = 3;
							break;

						case 2:
							sb.Append("buy_money_30billion");
							c = 1;
							type = 3;
							break;

						case 3:
							sb.Append("buy_money_50billion");
							c = 1;
							type = 3;
							break;

						case 4:
							sb.Append("buy_money_110billion");
							c = 1;
							type = 3;
							break;

						case 5:
							sb.Append("buy_money_600billion");
							c = 1;
							type = 3;
							break;

						case 6:
							sb.Append("buy_money_1300billion");
							c = 1;
							type = 3;
							break;
					}

					break;

				case GOODS_TYPE.GOLD:
					switch (info.id)
					{
						case 7:
							sb.Append("buy_gold_10K");
							c = 1;
							type = 3;
							break;

						case 8:
							sb.Append("buy_gold_30K");
							c = 1;
							type = 3;
							break;

						case 9:
							sb.Append("buy_gold_50K");
							c = 1;
							type = 3;
							break;

						case 10:
							sb.Append("buy_gold_110K");
							c = 1;
							type = 3;
							break;

						case 11:
							sb.Append("buy_gold_600K");
							c = 1;
							type = 3;
							break;

						case 12:
							sb.Append("buy_gold_1.3million");
							c = 1;
							type = 3;
							break;
					}

					break;

				case GOODS_TYPE.AUTO_FOOD_DAY:
					sb.Append("buy_petfood_auto_1day");
					c = 1;
					type = 3;
					break;

				case GOODS_TYPE.AUTO_FOOD_WEEK:
					sb.Append("buy_petfood_auto_1week");
					c = 1;
					type = 3;
					break;

				case GOODS_TYPE.AUTO_FOOD_MONTH:
					sb.Append("buy_petfood_auto_1month");
					c = 1;
					type = 3;
					break;

				case GOODS_TYPE.AUTO_SUPERFOOD_DAY:
					sb.Append("buy_petsuperfood_auto_1day");
					c = 1;
					type = 3;
					break;

				case GOODS_TYPE.AUTO_SUPERFOOD_WEEK:
					sb.Append("buy_petsuperfood_auto_1week");
					c = 1;
					type = 3;
					break;
					
				case GOODS_TYPE.AUTO_SUPERFOOD_MONTH:
					sb.Append("buy_petsuperfood_auto_1month");					
					c = 1;
					type = 3;
					break;

				case GOODS_TYPE.SET_1:
					sb.Append("buy_1set");
					c = 1;
					type = 3;
					break;


				case GOODS_TYPE.SET_2:
					sb.Append("buy_2set");
					c = 1;
					type = 3;
					break;


				case GOODS_TYPE.SET_3:
					sb.Append("buy_3set");
					c = 1;
					type = 3;
					break;
			}

			// Purchase counters add up the amount bought; the key gets the highest threshold
			// reached (250 wood gives buy_wood 200) and each such key is sent once, marked in
			// PlayerPrefs.
			int savedCount = PlayerPrefs.GetInt(sb.ToString());
			savedCount += c;
			PlayerPrefs.SetInt(sb.ToString(), savedCount);
			
			if (type == 0)
			{
				int[] _countList = {100, 50, 30, 20, 15, 10, 5, 3, 1};
				
				for (int i = 0; i < _countList.Length; i++)
				{
					if (savedCount >= _countList[i])
					{
						sb.Append(" ");
						sb.Append(_countList[i].ToString());
						break;
					}
				}
			}
			else if (type == 1)
			{
				int[] _countList = {1000000, 100000, 10000, 1000, 500, 300, 200, 100, 50, 30, 20, 10, 5, 3, 1};
				
				for (int i = 0; i < _countList.Length; i++)
				{
					if (savedCount >= _countList[i])
					{
						sb.Append(" ");
						sb.Append(_countList[i].ToString());
						break;
					}
				}
			}
			else if (type == 2)
			{
				int[] _countList = {2000, 1500, 1000, 500, 300, 100};
				
				for (int i = 0; i < _countList.Length; i++)
				{
					if (savedCount >= _countList[i])
					{
						sb.Append(" ");
						sb.Append(_countList[i].ToString());
						break;
					}
				}
			}
			else if (type == 3)
			{
				int[] _countList = {20, 15, 10, 5, 3, 1};
				
				for (int i = 0; i < _countList.Length; i++)
				{
					if (savedCount >= _countList[i])
					{
						sb.Append(" ");
						sb.Append(_countList[i].ToString());
						break;
					}
				}
			}

			if (PlayerPrefs.GetInt(sb.ToString()) == 0)
			{
				PlayerPrefs.SetInt(sb.ToString(), 1);
 
				AdbrixMgr.instance.Adbrix_retention(sb.ToString());
			}
		}
	}
	#endregion

	#region 랜덤박스

	/// <summary>
	/// High box odds out of 100: metal 45, fabric 35, brick 10, bolt 10; normal box: wood 40, stone
	/// 40, metal 15, fabric 5. Continuous mode rolls count times, adds totals per type and stores
	/// the rolled list on the popup for display.
	/// </summary>
	private void DrawRandomBox(bool isHigh, bool isContinue = false, int count = 1)
	{
		if (isHigh)
		{
			if (isContinue)
			{
				int metalCount = 0;
				int fabricCount = 0;
				int brickCount = 0;
				int boltCount = 0;

				if (this.tutorialPanel.GetComponent<tutorialCtrl>()._mTypes == null)
				{
					this.tutorialPanel.GetComponent<tutorialCtrl>()._mTypes = new List<MATERIAL_TYPE>();
				}

				List<MATERIAL_TYPE> _mTypes = this.tutorialPanel.GetComponent<tutorialCtrl>()._mTypes;

				_mTypes.Clear();

				for (int i = 0; i < count; i++)
				{
					int r = UnityEngine.Random.Range(0, 100);

					if (r < 45)
					{
						_mTypes.Add(MATERIAL_TYPE.METAL);
						metalCount++;
					}
					else if (r < 80)
					{
						_mTypes.Add(MATERIAL_TYPE.FABRIC);
						fabricCount++;
					}
					else if (r < 90)
					{
						_mTypes.Add(MATERIAL_TYPE.BRICK);
						brickCount++;
					}
					else if (r < 100)
					{
						_mTypes.Add(MATERIAL_TYPE.BOLT);
						boltCount++;
					}
				}

				if (metalCount > 0)
				{
					this.user.AddMaterialCount(MATERIAL_TYPE.METAL, metalCount);
				}
				
				if (fabricCount > 0)
				{
					this.user.AddMaterialCount(MATERIAL_TYPE.FABRIC, fabricCount);
				}
				
				if (brickCount > 0)
				{
					this.user.AddMaterialCount(MATERIAL_TYPE.BRICK, brickCount);
				}
				
				if (boltCount > 0)
				{
					this.user.AddMaterialCount(MATERIAL_TYPE.BOLT, boltCount);
				}

				this.ShowAdBanner(BANNER_TYPE.RANDOM_BOX_HIGH_CONTINUE);
			}
			else
			{
				int r = UnityEngine.Random.Range(0, 100);
				
				MATERIAL_TYPE type = MATERIAL_TYPE.METAL;
				
				if (r < 45)
				{
					type = MATERIAL_TYPE.METAL;
				}
				else if (r < 80)
				{
					type = MATERIAL_TYPE.FABRIC;
				}
				else if (r < 90)
				{
					type = MATERIAL_TYPE.BRICK;
				}
				else if (r < 100)
				{
					type = MATERIAL_TYPE.BOLT;
				}

				this.user.AddMaterialCount(type, 1);

				this.ShowAdBanner(BANNER_TYPE.RANDOM_BOX_HIGH, type);
			}

			StringBuilder sb = new StringBuilder();
			sb.Append("open_material_box_purple");
			int savedCount = PlayerPrefs.GetInt(sb.ToString());
			savedCount++;
			PlayerPrefs.SetInt(sb.ToString(), savedCount);
			if (savedCount == 100 || savedCount == 300 || savedCount == 500 || savedCount == 1000 || savedCount == 1500)
			{
				sb.Append(" ");
				sb.Append(savedCount.ToString());
 
				AdbrixMgr.instance.Adbrix_retention(sb.ToString());
			}
			else if (savedCount == 2000)
			{
				sb.Append(" 2000over");
 
				AdbrixMgr.instance.Adbrix_retention(sb.ToString());
			}
		}
		else
		{
			int r = UnityEngine.Random.Range(0, 100);
			
			MATERIAL_TYPE type = MATERIAL_TYPE.WOOD;
			
			if (r < 40)
			{
				type = MATERIAL_TYPE.WOOD;
			}
			else if (r < 80)
			{
				type = MATERIAL_TYPE.STONE;
			}
			else if (r < 95)
			{
				type = MATERIAL_TYPE.METAL;
			}
			else if (r < 100)
			{
				type = MATERIAL_TYPE.FABRIC;
			}
			
			this.user.AddMaterialCount(type, 1);

			this.ShowAdBanner(BANNER_TYPE.RANDOM_BOX_NORMAL, type);
		}
	}

	/// <summary>
	/// h == 1 selects the high box; one box is taken, drawn and saved.
	/// </summary>
	public void UseRandomBox(int h)
	{
		bool isHigh = false;

		if (h == 1)
		{
			isHigh = true;
		}

		this.user.SubRandomBox(1, isHigh);
		this.DrawRandomBox(isHigh);
		DataMgr.instance.SaveUserData();
	}

	/// <summary>
	/// Opens up to 50 high boxes at once; a single box falls back to UseRandomBox.
	/// </summary>
	public void UseRandomBoxContinue()
	{
		int count = this.user.GetRandomBox(true);

		if (count <= 0)
		{
			return;
		}

		if (count == 1)
		{
			this.UseRandomBox(1);

			return;
		}

		if (count > 50)
		{
			count = 50;
		}

		this.user.SubRandomBox(count, true);
		this.DrawRandomBox(true, true, count);
		DataMgr.instance.SaveUserData();
	}
	#endregion

	#region Notice

	/// <summary>
	/// Shows the next queued quest text, if any.
	/// </summary>
	private void CheckRemainCompleteText()
	{
		if (this._completeText.Count > 0)
		{
			this.SetCompleteNotice(this._completeText[0]);
			this._completeText.RemoveAt(0);
		}
	}

	/// <summary>
	/// Quest banners are queued: while one is showing, new texts wait in _completeText and appear
	/// in order as each banner finishes.
	/// </summary>
	public void SetCompleteNotice(string txt)
	{
		if (!this.completeNotice.activeSelf)
		{
			this.completeNoticeText.text = string.Format(DataMgr.instance.GetLocalText("questCompleteNotice"), txt);
			this.StartCoroutine(this.ShowCompleteNotice());
		}
		else
		{
			this._completeText.Add(txt);
		}
	}

	/// <summary>
	/// Slides in over 0.3 s, holds 1.5 s, slides back, hides, then shows the next queued text.
	/// </summary>
	private IEnumerator ShowCompleteNotice()
	{
		SoundMgr.instance.PlaySound(SoundMgr.instance.s_notice);
		this.completeNotice.SetActive(true);

		{
			Hashtable ht = new Hashtable();
			ht.Add("position", this.completeNoticePos2.transform.position);
			ht.Add("time", 0.3f);
			ht.Add("easetype", iTween.EaseType.linear);
			iTween.MoveTo(this.completeNotice, ht);
		}

		yield return new WaitForSeconds(1.5f);

		{
			Hashtable ht = new Hashtable();
			ht.Add("position", this.completeNoticePos1.transform.position);
			ht.Add("time", 0.3f);
			ht.Add("easetype", iTween.EaseType.linear);
			iTween.MoveTo(this.completeNotice, ht);
		}

		yield return new WaitForSeconds(0.4f);
		this.completeNotice.SetActive(false);
		this.CheckRemainCompleteText();
	}
	#endregion

	public void OpenTrashCan()
	{
		SoundMgr.instance.PlaySound(SoundMgr.instance.s_trashcan);
	}

	public void OpenServicePanel()
	{
		this.OpenBottomPanel((int)PANEL_TYPE.SERVICE);
	}

	/// <summary>
	/// Debug-only shortcut after the tutorial: sets a random year 1 to 100, a combo below the
	/// requirement and counts totalling 9 per year plus the combo, then ends the move as if the
	/// timer ran out. Counts 0 to 3 take tAttr / (5 - i) of what is left, shifted by up to a third,
	/// and Attr_5 gets the remainder; year 10 with combo 4 shares 94.
	/// </summary>
	public void RandomYearEnd()
	{
		if (this.tutorialStep < 3 || !DataMgr.instance.isDebugMode || !this.isRandomYearOK)
		{
			return;
		}

		// year
		int nYear = UnityEngine.Random.Range(1, 101);
		this.year.Set(nYear);
		this.paper.GetComponentInChildren<Text>().text = nYear.ToString();

		//combo
		this.comboMax = new SInt(3 + this.year.Get());
		this.comboCount.Set(UnityEngine.Random.Range(0, this.comboMax.Get()));

		// obtain
		int tAttr = 0;
		int d = 8;

		for (int i = 0; i < nYear; i++)
		{
			tAttr += d + 1;
		}

		tAttr += this.comboCount.Get();

		for (int i = 0; i < 5; i++)
		{
			if (i != 4)
			{
				int val = tAttr / (5 - i);
				int n = UnityEngine.Random.Range(-val / 3, val / 3);

				val += n;

				this._obtain[i].Set(val);
				this._obtainText[i].text = val.ToString();
				tAttr -= val;
			}
			else
			{
				this._obtain[i].Set(tAttr);
				this._obtainText[i].text = tAttr.ToString();
			}
		}

		this.totalObtainCount = tAttr;
		this.totalObtainText.text = string.Format(DataMgr.instance.GetLocalText("totalObtain"), totalObtainCount.ToString());

		this.RefreshComboBar();

		this.isMoveAttr = true;
		this.EndTouch();
	}
	#region Best Record

	/// <summary>
	/// Scans the collection for the highest year and the largest reward.
	/// </summary>
	private void SetBestRecord()
	{
		this.bestYearRecord = new SInt(0);
		int maxBestYear = 0;
		this.bestRewardRecord = new IVal(0);

		for (int i = 0; i < DataMgr.instance.user._collection.Count; i++)
		{
			CollectionInfo _info = DataMgr.instance.user._collection[i];
			int _year = _info.bestYear.Get();

			if (_year > maxBestYear)
			{
				maxBestYear = _year;
			}

			if (_info.bestReward.BiggerThan(this.bestRewardRecord))
			{
				this.bestRewardRecord.Set(_info.bestReward);
			}
		}

		this.bestYearRecord.Set(maxBestYear);
	}
	#endregion

	#region No Ads
	/// <summary>
	/// With no-ads owned, removes the banner and moves the listed UI up 120 units.
	/// </summary>
	private void SetNoAds()
	{
		if (this.user.GetDict("isNoAds").Get() == 1)
		{
			this.isNoAds = true;
			AdMgr.instance.RemoveBanner();

			for (int i = 0; i < this._noAdsMove.Length; i++)
			{
				this._noAdsMove[i].GetComponent<RectTransform>().anchoredPosition += new Vector2(0, 120);
			}
		}
	}
	#endregion

	#region Firework
	/// <summary>
	/// Three confetti bursts 0.8 s apart at random offsets and five fireworks p_firework_0..4, 0.4
	/// s apart.
	/// </summary>
	public void SetFest()
	{
		SoundMgr.instance.PlaySound(SoundMgr.instance.s_firework);

		this.StartCoroutine(this.SetConfetti());
		this.StartCoroutine(this.SetFirework());
	}
	
	private IEnumerator SetConfetti()
	{
		for (int i = 0; i < 3; i++)
		{
			Vector3 pos = new Vector3(this.fireworkParent.transform.position.x + UnityEngine.Random.Range(-1f, 1f), this.fireworkParent.transform.position.y, this.fireworkParent.transform.position.z);
			GameObject flyParticle = this.GetObj("p_confetti", pos, this.fireworkParent); 

			flyParticle.GetComponentInChildren<ParticleSystem>().Play();
			flyParticle.GetComponent<ActiveCtrl>().DeActive(3);

			yield return new WaitForSeconds(0.8f);
		}
	}
	
	private IEnumerator SetFirework()
	{
		StringBuilder str = new StringBuilder();
		
		for (int i = 0; i < 5; i++)
		{
			str.Length = 0;
			str.Append("p_firework_");
			str.Append(i);
			
			GameObject flyParticle = this.GetObj(str.ToString(), this.fireworkParent.transform.position, this.fireworkParent); 
			flyParticle.GetComponentInChildren<ParticleSystem>().Play();
			flyParticle.GetComponent<ActiveCtrl>().DeActive(1.5f);
			
			yield return new WaitForSeconds(0.4f);
		}
	}
	#endregion

	#region Social
	public void ShowAchievementUI()
	{
		PlatformMgr.instance.ShowAchievementUI();
	}

	public void ShowLeaderboardUI()
	{
		PlatformMgr.instance.ShowLeaderboardUI();
	}
	#endregion

	#region Daily Coupon
	/// <summary>
	/// A coupon counts as new when one is active and it differs from the last used code, compared
	/// in upper case.
	/// </summary>
	private void CheckNewDailyCoupon()
	{
		this.isNewCoupon = false;

		string curCoupon = DataMgr.instance.getActiveCoupon();

		if (curCoupon != string.Empty && curCoupon != DataMgr.instance.user.GetString("usedCouponCode").ToUpper())
		{
			this.isNewCoupon = true;
		}
	}
	#endregion

	#region Camera Shake
	/// <summary>
	/// After 0.3 s jitters the camera within _amount of its start position for _duration seconds,
	/// then puts it back.
	/// </summary>
	private IEnumerator CameraShake(float _amount, float _duration)
	{
		yield return new WaitForSeconds(0.3f);

		float timer = 0;

		while (timer <= _duration)
		{
			c.transform.localPosition = (Vector3)(UnityEngine.Random.insideUnitCircle * _amount) + this.oriCameraPos;
			timer += Time.deltaTime;
			
			yield return null;
		}
		
		c.transform.localPosition = this.oriCameraPos;
	}
	#endregion
}
