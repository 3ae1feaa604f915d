/*
 * Defines serializable classes that hold game data for houses, items, ginseng, upgrades, pets,
 * config, quests, quest rewards and store entries. Each constructor takes raw ints and strings. It
 * wraps most numbers in SInt and string-given amounts in IVal, so callers pass plain table values
 * and get typed fields back. The second QuestInfo constructor takes the kinds of values a
 * QuestData holds, plus an array number, and builds new SInt and IVal objects from them. House and
 * item materials are kept as a six-entry list whose fixed order differs from the constructor
 * parameter order.
 */
using System;
using System.Collections.Generic;

namespace DataType
{
    [Serializable]
    public class HouseInfo
    {
        public int id; // 집 번호
        public string img; // 레벨 단계별 이미지
        public IVal cost; // 단계별 업그레이드 비용
        public SInt time; // 단계별 업그레이드 시간
        public SInt addTime; // 단계별 수확기간 감소 시간
        public SInt addPoint; // 수확 개수 증가(고정값)
        public SInt addPointPer; // 수확 개수 증가(가중치)
        /// <summary>
        /// The list is indexed 0 wood, 1 stone, 2 metal, 3 fabric, 4 brick, 5 bolt. The constructor
        /// fills it in that order, not in its parameter order, so index 5 receives m_bolt, which is
        /// the fifth argument.
        /// </summary>
        public List<SInt> _m; // 자재 각 순서별 개수(재목 석재 금속 직물 벽돌 볼트)

        /// <summary>
        /// Starts at 0 in the constructor, and nothing in this class changes it afterwards.
        /// </summary>
        public int gCnt;

        public HouseInfo(int id, string img, string cost, int time, int addTime, int addPoint, int addPointPer,
            int m_wood, int m_bolt, int m_brick, int m_fabric, int m_metal, int m_stone)
        {
            this.id = id;
            this.img = img;
            this.cost = new IVal(cost);
            this.time = new SInt(time);
            this.addTime = new SInt(addTime);
            this.addPoint = new SInt(addPoint);
            this.addPointPer = new SInt(addPointPer);
            // The order of the Add calls fixes the index of each material. Reordering these calls
            // shifts what every index lookup into _m returns.
            this._m = new List<SInt>();
            this._m.Add(new SInt(m_wood));
            this._m.Add(new SInt(m_stone));
            this._m.Add(new SInt(m_metal));
            this._m.Add(new SInt(m_fabric));
            this._m.Add(new SInt(m_brick));
            this._m.Add(new SInt(m_bolt));
            this.gCnt = 0;
        }
    }
    
    [Serializable]
    public class ItemInfo
    {
        public int id; // 아이템 번호
        public string img; // 아이템 이미지 번호
        public IVal cost; // 아이템 개당 업그레이드 비용
        public SInt time; // 아이템 개당 시간
        public List<SInt> _m; // 필요 재료(재목 석재 금속 직물 벽돌 볼트)

        public ItemInfo(int id, string img, string cost, int time,
            int m_wood, int m_bolt, int m_brick, int m_fabric, int m_metal, int m_stone)
        {
            this.id = id;
            this.img = img;
            this.cost = new IVal(cost);
            this.time = new SInt(time);
            // Uses the same material order as HouseInfo. Index 1 holds m_stone even though m_stone
            // is the last parameter.
            this._m = new List<SInt>();
            this._m.Add(new SInt(m_wood));
            this._m.Add(new SInt(m_stone));
            this._m.Add(new SInt(m_metal));
            this._m.Add(new SInt(m_fabric));
            this._m.Add(new SInt(m_brick));
            this._m.Add(new SInt(m_bolt));
        }
    }
    
    [Serializable]
    public class GinsengInfo
    {
        public int id; // 인삼 아이템 번호
        public int yearMin; // 연한
        public int yearMax;
        public int a1;
        public int a2;
        public int a3;
        public int a4;
        public int a5;
        public int house; // 창고 개수
        public int item; // 아이템 개수
        public int oy; // 저택 개수
        /// <summary>
        /// Unlike the other GinsengInfo counts, which stay plain ints, this value arrives as a
        /// string and is stored as an IVal.
        /// </summary>
        public IVal or;

        public GinsengInfo(int id, int yearMin, int yearMax, int a1, int a2, int a3, int a4, int a5, int house, int item, int oy, string or)
        {
            this.id = id;
            this.yearMin = yearMin;
            this.yearMax = yearMax;
            this.a1 = a1;
            this.a2 = a2;
            this.a3 = a3;
            this.a4 = a4;
            this.a5 = a5;
            this.house = house;
            this.item = item;
            this.oy = oy;
            this.or = new IVal(or);
        }
    }
    
    [Serializable]
    public class UpgradeInfo
    {
        public int id; // 업그레이드 번호
        public IVal cost; // 업그레이드 비용
        public SInt val; // 업그레이드 밸류(절대수치)
        public SInt val2; // 업그레이드 밸류2(백분율)
        
        /// <summary>
        /// The cost string becomes an IVal. Both val and val2 are wrapped as SInt, with val an
        /// absolute amount and val2 a percentage per the field comments.
        /// </summary>
        public UpgradeInfo(int id, string cost, int val, int val2)
        {
            this.id = id;
            this.cost = new IVal(cost);
            this.val = new SInt(val);
            this.val2 = new SInt(val2);
        }
    }
    
