/*
 * Holds one player's saved progress and the rules for changing it. Most single values live in
 * _dict under string keys made of a prefix plus an id or enum name. Id sets and fixed-size arrays
 * live in _list, timestamps in _time, and gold in _iVal. Most getters create a missing entry with
 * a default (0, an empty list or a zero-filled list), so reading a key can add it to the saved
 * data. Changes to money, materials, houses, pets and collections then call the DataMgr, GameMgr,
 * SoundMgr and PlatformMgr singletons to save, refresh the UI, report quest progress, set
 * PlayerPrefs notice flags and send retention events.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;

namespace DataType
{
    /// <summary>
    /// Serializable so the whole object graph, including every dictionary below, can be written out
    /// and read back as the player's save.
    /// </summary>
    [Serializable] public class UserData {
        /// <summary>
        /// Money is kept as an IVal rather than an int and is only changed through AddMoney and
        /// SubMoney, which also save and refresh the UI.
        /// </summary>
        public IVal money; // 재화
		/// <summary>
		/// Shared store for nearly every integer counter and flag. Keys from different features
		/// (quest steps, pet levels, materials, trash, upgrades) all live here side by side, so a
		/// new key prefix must not collide with an existing one.
		/// </summary>
		public Dictionary<string, SInt> _dict = null;
		/// <summary>
		/// Named lists of SInt, used both as id sets (house, item, ginseng, pet, usedEventCoupon)
		/// and as fixed-length arrays (card, cardLife, box, HighAttr, puzzle).
		/// </summary>
		public Dictionary<string, List<SInt>> _list = null;
		/// <summary>
		/// Timer timestamps keyed by name; GetTime falls back to a fixed past moment when a key is
		/// absent.
		/// </summary>
		public Dictionary<string, DateTime> _time = null;
		/// <summary>
		/// One CollectionInfo per collected character id, kept unique by SetCollectionInfo.
		/// </summary>
		public List<CollectionInfo> _collection = null;
        public Dictionary<string, IVal> _iVal = null;
        /// <summary>
        /// May be null after loading, which is why GetString and SetString create it on demand.
        /// </summary>
        public Dictionary<string, string> _string = null;

        /// <summary>
        /// Starting state for a new player: the given money, empty stores, and house 1 selected
        /// through the "houseId" key that InitHouseList and AddHouse later write to in place.
        /// </summary>
        public UserData(int money) {
            this.money = new IVal(money);
            this._dict = new Dictionary<string, SInt>();

            // InitHouseList and ChoiceHouse index _dict["houseId"] directly, so this key must
            // exist before they run.
            this._dict.Add("houseId", new SInt(1));
            this._list = new Dictionary<string, List<SInt>>();
            this._time = new Dictionary<string, DateTime>();
            this._collection = new List<CollectionInfo>();
			this._iVal = new Dictionary<string, IVal>();
			this._string = new Dictionary<string, string>();

		}

        /// <summary>
        /// Rebuilds a UserData from a UserInfo by copying money and the _dict, _list and _time
        /// entries into new dictionaries; collections, IVal values and strings start empty.
        /// </summary>
        public UserData(UserInfo info)
        {
            money = new IVal(info.money);
            _dict = new Dictionary<string, SInt>(info._dict);
            _list = new Dictionary<string, List<SInt>>(info._list);
            _time = new Dictionary<string, DateTime>(info._time);
            _collection = new List<CollectionInfo>();
            _iVal = new Dictionary<string, IVal>();
            _string = new Dictionary<string, string>();
        }

        /// <summary>
        /// Order matters here: the balance changes and is saved before the UI refresh, so
        /// RefreshMoney and the notice checks below read the new amount.
        /// </summary>
        public void AddMoney(IVal val)
        {
            SoundMgr.instance.PlaySound(SoundMgr.instance.s_money);
            money.Add(val);
            DataMgr.instance.SaveUserData();
            GameMgr.instance.RefreshMoney();

            // Earning money can make a house or pet affordable, so both notice flags are
            // recomputed after every change.
            CheckHouseAvailable();
            CheckPetAvailable();
            GameMgr.instance.CheckMenuNotice();
            GameMgr.instance.ShowDiff(GameMgr.instance.moneyText, val.ToString(), true);
        }

        /// <summary>
        /// Same sequence as AddMoney, but SPEND_MONEY quest progress is reported with the spent
        /// amount before the save, so that progress goes into the same save.
        /// </summary>
        public void SubMoney(IVal val)
        {
            SoundMgr.instance.PlaySound(SoundMgr.instance.s_spend);
            money.Sub(val);
            DataMgr.instance.CheckQuestComplete(QUEST_TYPE.SPEND_MONEY, val);
            DataMgr.instance.SaveUserData();
            GameMgr.instance.RefreshMoney();

            CheckHouseAvailable();
            CheckPetAvailable();
            GameMgr.instance.CheckMenuNotice();
            GameMgr.instance.ShowDiff(GameMgr.instance.moneyText, val.ToString(), false);
        }

        // 골드
        public IVal GetGold()
        {
            // GetIVal inserts a zero entry on first read, so a player with no gold yet gets a 0
            // value instead of a missing key.
            return GetIVal("gold");
        }

        /// <summary>
        /// Adds to the existing "gold" IVal in place, or stores a fresh copy of val on the first
        /// gain, then saves and refreshes the gold display.
        /// </summary>
        public void AddGold(IVal val)
        {
            SoundMgr.instance.PlaySound(SoundMgr.instance.s_material);
            if (_iVal.ContainsKey("gold"))
            {
                _iVal["gold"].Add(val);
            }
            else
            {
                _iVal.Add("gold", new IVal(val));
            }
            DataMgr.instance.SaveUserData();
            GameMgr.instance.RefreshGold();
            GameMgr.instance.ShowDiff(GameMgr.instance.goldText, val.ToString(), true);
        }

        /// <summary>
        /// Subtracts from the stored gold in place and then runs the same save, refresh and display
        /// steps as AddGold.
        /// </summary>
        public void SubGold(IVal val)
        {
            SoundMgr.instance.PlaySound(SoundMgr.instance.s_spend);
            if (_iVal.ContainsKey("gold"))
            {
                _iVal["gold"].Sub(val);
            }
            else
            {
                _iVal.Add("gold", new IVal(val));
            }
            DataMgr.instance.SaveUserData();
            GameMgr.instance.RefreshGold();
            GameMgr.instance.ShowDiff(GameMgr.instance.goldText, val.ToString(), false);
        }

        // 집 살 수 있는지 체크
        public void CheckHouseAvailable() {

			for (int i = 0; i < DataMgr.instance._houseData.Count; i++) {

				var info = DataMgr.instance._houseData[i];

                // A house counts only if it is not owned, money covers its cost, and no
                // construction is running (timer at zero and no construct icon).
                if (!IsHaveHouse(info.id) && !info.cost.BiggerThan(money) && GameMgr.instance.houseConstructTime == 0 && GameMgr.instance.houseConstructIcon == null) {
                    // 재료도 있는지 체크
					bool hasMaterials = true;
					// Checks each material type up to MATERIAL_TYPE.MAX. A requirement of 0 is
					// skipped, so a house with no material needs passes on cost alone.
					for (int j = 0; j < (int)MATERIAL_TYPE.MAX; j++) {

						int need = info._m[j].Get();

						if (need > 0 && DataMgr.instance.user.GetMaterialCount((MATERIAL_TYPE)j) < need) {
							hasMaterials = false;
						}
					}
					
                    if (hasMaterials) {
						PlayerPrefs.SetInt("isNoticeHouse", 1);
						return;
					} 
                }
            }

			PlayerPrefs.SetInt("isNoticeHouse", 0);
        }

		// 펫 살 수 있는지 체크
		public void CheckPetAvailable() {

			// Like CheckHouseAvailable, but only ownership and cost are tested; the first match
			// sets the pet notice flag to 1 and returns.
			for (int i = 0; i < DataMgr.instance._petData.Count; i++) {

				var info = DataMgr.instance._petData[i];

				if (!IsHavePet(info.id) && !info.cost.BiggerThan(money)) {
					// 재료 신경 안쓰겠음 
					PlayerPrefs.SetInt("isNoticePet", 1);
					return;
				}
			}

			PlayerPrefs.SetInt("isNoticePet", 0);
		}

        /// <summary>
        /// Existing entries are updated in place with Set rather than replaced, so an SInt that
        /// GetDict returned earlier keeps showing the current value.
        /// </summary>
        public void SetDict(string k, int v) {
            if (_dict.ContainsKey(k)) {
                _dict[k].Set(v);
            } else {
                _dict.Add(k, new SInt(v));
            }
        }

        /// <summary>
        /// Reading an unknown key inserts 0 and returns that stored object, so callers may mutate
        /// the result directly (for example GetQuestStep(...).Set).
        /// </summary>
        public SInt GetDict(string k)
        {
            if (!_dict.ContainsKey(k))
            {
                _dict.Add(k, new SInt(0));
            }

            return _dict[k];
        }

        /// <summary>
        /// Stores a new IVal built from v rather than v itself, so the caller's object and the
        /// stored one are separate.
        /// </summary>
        public void SetIVal(string k, IVal v)
		{
			if (_iVal.ContainsKey(k))
			{
				_iVal[k].Set(new IVal(v));
			}
			else
			{
				_iVal.Add(k, new IVal(v));
			}
		}

        /// <summary>
        /// Same create-on-read rule as GetDict, with a zero IVal as the default.
        /// </summary>
        public IVal GetIVal(string k)
        {
            if (!_iVal.ContainsKey(k))
            {
                _iVal.Add(k, new IVal(0));
            }

            return _iVal[k];
        }

        /// <summary>
        /// Missing keys are stored as an empty string, so a read never returns null for the value.
        /// </summary>
        public string GetString(string k)
        {
            if(_string == null)
            {
                _string = new Dictionary<string, string>();
            }

            if (!_string.ContainsKey(k))
            {
                _string.Add(k, string.Empty);
            }

			return _string[k];
        }

        public void SetString(string k, string v)
        {
            if (_string == null)
            {
                _string = new Dictionary<string, string>();
            }

            if (_string.ContainsKey(k))
			{
				_string[k] = v;
			}
			else
			{
				_string.Add(k, v);
			}
        }

        /// <summary>
        /// Private helper: adds or overwrites a timestamp under k.
        /// </summary>
        void SetTime(string k, DateTime t)
        {
            if (_time.ContainsKey(k))
            {
                _time[k] = t;
            }
            else
            {
                _time.Add(k, t);
            }
        }

        /// <summary>
        /// A missing key returns a fixed moment in the past, so every "seconds remaining" getter
        /// below reports a negative value, meaning no timer is running.
        /// </summary>
        DateTime GetTime(string k)
        {
            if (_time.ContainsKey(k))
            {
                return _time[k];
            }
            else
            {
                return Convert.ToDateTime("2018-01-01 00:00:00");
            }
        }

		///////////////////////////////////////////////////////////////////////////////////
		// 게임 1판당 값들 
		///////////////////////////////////////////////////////////////////////////////////

		public int Get1GameCount(ONEGAME_COUNT_TYPE type) {

			// Per-game counters are keyed by the ONEGAME_COUNT_TYPE name in _dict, so they share
			// space with every other _dict key.
			return GetDict(type.ToString()).Get();
		}

		/// <summary>
		/// Increments an existing counter in place, or starts it at 1 through SetDict.
		/// </summary>
		public void Add1GameCount(ONEGAME_COUNT_TYPE type) {

			if (_dict.ContainsKey(type.ToString())) {
				_dict[type.ToString()].Add(1);
			} else {
				SetDict(type.ToString(), 1);
			}
		}

		public void Set1GameCount(ONEGAME_COUNT_TYPE type, int v) {

			SetDict(type.ToString(), v);
		}

		/// <summary>
		/// Sets every counter from index 0 up to ONEGAME_COUNT_TYPE.MAX to 0, so each counter key
		/// exists afterward even if it was never used.
		/// </summary>
		public void Reset1GameCount() {

			for (int i = 0; i < (int)ONEGAME_COUNT_TYPE.MAX; i++) {

				SetDict(((ONEGAME_COUNT_TYPE)i).ToString(), 0);
			}
		}

        /// //////////////////////////////////////////////////////////////////////////////

        // 튜토리얼 단계
        public int GetTutorialStep() {

			return GetDict("tutorialStep").Get();
        }       

		/// <summary>
		/// Unlike most setters here, this one saves at once, so tutorial progress survives a quit
		/// right after a step.
		/// </summary>
		public void SetTutorialStep(int v) {

			SetDict("tutorialStep", v);
			DataMgr.instance.SaveUserData();
        }

        ////////////////////////////////////////////////////////////////////////////

		// 집 id
        public int GetHouseId() {

            return GetDict("houseId").Get();
        }       

        /// <summary>
        /// Runs only once per save: if the "house" list already exists, nothing changes. Otherwise
        /// the player owns house 1 and house 1 is selected.
        /// </summary>
        public void InitHouseList() {
            
			if (_list.ContainsKey("house")) {
				return;
			}
			_list.Add("house", new List<SInt>());
			_list["house"].Add(new SInt(1));
			_dict["houseId"].Set(1);
        }

        public void AddHouse(int id) {

            if (!IsHaveHouse(id)) {// 없으면 추가 

				// Buying house 2 unlocks the oneG achievement at full progress.
				if (id == 2) {
					PlatformMgr.instance.UnlockAchievement(ACHIEVEMENT_ID.oneG, 100.0f);
				}
                
				_list["house"].Add(new SInt(id));
				SetDict("constructionHouse", id);			
                DataMgr.instance.CheckQuestComplete(QUEST_TYPE.HOUSE_BUY, new IVal(1));	
				 
				// A PlayerPrefs counter under "buy_house" counts purchases, and the event name
				// carries the new count; for example the third purchase sends "buy_house 3".
				StringBuilder sb_retent = new StringBuilder();
				sb_retent.Append("buy_house");
				int buyCount = PlayerPrefs.GetInt(sb_retent.ToString());
				buyCount++;
				PlayerPrefs.SetInt(sb_retent.ToString(), buyCount);
				sb_retent.Append(" ");
				sb_retent.Append(buyCount.ToString());
				AdbrixMgr.instance.Adbrix_retention(sb_retent.ToString());
            }

            _dict["houseId"].Set(id);

        }

		// 집 변경
		public void ChoiceHouse(int id) {

            _dict["houseId"].Set(id);
			
			GameMgr.instance.SetHouse();
        }

        /// <summary>
        /// The id recorded by AddHouse as the house most recently started.
        /// </summary>
        public SInt GetConstructionHouse() {

			return GetDict("constructionHouse");
        }

        // 황금의 눈 구매 
        public void SetGoldSuperWormTime() {

            SetTime("goldSuperWormTime", System.DateTime.Now);
			GameMgr.instance.GetTimes();
        }

		// 황금의 눈 시간
        public double GetGoldSuperWormTime() {

            var prev = GetTime("goldSuperWormTime");
            var now = System.DateTime.Now;
            var result = prev - now;
            return result.TotalSeconds;
		}

        // 자동 먹이주기 구매
        public void SetAutoFeed(int v, bool isSuper) {

            SetTime("autoFeedTime", System.DateTime.Now);
            SetDict("autoFeedMin", v);

            if (isSuper) {
                SetDict("isSuperAutoFeed", 1);
            } else {
                SetDict("isSuperAutoFeed", 0);
            }
        }

		// 강화된 먹이주기인지
		public bool isSuperAutoFeed() {
			return GetDict("isSuperAutoFeed").Get() == 1;
        }

        // 자동 먹이주기 시간
        public double GetAutoFeedTime() {

            var prev = GetTime("autoFeedTime");
            var now = System.DateTime.Now;
            var result = prev - now;
            return result.TotalSeconds;
        }
        public SInt GetAutoFeedMin() {

			return GetDict("autoFeedMin");
        }

		///////////////////////////////////////////////////////////////////////////////////

		// 퀘스트 완료했는지
        public int GetQuestCompleteAlready(int number) {

			StringBuilder sb = new StringBuilder();
            sb.Append("already_");
            sb.Append(number.ToString());

            return GetDict(sb.ToString()).Get();
        }

        public void SetQuestCompleteAlready(int number, int v) {

			StringBuilder sb = new StringBuilder();
            sb.Append("already_");
            sb.Append(number.ToString());

            SetDict(sb.ToString(), v);
        }

		// 타입별 퀘스트 목표 달성
        public SInt GetQuestStep(QUEST_TYPE type) {

            return GetDict(type.ToString());
        }

        public void SetQuestStep(QUEST_TYPE type, int v) {

            SetDict(type.ToString(), v);
        }

		// 퀘스트별 목표 달성
		public SInt GetQuestStep(int number) {

			StringBuilder sb = new StringBuilder();
			sb.Append("QuestStep_");
			sb.Append(number.ToString());

			return GetDict(sb.ToString());
		}

		/// <summary>
		/// Setting any quest's step to exactly 1 triggers the oneH achievement unlock before the
		/// value is stored.
		/// </summary>
		public void SetQuestStep(int number, int v) {

			if (v == 1) {
				PlatformMgr.instance.UnlockAchievement(ACHIEVEMENT_ID.oneH, 100.0f);
			}

			StringBuilder sb = new StringBuilder();
			sb.Append("QuestStep_");
			sb.Append(number.ToString());

			SetDict(sb.ToString(), v);
		}

		// 년도별 자라는 횟수
		public SInt GetGrowCount(int year) {

			StringBuilder sb = new StringBuilder();
			sb.Append("GrowCount_");
			sb.Append(year.ToString());

			return GetDict(sb.ToString());
		}

		/// <summary>
		/// Counts growth per year under "GrowCount_"+year. Once a count reaches 999999999 it stops
		/// rising, which keeps the int from overflowing.
		/// </summary>
		public void AddGrowCount(int year) {

			StringBuilder sb = new StringBuilder();
			sb.Append("GrowCount_");
			sb.Append(year.ToString());
			
			if (_dict.ContainsKey(sb.ToString())) {
                int v = _dict[sb.ToString()].Get();
                if (v < 999999999) {
                    _dict[sb.ToString()].Add(1);
                }
			} else {
				_dict.Add(sb.ToString(), new SInt(1));
			}
		}

        // 조합으로 만든 횟수
		public SInt GetMadeComboCount(int k) {

			StringBuilder sb = new StringBuilder();
			sb.Append("MadeComboCount_");
			sb.Append(k.ToString());

			return GetDict(sb.ToString());
		}

		/// <summary>
		/// Keeps the highest value ever reported: for a stored 5, passing 3 leaves 5 and passing 8
		/// stores 8.
		/// </summary>
		public void SetMadeComboCount(int k, int v) {

			StringBuilder sb = new StringBuilder();
			sb.Append("MadeComboCount_");
			sb.Append(k.ToString());

			if (_dict.ContainsKey(sb.ToString())) {

				int savedCount = _dict[sb.ToString()].Get();

				if (v > savedCount) {
					_dict[sb.ToString()].Set(v);
				}
			} else {
				_dict.Add(sb.ToString(), new SInt(v));
			}
		}

		// 가장 높은 어트리뷰트
		public List<SInt> GetHighAttr() {

			StringBuilder sb = new StringBuilder();
			sb.Append("HighAttr");
			
			if (!_list.ContainsKey(sb.ToString())) {
				List<SInt> l = new List<SInt>();
				for (int i = 0; i < (int)CHA_VALUE_TYPE.MAX; i++) {
					l.Add(new SInt(0));
				}
				_list.Add(sb.ToString(), l);
			}

			return _list[sb.ToString()];
		}

		/// <summary>
		/// Raises each stored attribute to the matching value in attrs when that value is higher.
		/// attrs needs at least CHA_VALUE_TYPE.MAX entries.
		/// </summary>
		public void SetHighAttr(List<SInt> attrs) {

			List<SInt> highAttr = GetHighAttr();

			for(int i=0; i<(int)CHA_VALUE_TYPE.MAX; i++) {
				int attr = attrs[i].Get();
				if (attr > highAttr[i].Get()) {
					highAttr[i].Set(attr);
				}
			}
			
		}

		/// ///////////////////////////////////////////////////////////////////////////

		// 찾을 확률 구하기
		public int GetChanceRate() {
			
			// Base chance is 10. Each owned CHANCE_RATE pet adds dv plus lp times its level, and a
			// bonus that depends on its feed value.
			int rate = 10 ;

			for (int i = 0; i < DataMgr.instance._petData.Count; i++) {

				var info = DataMgr.instance._petData[i];

				if (IsHavePet(info.id) && info.type == (int)PET_TYPE.CHANCE_RATE) {
					
					int feed = GetPetFeed(info.id);

					// Feed over 1000 adds wp; 1 to 1000 adds fp; -4 to 0 adds no bonus; -5 or
					// lower makes the pet add nothing. For example dv 2, lp 1, level 3, fp 4 and
					// feed 50 give 10 + 2 + 3 + 4 = 19.
					if (feed > 1000) {
						rate += info.dv.Get() + info.lp.Get() * GetPetLv(info.id) + info.wp.Get();
					} else if (feed > 0) {
						rate += info.dv.Get() + info.lp.Get() * GetPetLv(info.id) + info.fp.Get();
					} else if (feed > -5) {
						rate += info.dv.Get() + info.lp.Get() * GetPetLv(info.id);
					}
				}
			}

			return rate;
		}

		// 게임 시작 시 추가해주는 시간
		public int GetAddTime() {

			// Extra starting time: the selected house's addTime, but only when no construction is
			// in progress, plus each owned LIMIT_TIME pet under the same feed rules as
			// GetChanceRate.
			int time = 0;

			// 집
			if (GameMgr.instance.houseConstructTime <= 0 && GameMgr.instance.houseConstructIcon == null) {
				// Assumes the selected house id is in _houseData; the result is dereferenced
				// without a check.
				HouseInfo houseInfo = DataMgr.instance._houseData.Find(x => x.id == GetHouseId());
				time += houseInfo.addTime.Get();
			}

			// 애완동물
			for (int i = 0; i < DataMgr.instance._petData.Count; i++) {

				var info = DataMgr.instance._petData[i];

				if (IsHavePet(info.id) && info.type == (int)PET_TYPE.LIMIT_TIME) {

					int feed = GetPetFeed(info.id);

					if (feed > 1000) {
						time += info.dv.Get() + info.lp.Get() * GetPetLv(info.id) + info.wp.Get();
					} else if (feed > 0) {
						time += info.dv.Get() + info.lp.Get() * GetPetLv(info.id) + info.fp.Get();
					} else if (feed > -5) {
						time += info.dv.Get() + info.lp.Get() * GetPetLv(info.id);
					}
				}
			}

			return time;
		}

		// 집에서 보너스 포인트 얻기
		public int GetAddPointFromHouse() {

			// 집
			if (GameMgr.instance.houseConstructTime <= 0 && GameMgr.instance.houseConstructIcon == null) {
				HouseInfo houseInfo = DataMgr.instance._houseData.Find(x => x.id == GetHouseId());
				int p = houseInfo.addPoint.Get();
				// Random.Range with int bounds excludes the upper bound, so r runs from 1 to 100.
				// The strict test gives addPointPer minus 1 chances in 100: with addPointPer 30, r
				// from 1 to 29 wins (29%).
				int r = UnityEngine.Random.Range(1, 101);

				if (r < houseInfo.addPointPer.Get()) {
					return p;
				}
			}

			return 0;
		}

		public int GetAddPointFromPet() {

			// 펫
			UpgradeInfo upgradeInfo = DataMgr.instance._upgrade_bnd.Find(x => x.id == GetUpgradeId(DataMgr.DATA_TYPE.BONUS_NUTRITION));

			if (upgradeInfo.id > 0) {
				int r = UnityEngine.Random.Range(1, 101);

				// Same 1 to 100 roll as the house bonus: val2 is the threshold and val the points
				// awarded.
				if (r < upgradeInfo.val2.Get()) {
					return upgradeInfo.val.Get();
				}
			}
			return 0;
		}

        // 집 건설
        public void ConstructHouse(int id) {

			HouseInfo houseInfo = DataMgr.instance._houseData.Find(x => x.id == id);

			SetTime("houseTime", System.DateTime.Now);
			AddHouse(id);
			GameMgr.instance.GetTimes();
            GameMgr.instance.SetHouse();

			// SubMoney saves and re-runs the notice checks, so the saved data already includes the
			// new house and timestamp.
			DataMgr.instance.user.SubMoney(houseInfo.cost.Get());

			for (int j = 0; j < (int)MATERIAL_TYPE.MAX; j++) {

				int need = houseInfo._m[j].Get();

				if (need > 0) {
					DataMgr.instance.user.SubMaterialCount((MATERIAL_TYPE)j, need);
				}
			}
        }

        // 집 건설 시간
        public double GetHouseConstructTime() {

            var prev = GetTime("houseTime");
            var now = System.DateTime.Now;
            var result = prev - now;
            return result.TotalSeconds;
        }

        /// <summary>
        /// Marks house id with a 1 flag under "fastHouse_"+id, which IsFastHouse reads back.
        /// </summary>
        public void SetFastHouse(int id) {

			StringBuilder sb = new StringBuilder();
			sb.Append("fastHouse_");
			sb.Append(id.ToString());
            SetDict(sb.ToString(), 1);
        }

        public bool IsFastHouse(int id) {

			StringBuilder sb = new StringBuilder();
			sb.Append("fastHouse_");
			sb.Append(id.ToString());
            
            return GetDict(sb.ToString()).Get() == 1;
        }

        // 건설시간 20% 줄이기
        public void CutHouseConstructTime() {
            
			DataMgr.instance.CheckQuestComplete(QUEST_TYPE.FAST_CONSTRUCT, new IVal(1));

			if (GameMgr.instance.houseConstructTime < 600) {

				ConstructCompleteNow();

			} else {

				// Example: 1000 seconds remaining gives 200, so the stored time moves 200 seconds
				// earlier and GetTimes then shows about 800 left.
				double sec = GameMgr.instance.houseConstructTime * 20 / 100;

				var prev = GetTime("houseTime");
				prev = prev.AddSeconds(-sec);
				SetTime("houseTime", prev);

				GameMgr.instance.GetTimes();

				// Panel type 7 is refreshed so its countdown shows the shortened time.
				if (GameMgr.instance.isBottomPanelShow && GameMgr.instance.bottomPanelCtrl.type == 7) {
					GameMgr.instance.bottomPanelCtrl.RefreshPanel();
				}

                StringBuilder sb_retent = new StringBuilder();
                sb_retent.Length = 0;
                sb_retent.Append("ad_speed up_house");
                int adCnt = PlayerPrefs.GetInt(sb_retent.ToString());
                adCnt++;
                PlayerPrefs.SetInt(sb_retent.ToString(), adCnt);
                // Counts uses in PlayerPrefs and sends an event only at uses 1, 3, 5, 10 and 15
                // (for example "ad_speed up_house 5") and "ad_speed up_house 20over" at 20.
                if(adCnt == 1 || adCnt == 3 || adCnt == 5 || adCnt == 10 || adCnt == 15) {
                    sb_retent.Append(" ");
                    sb_retent.Append(adCnt.ToString());
                    AdbrixMgr.instance.Adbrix_retention(sb_retent.ToString());
                } else if (adCnt == 20) {
                    sb_retent.Append(" 20over");
                    AdbrixMgr.instance.Adbrix_retention(sb_retent.ToString());
                }
			}
        }

        // 골드로 건설 완료하기
        public void ConstructCompleteGold() {

			// 가격
			IVal cost = new IVal(0);

			// Builds with under 600 seconds left finish for free. Otherwise the price is 100 gold
			// per whole minute left: 1500 seconds is 25 minutes, so 2500 gold.
			if (GameMgr.instance.houseConstructTime >= 600) {
				cost.Set((int)(GameMgr.instance.houseConstructTime / 60) * 100);
				if (!cost.BiggerThan(GetGold())) {
					SubGold(cost);
					StringBuilder sb_retent = new StringBuilder();
					sb_retent.Append("buy_speed up_house");
					int buyCount = PlayerPrefs.GetInt(sb_retent.ToString());
					buyCount++;
					PlayerPrefs.SetInt(sb_retent.ToString(), buyCount);
					sb_retent.Append(" ");
					sb_retent.Append(buyCount.ToString());
					AdbrixMgr.instance.Adbrix_retention(sb_retent.ToString());
				} else {
					// If the cost is BiggerThan the player's gold, it returns without completing
					// the build or giving quest progress.
					return;
				}
			}
			DataMgr.instance.CheckQuestComplete(QUEST_TYPE.FAST_CONSTRUCT, new IVal(1));
			ConstructCompleteNow();
        }

        // 집 건설 즉시완료 하기
        public void ConstructCompleteNow()
        {
            // Setting the start to the fixed past moment makes GetHouseConstructTime negative,
            // which ends construction. After that come the timer refresh, the house notice check,
            // removing the construct icon, a save, and cancelling local push 1.
            SetTime("houseTime", Convert.ToDateTime("2018-01-01 00:00:00"));
            GameMgr.instance.GetTimes();
            CheckHouseAvailable();
            GameMgr.instance.CheckMenuNotice();
            GameMgr.instance.RemoveHouseConstructIcon();
			DataMgr.instance.SaveUserData();
			if (GameMgr.instance.isBottomPanelShow && GameMgr.instance.bottomPanelCtrl.type == 7) {
				GameMgr.instance.bottomPanelCtrl.RefreshPanel();
			}

			AdbrixMgr.instance.CancelLocalPush(1);
        }

		// 집 아이콘 ON/OFF
		public void SetHouseConstructIcon(bool isON) {

			// Stored as 1 or 0 under "isHouseConstructIcon"; GetHouseConstructIcon returns that
			// int.
			if (isON) {
				SetDict("isHouseConstructIcon", 1);
			} else {
				SetDict("isHouseConstructIcon", 0);
			}
		}

		public int GetHouseConstructIcon() {

			return GetDict("isHouseConstructIcon").Get();
		}

        public bool IsHaveHouse(int id) {

			// Calls InitHouseList first, so house 1 always counts as owned in new data.
			if (!_list.ContainsKey("house")) {
                InitHouseList();
			}

			List<SInt> l = _list["house"];

			for (int i = 0; i < l.Count; i++) {
				if (l[i].Get() == id) {
					return true;
				}
			}

			return false;
        }

		///////////////////////////////////////////////////////////////////////////////////

		public void AddItem(int id) {

            // Items are bought once; a repeat call returns before any cost is taken.
            if (IsHaveItem(id)) {
                return;
            }

            // Relies on IsHaveItem having just created the "item" list when it was missing.
            _list["item"].Add(new SInt(id));

            // Starts the item build timer and records which item is building, then takes the
            // item's money and material costs and turns the item on in GameMgr.
            SetTime("itemTime", System.DateTime.Now);
			SetDict("constructionItem", id);

            GameMgr.instance.GetTimes();

            ItemInfo info = DataMgr.instance._itemData.Find(x => x.id == id);
            DataMgr.instance.user.SubMoney(info.cost.Get());

			for (int j = 0; j < (int)MATERIAL_TYPE.MAX; j++) {

				int need = info._m[j].Get();

				if (need > 0) {
					DataMgr.instance.user.SubMaterialCount((MATERIAL_TYPE)j, need);
				}
			}

            GameMgr.instance.ItemOn(id);
        }

        public SInt GetConstructionItem() {

			return GetDict("constructionItem");
        }

        public double GetItemConstructTime() {

            var prev = GetTime("itemTime");
            var now = System.DateTime.Now;
            var result = prev - now;
            return result.TotalSeconds;
		}

		/// <summary>
		/// Ends the item build by moving its timer to the fixed past moment.
		/// </summary>
		public void ConstructItemCompleteNow() {

			SetTime("itemTime", Convert.ToDateTime("2018-01-01 00:00:00"));
			GameMgr.instance.GetTimes();
		}

        public bool IsHaveItem(int id) {

            if (!_list.ContainsKey("item"))
            {
                _list.Add("item", new List<SInt>());
            }

            List<SInt> l = _list["item"];

            for (int i = 0; i < l.Count; i++)
            {
                if (l[i].Get() == id)
                {
                    return true;
                }
            }

            return false;
        }
        
        /// <summary>
        /// Adds id to the unseen-ginseng queue and raises the collection notice. Duplicate ids are
        /// not filtered here; AddGinseng only calls this for newly found ids.
        /// </summary>
        public void AddNewGinseng(int id) {

			if (!_list.ContainsKey("newGinseng")) {
				_list.Add("newGinseng", new List<SInt>());
			}
            _list["newGinseng"].Add(new SInt(id));

			PlayerPrefs.SetInt("isNoticeCollection", 1);
			GameMgr.instance.CheckMenuNotice();
        }

		/// <summary>
		/// Reading is destructive: a true result removes id from the unseen list. When the list
		/// becomes empty, the collection notice turns off.
		/// </summary>
		public bool IsNewGinseng(int id) {

			if (!_list.ContainsKey("newGinseng")) {
				_list.Add("newGinseng", new List<SInt>());
			}

			SInt data = _list["newGinseng"].Find(x => x.Get() == id);
			if (data != null) {
				_list["newGinseng"].Remove(data);
				if (_list["newGinseng"].Count == 0) {
					PlayerPrefs.SetInt("isNoticeCollection", 0);
					GameMgr.instance.CheckMenuNotice();
				}
				return true;
			}

			return false;
		}

		/// <summary>
		/// Returns the oldest unseen id, or -1 when none. The "newGinseng" list must already exist;
		/// AddNewGinseng or IsNewGinseng create it.
		/// </summary>
		public int GetNewGinseng() {

			int newGinsengId = -1;

			if (_list["newGinseng"].Count > 0) {
				newGinsengId = _list["newGinseng"][0].Get();
			}

			return newGinsengId;
		}

		/// <summary>
		/// Besides queuing the unseen entry, finding a hidden character opens all of its hints (1
		/// to HINT_TYPE.MAX) that are not already open.
		/// </summary>
		public void AddNewHiddenGinseng(int id) {

			if (!_list.ContainsKey("newHiddenGinseng")) {
				_list.Add("newHiddenGinseng", new List<SInt>());
			}
			_list["newHiddenGinseng"].Add(new SInt(id));

			PlayerPrefs.SetInt("isNoticeHidden", 1);
			GameMgr.instance.CheckMenuNotice();

            for(int i=0; i<(int)HINT_TYPE.MAX; i++) {
                if (!DataMgr.instance.user.IsOpenHint(id, i+1)) {
                    SetOpenHint(id, i + 1);
                }
            }
		}

		/// <summary>
		/// Same consume-on-read rule as IsNewGinseng, for hidden entries and the hidden notice.
		/// </summary>
		public bool IsNewHiddenGinseng(int id) {

			if (!_list.ContainsKey("newHiddenGinseng")) {
				_list.Add("newHiddenGinseng", new List<SInt>());
			}

			SInt data = _list["newHiddenGinseng"].Find(x => x.Get() == id);
			if (data != null) {
				_list["newHiddenGinseng"].Remove(data);
				if (_list["newHiddenGinseng"].Count == 0) {
					PlayerPrefs.SetInt("isNoticeHidden", 0);
					GameMgr.instance.CheckMenuNotice();
				}
				return true;
			}

			return false;
		}

        /// <summary>
        /// TRY_COUNT progress is reported on every call, even for an id already owned; owned ids
        /// then return early.
        /// </summary>
        public void AddGinseng(int id)
        {
			DataMgr.instance.CheckQuestComplete(QUEST_TYPE.TRY_COUNT, new IVal(1));

			if (IsHaveGinseng(id))
			{
				return;
			}

			// The "ginseng" list exists because IsHaveGinseng just created it if it was missing.
			_list["ginseng"].Add(new SInt(id));

			// Ids below 10000 are normal ginseng and the rest are hidden; each kind has its own
			// queue, session counter and quest type.
			if (id < 10000) {
				AddNewGinseng(id);
				GameMgr.instance.ginsengCount_normal++;
                DataMgr.instance.CheckQuestComplete(QUEST_TYPE.GINSENG_FIND, new IVal(1));
			} else {
				AddNewHiddenGinseng(id);
				GameMgr.instance.ginsengCount_hidden++;
				DataMgr.instance.CheckQuestComplete(QUEST_TYPE.HIDDEN, new IVal(1));
			}

			// Points the collection panel at the new entry. The hidden table is searched second,
			// so if an id were in both tables the hidden panel type 12 would win.
			for (int i = 0; i < DataMgr.instance._ginsengData.Count; i++) {
				if (DataMgr.instance._ginsengData[i].id == id) {
					GameMgr.instance.bottomPanelCtrl.ginsengIdx = i;
					GameMgr.instance.bottomPanelCtrl.collectionPanelType = 3;
					break;
				}
			}

			for (int i = 0; i < DataMgr.instance._hiddenData.Count; i++) {
				if (DataMgr.instance._hiddenData[i].id == id) {
					GameMgr.instance.bottomPanelCtrl.hiddenIdx = i;
					GameMgr.instance.bottomPanelCtrl.collectionPanelType = 12;
					break;
				}
			}

			if (GameMgr.instance.isBottomPanelShow && GameMgr.instance.bottomPanelCtrl.type == (int)PANEL_TYPE.COLLECTION) {
				GameMgr.instance.bottomPanelCtrl.RefreshPanel();
			}
        }

		public bool IsHaveGinseng(int id) {

			if (!_list.ContainsKey("ginseng")) {
				_list.Add("ginseng", new List<SInt>());
			}

			List<SInt> l = _list["ginseng"];

			for (int i = 0; i < l.Count; i++) {
				if (l[i].Get() == id) {
					return true;
				}
			}

			return false;
		}

		////////////////////////////////////////////////////////////////////////////////

		public bool IsOpenHint(int id, int idx) {

			// Hint flags are keyed "openHint_"+id+"_"+idx, for example "openHint_10003_2".
			StringBuilder sb = new StringBuilder();
			sb.Append("openHint_");
			sb.Append(id.ToString());
			sb.Append("_");
			sb.Append(idx.ToString());

			int v = GetDict(sb.ToString()).Get();
			return v == 1;
		}

		/// <summary>
		/// Marks the hint open, reports HINT progress, then reuses the builder for an event that
		/// subtracts 10000 from id: id 10003 with idx 2 sends "hidden_cha3_hint2".
		/// </summary>
		public void SetOpenHint(int id, int idx) {

			StringBuilder sb = new StringBuilder();
			sb.Append("openHint_");
			sb.Append(id.ToString());
			sb.Append("_");
			sb.Append(idx.ToString());

			SetDict(sb.ToString(), 1);
			DataMgr.instance.CheckQuestComplete(QUEST_TYPE.HINT, new IVal(1));

			sb.Length = 0;
			sb.Append("hidden_cha");
			sb.Append((id-10000).ToString());
			sb.Append("_hint");
			sb.Append(idx.ToString());			
			AdbrixMgr.instance.Adbrix_retention(sb.ToString());
		}

        /// <summary>
        /// Adds y to the running "sumYear" total and returns the new total.
        /// </summary>
        public int AddSumYear(int y) {
            int sumYear = GetDict("sumYear").Get();
			sumYear += y;
			SetDict("sumYear", sumYear);
			return sumYear;
        }

        /// <summary>
        /// Returns null when id has not been collected yet.
        /// </summary>
        public CollectionInfo GetCollectionInfo(int id) {

            return _collection.Find(x => x.id.Get() == id);
		}

		/// <summary>
		/// Sends a gain event first: "gain_cha"+id for normal ids, or "gain_hidden_cha"+(id-10000)
		/// for hidden ones, for example 10004 sends "gain_hidden_cha4".
		/// </summary>
		public void SetCollectionInfo(int id, int year, IVal reward) {

			StringBuilder sb = new StringBuilder();

			if (id < 10000) {
				sb.Append("gain_cha");
				sb.Append(id.ToString());
			} else {
				sb.Append("gain_hidden_cha");
				sb.Append((id - 10000).ToString());
			}

			AdbrixMgr.instance.Adbrix_retention(sb.ToString());


			// The oneC achievement fires only when the collection is empty, which means on the
			// first character ever recorded.
			if (_collection.Count == 0) {
				PlatformMgr.instance.UnlockAchievement(ACHIEVEMENT_ID.oneC, 100.0f);
			}

			bool isAlready = false;

			// An existing entry gets its count raised by 1 and keeps the higher of old and new
			// year and reward; a new id gets a fresh CollectionInfo.
			for (int i = 0; i < _collection.Count; i++) {
				if (_collection[i].id.Get() == id) {
					isAlready = true;					
					_collection[i].count.Add(1); 
					if (year > _collection[i].bestYear.Get()) {
						_collection[i].bestYear.Set(year);
					}
					if (reward.BiggerThan(_collection[i].bestReward)) {
						_collection[i].bestReward.Set(reward);
					}
				}
			}

			if (!isAlready) {
				CollectionInfo info = new CollectionInfo(id, year, reward);
				_collection.Add(info);
			} 

			// Every record also counts toward that year's grow count and GROW quest progress.
			AddGrowCount(year);
			DataMgr.instance.CheckQuestComplete(QUEST_TYPE.GROW, null);
		}

		///////////////////////////////////////////////////////////////////////////////////

        // 퍼즐 존재하는지
		public bool IsHavePuzzle() {

			// A saved puzzle counts as present only when the list holds a full GEMSIZE x GEMSIZE
			// board.
			if (!_list.ContainsKey("puzzle")) {
				return false;
			}

			List<SInt> l = _list["puzzle"];

			if (l.Count < GameMgr.GEMSIZE * GameMgr.GEMSIZE) {
				return false;
			}

			return true;
        }

		// 퍼즐 데이터 
		public List<SInt> GetPuzzle() {

			// Expects the "puzzle" key to exist; check IsHavePuzzle first.
			return _list["puzzle"];
        }

        // 진행중이던 퍼즐 저장
        public void SavePuzzle(List<SInt> _puzzle) {

			if (!_list.ContainsKey("puzzle")) {
				_list.Add("puzzle", new List<SInt>());
			}

            _list["puzzle"] = _puzzle;
        }      

        // 보유중인 카드 데이터
        public List<SInt> GetCard() {

			// First read creates one zero per combo from index 0 to COMBO.MAX - 2, so the list has
			// COMBO.MAX - 1 slots.
			if (!_list.ContainsKey("card")) {

                List<SInt> l = new List<SInt>();
                for (int i = 0; i < (int)COMBO.MAX - 1; i++) {
                    l.Add(new SInt(0));
                }

                _list.Add("card", l);
			}

            return _list["card"];
        }

        /// <summary>
        /// Replaces the stored list with the caller's list object.
        /// </summary>
        public void SaveCard(List<SInt> _data) {

			if (!_list.ContainsKey("card")) {
				_list.Add("card", new List<SInt>());
			}

            _list["card"] = _data;
        }

        // 조합 카드 시간
        public List<SInt> GetCardLife() {

			// Created with the same COMBO.MAX - 1 zero slots as GetCard, so the two lists stay
			// index-aligned.
			if (!_list.ContainsKey("cardLife")) {

				List<SInt> l = new List<SInt>();
                for (int i = 0; i < (int)COMBO.MAX - 1; i++) {
                    l.Add(new SInt(0));
                }

				_list.Add("cardLife", l);
			}

            return _list["cardLife"];
        }

		/// <summary>
		/// Replaces the stored list with the caller's list object.
		/// </summary>
		public void SaveCardLife(List<SInt> _data) {

			if (!_list.ContainsKey("cardLife")) {
				_list.Add("cardLife", new List<SInt>());
			}

			_list["cardLife"] = _data;
		}

        // 퍼즐에서 뽑은 캐릭터
        public List<SInt> GetBox() {

			// One zero slot per board cell, GEMSIZE x GEMSIZE in all, on first read.
			if (!_list.ContainsKey("box")) {

				List<SInt> l = new List<SInt>();
                for (int i = 0; i < GameMgr.GEMSIZE * GameMgr.GEMSIZE; i++) {
                    l.Add(new SInt(0));
                }

				_list.Add("box", l);
			}

            return _list["box"];
        }

		/// <summary>
		/// Replaces the stored list with the caller's list object.
		/// </summary>
		public void SaveBox(List<SInt> _data) {

			if (!_list.ContainsKey("box")) {
				_list.Add("box", new List<SInt>());
			}

			_list["box"] = _data;
		}

		// 획득한 캐릭터 숫자
		public List<SInt> GetObtainCount() {

			// Has no default; SaveObtainCount must have run before this is read.
			return _list["obtainCount"];
		}

		public void SaveObtainCount(List<SInt> _l) {

			if (!_list.ContainsKey("obtainCount")) {
				_list.Add("obtainCount", new List<SInt>());
			}

			_list["obtainCount"] = _l;
		}

		// 게임 진행 년수
		public int GetYear() {

			// Unlike GetDict, a missing year reads as 0 without adding a key.
			if (_dict.ContainsKey("year")) {
				return _dict["year"].Get();
			}

			return 0;
		}

		/// <summary>
		/// Saves right away after storing the year.
		/// </summary>
		public void SaveYear(int y) {

			if (!_dict.ContainsKey("year")) {
                _dict.Add("year", new SInt(y));
			} else {
				_dict["year"].Set(y);
			}
			DataMgr.instance.SaveUserData();
		}

        // 콤보 횟수
        public int GetComboCount() {

			// Reads the "combo" count without adding a key; 0 when none was saved.
			if (_dict.ContainsKey("combo")) {
				return _dict["combo"].Get();
			}

            return 0;
        }

        /// <summary>
        /// Adds or updates the "combo" count; no save is made here.
        /// </summary>
        public void SaveComboCount(int count) {

            if (!_dict.ContainsKey("combo")) {
                _dict.Add("combo", new SInt(count));
            } else {
                _dict["combo"].Set(count);
            }
        }

		///////////////////////////////////////////////////////////////////////////////

		// 배터리 
		public bool GetNewMaterial(MATERIAL_TYPE type) {

			// Acts as a read-and-clear "new" badge: the first call after SetNewMaterial returns
			// true and resets the flag, and later calls return false.
			StringBuilder sb = new StringBuilder();
			sb.Append("newMat_");
			sb.Append(type.ToString());

			if (_dict.ContainsKey(sb.ToString()) && _dict[sb.ToString()].Get() > 0) {
				_dict[sb.ToString()].Set(0);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Adds or updates the flag under "newMat_" plus the material type name; GetNewMaterial
		/// reads and clears it.
		/// </summary>
		public void SetNewMaterial(MATERIAL_TYPE type, int val) {

			StringBuilder sb = new StringBuilder();
			sb.Append("newMat_");
			sb.Append(type.ToString());

			if (_dict.ContainsKey(sb.ToString())) {
				_dict[sb.ToString()].Set(val);
			} else {
				_dict.Add(sb.ToString(), new SInt(val));
			}
		}

		/// <summary>
		/// FOOD and SUPERFOOD are kept under their own keys; every other material uses "mat_" plus
		/// the type name and reads as 0 when absent.
		/// </summary>
		public int GetMaterialCount(MATERIAL_TYPE type) {

			if (type == MATERIAL_TYPE.FOOD) {
				return GetFood();
			}

            if(type == MATERIAL_TYPE.SUPERFOOD) {
                return GetSuperFood();
            }

			StringBuilder sb = new StringBuilder();
			sb.Append("mat_");
			sb.Append(type.ToString());

			if (_dict.ContainsKey(sb.ToString())) {
				return _dict[sb.ToString()].Get();
			}
			return 0;
		}  

		/// <summary>
		/// An existing count is capped at 999999, so 999990 plus 20 stores 999999. After that it
		/// marks the material as new, raises the material notice, and re-runs the house check.
		/// </summary>
		public void AddMaterialCount(MATERIAL_TYPE type, int count, bool isRefresh = true) {

			if (type == MATERIAL_TYPE.FOOD) {
				AddFood(count, isRefresh);
				return;
			}

			if (type == MATERIAL_TYPE.SUPERFOOD) {
				AddSuperFood(count, isRefresh);
				return;
			}

			StringBuilder sb = new StringBuilder();
			sb.Append("mat_");
			sb.Append(type.ToString());

			if (!_dict.ContainsKey(sb.ToString())) {
				_dict.Add(sb.ToString(), new SInt(count));
			} else {
				int v = _dict[sb.ToString()].Get();
				v += count;
                if(v > 999999) {
                    v = 999999;
                }
				_dict[sb.ToString()].Set(v);
			}

			SetNewMaterial(type, 1);
			// With isRefresh false, the notice icon and lab panel refresh are skipped, but the
			// PlayerPrefs notice flag is still set.
			if (isRefresh) {
				GameMgr.instance.notice_material.SetActive(true);
			}
			PlayerPrefs.SetInt("isNoticeMaterial", 1);

			if (GameMgr.instance.isBottomPanelShow && GameMgr.instance.bottomPanelCtrl.type == (int)PANEL_TYPE.LAB && isRefresh) {
				GameMgr.instance.bottomPanelCtrl.RefreshPanel();
			}

			CheckHouseAvailable();
			GameMgr.instance.CheckMenuNotice();
		}

		/// <summary>
		/// When the key is missing it stores 0 and subtracts nothing. Afterward it re-runs the
		/// house notice check, since a lower stock can make a house unaffordable.
		/// </summary>
		public void SubMaterialCount(MATERIAL_TYPE type, int count) {

			if (type == MATERIAL_TYPE.FOOD) {
				SubFood(count);
				return;
			}

            if(type == MATERIAL_TYPE.SUPERFOOD) {
                SubSuperFood(count);
                return;
            }

			StringBuilder sb = new StringBuilder();
			sb.Append("mat_");
			sb.Append(type.ToString());

			if (!_dict.ContainsKey(sb.ToString())) {
				_dict.Add(sb.ToString(), new SInt(0));
			} else {
				_dict[sb.ToString()].Sub(count);
			}

			CheckHouseAvailable();
			GameMgr.instance.CheckMenuNotice();
		}

		///////////////////////////////////////////////////////////////////////////////

		// 쓰레기 
		public int GetTrashCount(TRASH_TYPE type) {

			// Trash counts use "trash_" plus the type name and read as 0 when absent.
			StringBuilder sb = new StringBuilder();
			sb.Append("trash_");
			sb.Append(type.ToString());

			if (_dict.ContainsKey(sb.ToString())) {
				return _dict[sb.ToString()].Get();
			}
			return 0;
		}

		/// <summary>
		/// Same 999999 cap as materials, with no notices or UI updates.
		/// </summary>
		public void AddTrashCount(TRASH_TYPE type, int count) {
			StringBuilder sb = new StringBuilder();
			sb.Append("trash_");
			sb.Append(type.ToString());

			if (!_dict.ContainsKey(sb.ToString())) {
				_dict.Add(sb.ToString(), new SInt(count));
			} else {
				int v = _dict[sb.ToString()].Get();
				v += count;
                if(v > 999999) {
                    v = 999999;
                }
				_dict[sb.ToString()].Set(v);
			} 
		}

		/// <summary>
		/// A missing key is stored as 0 and nothing is subtracted.
		/// </summary>
		public void SubTrashCount(TRASH_TYPE type, int count) {
			StringBuilder sb = new StringBuilder();
			sb.Append("trash_");
			sb.Append(type.ToString());

			if (!_dict.ContainsKey(sb.ToString())) {
				_dict.Add(sb.ToString(), new SInt(0));
			} else {
				_dict[sb.ToString()].Sub(count);
			}
		}

		///////////////////////////////////////////////////////////////////////////////

		// 광고 
		public double GetAdTime(AD_TYPE type) {

			// Seconds from now to the ad timer stamped by SetAdTime, keyed "time_"+type; negative
			// when the timer has passed or was never set.
			StringBuilder sb = new StringBuilder();
			sb.Append("time_");
			sb.Append(type.ToString());

			var prev = GetTime(sb.ToString());
			var now = System.DateTime.Now;
			var result = prev - now;
			return result.TotalSeconds;
		}

		/// <summary>
		/// Stamps now for this ad type, then saves and has GameMgr recompute its timers.
		/// </summary>
		public void SetAdTime(AD_TYPE type) {

			StringBuilder sb = new StringBuilder();
			sb.Append("time_");
			sb.Append(type.ToString());

			SetTime(sb.ToString(), System.DateTime.Now);
			DataMgr.instance.SaveUserData();
			GameMgr.instance.GetTimes();
		}

		// 슈퍼 배터리
        public int GetAdMaterialCount() {

			// On first read the count starts at 3, not 0.
			if(!_dict.ContainsKey("adMaterialCount")) {
                _dict.Add("adMaterialCount", new SInt(3));
			}

			return _dict["adMaterialCount"].Get();
        }

        /// <summary>
        /// Indexes the key directly, so GetAdMaterialCount must have run once to create it.
        /// </summary>
        public void SetAdMaterialCount(int v) {

            _dict["adMaterialCount"].Set(v);
        }

		// 슈퍼 벌레 
		public SInt GetSuperWormTurn() {

			if (!_dict.ContainsKey("superWormTurn")) {
				_dict.Add("superWormTurn", new SInt(0));
			}

			return _dict["superWormTurn"];
		}

		/// <summary>
		/// Needs GetSuperWormTurn to have created the key first.
		/// </summary>
		public void SetSuperWormTurn(int v) {

			_dict["superWormTurn"].Set(v);
		}

        public SInt GetAdSuperWormReuseTurn() {

			if (!_dict.ContainsKey("adSuperWormReuseTurn")) {
				_dict.Add("adSuperWormReuseTurn", new SInt(0));
			}

			return _dict["adSuperWormReuseTurn"];
        }

		/// <summary>
		/// Needs GetAdSuperWormReuseTurn to have created the key first.
		/// </summary>
		public void SetAdSuperWormReuseTurn(int v) {

            _dict["adSuperWormReuseTurn"].Set(v);
        }

        public SInt GetGoldSuperWormReuseTurn() {

			if (!_dict.ContainsKey("goldSuperWormReuseTurn")) {
				_dict.Add("goldSuperWormReuseTurn", new SInt(0));
			}

			return _dict["goldSuperWormReuseTurn"];
        }

		/// <summary>
		/// Needs GetGoldSuperWormReuseTurn to have created the key first.
		/// </summary>
		public void SetGoldSuperWormReuseTurn(int v) {

            _dict["goldSuperWormReuseTurn"].Set(v);
        }
        
		///////////////////////////////////////////////////////////////////////////////

		// 펫 
		public int GetPetLv(int id) {

			StringBuilder sb = new StringBuilder();
			sb.Append("petLv_");
			sb.Append(id.ToString());

			return GetDict(sb.ToString()).Get();
		}

		/// <summary>
		/// Stores the level, reports PET_UPGRADE progress with the pet id as the value, then sends
		/// "pet_upgrade_"+id+"_"+val, for example "pet_upgrade_4_2".
		/// </summary>
		public void SetPetLv(int id, int val) {

			StringBuilder sb = new StringBuilder();
			sb.Append("petLv_");
			sb.Append(id.ToString());

			SetDict(sb.ToString(), val); 
			DataMgr.instance.CheckQuestComplete(QUEST_TYPE.PET_UPGRADE, new IVal(id));
			
			sb.Length = 0;
			sb.Append("pet_upgrade_");
			sb.Append(id.ToString());
			sb.Append("_");
			sb.Append(val.ToString());
			AdbrixMgr.instance.Adbrix_retention(sb.ToString());
		}

		/// <summary>
		/// Creates the "pet" list on first use, which AddPet relies on when it indexes the list.
		/// </summary>
		public bool IsHavePet(int id) {

			if (!_list.ContainsKey("pet")) {
				_list.Add("pet", new List<SInt>());
			}

			List<SInt> l = _list["pet"];

			for (int i = 0; i < l.Count; i++) {
				if (l[i].Get() == id) {
					return true;
				}
			}

			return false;
		}

		public void AddPet(int id) {

			if (!IsHavePet(id)) {

				// An empty list means this is the first pet, which unlocks the oneF achievement.
				if (_list["pet"].Count == 0) {
					PlatformMgr.instance.UnlockAchievement(ACHIEVEMENT_ID.oneF, 100.0f);
				}

				_list["pet"].Add(new SInt(id));
                DataMgr.instance.CheckQuestComplete(QUEST_TYPE.PET_BUY, null);

				StringBuilder sb_retent = new StringBuilder();
				sb_retent.Append("buy_pet");
				int buyCount = PlayerPrefs.GetInt(sb_retent.ToString());
				buyCount++;
				PlayerPrefs.SetInt(sb_retent.ToString(), buyCount);
				sb_retent.Append(" ");
				sb_retent.Append(buyCount.ToString());
				AdbrixMgr.instance.Adbrix_retention(sb_retent.ToString());
            }

			// Resets the pet's feed to the table's turn value on every call, even for a pet
			// already owned.
			PetInfo info = DataMgr.instance._petData.Find(x => x.id == id);
			if (info != null) {
				SetPetFeed(id, info.turn.Get());
			}

            GameMgr.instance.RefreshPet();
		}

        // 펫 포만도 
		public int GetPetFeed(int id) {

			StringBuilder sb = new StringBuilder();
			sb.Append("petFeed_");
			sb.Append(id.ToString());

			return GetDict(sb.ToString()).Get();
		}

		/// <summary>
		/// Stores the feed value and refreshes the pet panel if it is open, then the pet display.
		/// </summary>
		public void SetPetFeed(int id, int val) {

			StringBuilder sb = new StringBuilder();
			sb.Append("petFeed_");
			sb.Append(id.ToString());

			SetDict(sb.ToString(), val);

			if (GameMgr.instance.isBottomPanelShow && GameMgr.instance.bottomPanelCtrl.type == (int)PANEL_TYPE.PET) {
				GameMgr.instance.bottomPanelCtrl.RefreshPanel();
			}

			GameMgr.instance.RefreshPet();
		}

		// 펫 강화
		public void PetUpgrade(int id, int lv, IVal cost) {

			if (IsHavePet(id)) {
				SetPetLv(id, lv);
			} else {
				AddPet(id);
			}

			SubMoney(cost);

			if (GameMgr.instance.isBottomPanelShow && GameMgr.instance.bottomPanelCtrl.type == (int)PANEL_TYPE.PET) {
				GameMgr.instance.bottomPanelCtrl.RefreshPanel();
			}

			PetInfo info = DataMgr.instance._petData.Find(x => x.id == id);
			if (info != null) {
				// A LIMIT_TIME pet resets the timer only while it is full, so the new maximum
				// applies without cutting a running game; a CHANCE_RATE pet recomputes the rate.
				if (info.type == (int)PET_TYPE.LIMIT_TIME && GameMgr.instance.timerTime.Get() == GameMgr.instance.timerMax) {
					GameMgr.instance.TimerReset();
				} else if (info.type == (int)PET_TYPE.CHANCE_RATE) {
					GameMgr.instance.SetChanceRate();
				}
			}
		}

		////////////////////////////////////////////////////////////////////////////////////

        // 무작위 포장 수 
        public int GetRandomBox(bool isHigh)
        {
            // High and normal boxes are counted under separate keys.
            if (isHigh) {
                return GetDict("randomBox_high").Get();
            } else {
                return GetDict("randomBox_normal").Get();
            }
        }

        /// <summary>
        /// Stores the count under the high or normal key, chosen by isHigh.
        /// </summary>
        public void SetRandomBox(int val, bool isHigh)
        {
            if (isHigh) {
                SetDict("randomBox_high", val);
            } else {
                SetDict("randomBox_normal", val);
            }
        }

        /// <summary>
        /// Caps the total at 999999, marks the box type as new, and always raises the material
        /// notice, since this path has no isRefresh option.
        /// </summary>
        public void AddRandomBox(int val, bool isHigh)
        {
            int v = GetRandomBox(isHigh);
            v += val;
            if(v > 999999) {
                v = 999999;
            }

            SetRandomBox(v, isHigh);

            if (isHigh) {
                SetNewMaterial(MATERIAL_TYPE.RANDOM_BOX_HIGH, 1);
            } else {
                SetNewMaterial(MATERIAL_TYPE.RANDOM_BOX_NORMAL, 1);
            }
            GameMgr.instance.notice_material.SetActive(true);
            PlayerPrefs.SetInt("isNoticeMaterial", 1);

            if (GameMgr.instance.isBottomPanelShow && GameMgr.instance.bottomPanelCtrl.type == (int)PANEL_TYPE.LAB) {
                GameMgr.instance.bottomPanelCtrl.RefreshPanel();
            }
        }

        /// <summary>
        /// Floors at 0, so subtracting 10 from 4 stores 0.
        /// </summary>
        public void SubRandomBox(int val, bool isHigh)
        {
            int v = GetRandomBox(isHigh);
            v -= val;
            if(v < 0) {
                v = 0;
            }

            SetRandomBox(v, isHigh);
        }

        // 황금 먹이 
        public int GetFood() {

            return GetDict("food").Get();
        }

        public void SetFood(int val) {

            SetDict("food", val);
        }

        /// <summary>
        /// Unlike AddMaterialCount, the total here has no cap and the house check is not re-run.
        /// </summary>
        public void AddFood(int val, bool isRefresh = true) {

            int v = GetFood();
            v += val;
            SetFood(v);

			SetNewMaterial(MATERIAL_TYPE.FOOD, 1);
			if (isRefresh) {
				GameMgr.instance.notice_material.SetActive(true);
			}
			PlayerPrefs.SetInt("isNoticeMaterial", 1);

			if (GameMgr.instance.isBottomPanelShow && GameMgr.instance.bottomPanelCtrl.type == (int)PANEL_TYPE.LAB && isRefresh) {
				GameMgr.instance.bottomPanelCtrl.RefreshPanel();
			}
        }

        /// <summary>
        /// Floors at 0 instead of going negative.
        /// </summary>
        public void SubFood(int val) {

            int v = GetFood();
            v -= val;
            if(v < 0) {
                v = 0;
            }

            SetFood(v);
        }

        // 초코시럽 
        public int GetSuperFood()
        {
            return GetDict("superFood").Get();
        }

        public void SetSuperFood(int val)
        {
            SetDict("superFood", val);
        }

        /// <summary>
        /// Same steps as AddFood, using the "superFood" key and the SUPERFOOD new-flag.
        /// </summary>
        public void AddSuperFood(int val, bool isRefresh = true)
        {
            int v = GetSuperFood();
            v += val;
            SetSuperFood(v);

            SetNewMaterial(MATERIAL_TYPE.SUPERFOOD, 1);

            if (isRefresh)
            {
                GameMgr.instance.notice_material.SetActive(true);
            }

            PlayerPrefs.SetInt("isNoticeMaterial", 1);

            if (GameMgr.instance.isBottomPanelShow && GameMgr.instance.bottomPanelCtrl.type == (int)PANEL_TYPE.LAB && isRefresh)
            {
                GameMgr.instance.bottomPanelCtrl.RefreshPanel();
            }
        }

        /// <summary>
        /// Floors at 0 like SubFood.
        /// </summary>
        public void SubSuperFood(int val)
        {

            int v = GetSuperFood();
            v -= val;
            if (v < 0)
            {
                v = 0;
            }

            SetSuperFood(v);
        }
        //////////////////////////////////////////////////////////////////////////////

        // 업그레이드 id
        public int GetUpgradeId(DataMgr.DATA_TYPE type) {
			// Each upgrade track has its own key; any other DATA_TYPE reads as 0, meaning no
			// upgrade.
			switch (type) {
				case DataMgr.DATA_TYPE.LIMIT_TIME:
					return GetDict("upgrade_ltd").Get();

				case DataMgr.DATA_TYPE.CHANCE_RATE:
					return GetDict("upgrade_crd").Get();

				case DataMgr.DATA_TYPE.BONUS_NUTRITION:
					return GetDict("upgrade_bnd").Get();
			}
			return 0;
		}

        // 업그레이드 id 저장
		public void SetUpgradeId(DataMgr.DATA_TYPE type, int val) {

			// Other DATA_TYPE values are ignored, and nothing is stored.
			switch (type) {
				case DataMgr.DATA_TYPE.LIMIT_TIME:
					SetDict("upgrade_ltd", val);
					break;
				case DataMgr.DATA_TYPE.CHANCE_RATE:
					SetDict("upgrade_crd", val);
					break;
				case DataMgr.DATA_TYPE.BONUS_NUTRITION:
					SetDict("upgrade_bnd", val);
					break;
			}
		}

		// 업그레이드 
		public void Upgrade(DataMgr.DATA_TYPE type, int val, IVal cost) {

			SetUpgradeId(type, val);
			SubMoney(cost);

			if (GameMgr.instance.isBottomPanelShow && GameMgr.instance.bottomPanelCtrl.type == (int)PANEL_TYPE.PET) {
				GameMgr.instance.bottomPanelCtrl.RefreshPanel();
			}

			if (type == DataMgr.DATA_TYPE.LIMIT_TIME && GameMgr.instance.timerTime.Get() == GameMgr.instance.timerMax) {
				GameMgr.instance.TimerReset();
			} else if (type == DataMgr.DATA_TYPE.CHANCE_RATE) {
				GameMgr.instance.SetChanceRate();
			} 
		}
        //////////////////////////////////////////////////////////////////////////////

        public bool IsUsedEventCouponType(int v) {
			// Absence of the list means no coupon type has been used.
			if (!_list.ContainsKey("usedEventCoupon")) {
				return false;
			}

			var l = _list["usedEventCoupon"];

			for (int i = 0; i < l.Count; i++) {
				if (l[i].Get() == v) {
					return true;
				}
			}

			return false;
		}
		/// <summary>
		/// Appends v without checking for duplicates; call IsUsedEventCouponType first to keep each
		/// type recorded once.
		/// </summary>
		public void SetUsedEventCouponType(int v) {
			if (!_list.ContainsKey("usedEventCoupon")) {
				_list.Add("usedEventCoupon", new List<SInt>());
				_list["usedEventCoupon"].Add(new SInt(v));
			} else {
				_list["usedEventCoupon"].Add(new SInt(v));
			}
		}
	}
}