    [Serializable]
    public class PetInfo
    {
        public int id; // 펫 아이템 번호
        public string name; // 펫 이름
        public IVal cost; // 펫 업그레이드 비용
        public int type; // 펫 효과 종류
        
        public SInt turn; // 펫 효과 발동 주기
        public SInt wturn; // 펫 효과 발동 시간
        public SInt feed; // 펫 사료 증가

        public SInt maxLv; // 펫 레벨 한계
        public SInt dv; // 펫 비용 감소치
        public SInt lp;
        
        public SInt v1;
        public SInt v2;

        public SInt fp; // 수확 개수 가중치
        public SInt wp; // 재료량 가중치

        /// <summary>
        /// Every numeric argument except id and type is wrapped in SInt, so only id, name and type
        /// can be read directly.
        /// </summary>
        public PetInfo(int id, string name, string cost, int type, int turn, int wturn, int feed,
            int maxLv, int dv, int lp, int v1, int v2, int fp, int wp)
        {
            this.id = id;
            this.name = name;
            this.cost = new IVal(cost);
            this.type = type;
            
            this.turn = new SInt(turn);
            this.wturn = new SInt(wturn);
            this.feed = new SInt(feed);
            this.maxLv = new SInt(maxLv);
            this.dv = new SInt(dv);
            this.lp = new SInt(lp);
            this.v1 = new SInt(v1);
            this.v2 = new SInt(v2);
            this.fp = new SInt(fp);
            this.wp = new SInt(wp);
        }
    }

    [Serializable]
    public class ConfigData
    {
        /// <summary>
        /// ConfigData has no constructor, so its fields start as false and null until they are
        /// assigned.
        /// </summary>
        public bool isLoadPuzzle;
        public string coupon;
        public string iosOff;
        public string aVer;
        public string iVer;
    }

    [Serializable]
    // 퀘스트 데이터
    public class QuestData
    {
        public int id; // 퀘스트 고유 id
        public SInt val;
        public IVal aim;
        public QUEST_TYPE type; // 종류
        public IVal reward;
        public QUEST_REWARD_TYPE rewardType;

        public QuestData(int id, int val, string aim, int type, string reward, int rType)
        {
            this.id = id;
            this.val = new SInt(val);
            this.aim = new IVal(aim);
            // The cast does not check range. An int that matches no QUEST_TYPE member still yields
            // a value without an exception, and the same holds for rType below.
            this.type = (QUEST_TYPE) type;
            this.reward = new IVal(reward);
            this.rewardType = (QUEST_REWARD_TYPE) rType;
        }
    }

    [Serializable]
    // 로컬 & 실시간 활성화 퀘스트 현황
    public class QuestInfo
    {
        public int number; // 퀘스트 배열 번호
        public int id; // 퀘스트 id
        public QUEST_TYPE type;
        public QUEST_REWARD_TYPE rewardType;

        public SInt val;
        public IVal currentAim;
        public IVal currentReward;

        /// <summary>
        /// This constructor leaves number at 0 and leaves val, currentAim and currentReward null,
        /// so those must be assigned before anything reads them.
        /// </summary>
        public QuestInfo(int id, int type, int rewardType)
        {
            this.id = id;
            this.type = (QUEST_TYPE) type;
            this.rewardType = (QUEST_REWARD_TYPE) rewardType;
        }

        public QuestInfo(int number, int id, QUEST_TYPE type, QUEST_REWARD_TYPE rType, SInt val, IVal aim, IVal reward)
        {
            this.number = number;
            this.id = id;
            this.type = type;
            this.rewardType = rType;

            // Builds new SInt and IVal objects from the arguments rather than storing the passed
            // references, so this quest's fields are distinct objects from the ones given.
            this.val = new SInt(val);
            this.currentAim = new IVal(aim);
            this.currentReward = new IVal(reward);
        }
    }

    [Serializable]
    // 퀘스트 보상
    public class QuestRewardInfo
    {
        public int id;
        public IVal aim;
        public IVal reward;

        /// <summary>
        /// Both aim and reward arrive as strings and become IVal values, following the same pattern
        /// QuestData uses for its aim and reward.
        /// </summary>
        public QuestRewardInfo(int id, string aim, string reward)
        {
            this.id = id;
            this.aim = new IVal(aim);
            this.reward = new IVal(reward);
        }
    }

    [Serializable]
    public class StoreInfo
    {
        public int id;
        public string img;
        public PAY_TYPE payType;
        public IVal price;
        public GOODS_TYPE goodsType;
        public IVal count;

        public StoreInfo(int id, string img, int pay, string price, int goods, string count)
        {
            this.id = id;
            this.img = img;
            // As with the quest enums, pay and goods are cast without a range check. A table value
            // outside PAY_TYPE or GOODS_TYPE is stored as an undefined enum value.
            this.payType = (PAY_TYPE) pay;
            this.price = new IVal(price);
            this.goodsType = (GOODS_TYPE) goods;
            this.count = new IVal(count);
        }
    }
}
