/*
 * Enums and constants shared across the game's managers and controllers. Some values are explicit
 * because other code uses the numbers. CARD_TYPE names become prefab paths, aliases in
 * MATERIAL_TYPE and PET_TYPE share slots with other members, and the ACHIEVEMENT_ID constants are
 * mapped to string ids in PlatformMgr.
 */
namespace DataType
{
    /// <summary>
    /// WOOD..BOLT are 0..5 and MAX is 6. RANDOM_BOX_NORMAL and RANDOM_BOX_HIGH follow SUPERFOOD, so
    /// they are 9 and 10. Each alias below shares its target's value (REVIVE and FABRIC are both
    /// 3), so code cannot tell the two names apart.
    /// </summary>
    public enum MATERIAL_TYPE
    {
        WOOD = 0,
        STONE = 1,
        METAL = 2,
        FABRIC = 3,
        BRICK = 4,
        BOLT = 5,
        MAX = 6,
        FOOD = 7,
        SUPERFOOD = 8,
        RANDOM_BOX_NORMAL,
        RANDOM_BOX_HIGH,
        // 조합으로만 얻는 재료
        REVIVE = FABRIC,
        USEDEARTH = BRICK,
        TELEPORT = BOLT,
        SAVE = SUPERFOOD
    }

    public enum TRASH_TYPE
    {
        POO,
        BOOTS,
        CAN,
        SKULL,
        BOTTLE,
        TRASHBAG
    }

    /// <summary>
    /// Prefabs registers "c_" + the lower-cased name for every member except NONE.
    /// </summary>
    public enum CARD_TYPE
    {
        NONE = 0,
        MANSOUR = 1,
        FINGER = 2,
        SLOW = 3,
        NO_ATTR_1 = 4,
        NO_ATTR_2 = 5,
        NO_ATTR_3 = 6,
        NO_ATTR_4 = 7,
        NO_ATTR_5 = 8,
        WORM = 9,
        SUPER_WORM = 10
    }

    /// <summary>
    /// The values are not contiguous, so a cast from another int gives a value with no name.
    /// </summary>
    public enum PANEL_TYPE
    {
        COLLECTION = 3,
        LAB = 4,
        CARD = 5,
        PET = 6,
        STORE = 9,
        SERVICE = 10,
        COMPOSE = 11,
        MATERIAL_INFO = 13
    }

    /// <summary>
    /// INCREASE is the same value as BONUS_NUTRITION (3).
    /// </summary>
    public enum PET_TYPE
    {
        LIMIT_TIME = 1,
        CHANCE_RATE = 2,
        BONUS_NUTRITION = 3,
        INCREASE = BONUS_NUTRITION
    }

    public enum COMBO
    {
        MAX = 5
    }

    public enum CHA_VALUE_TYPE
    {
        MAX = 5
    }

    public enum HINT_TYPE
    {
        MAX = 4
    }

    /// <summary>
    /// MAX is declared last, so it equals the number of counters (19) and can serve as an array
    /// length.
    /// </summary>
    public enum ONEGAME_COUNT_TYPE
    {
        ATTR_3_COMBO_COUNT,
        ATTR_4_COMBO_COUNT,
        ATTR_5_COMBO_COUNT,
        ONE_LINE,
        GIYUK,
        NIEUN,
        DIGEUT,
        PLUS,
        CARD,
        MANSOUR,
        FINGER,
        SLOW,
        SUPER_WORM,
        USE_RANDOM_CARD,
        MATERIAL,
        TRASH,
        POO,
        SKULL,
        REVIVAL,
        MAX
    }

    /// <summary>
    /// The values follow declaration order from 0 (GROW is 0, SALES_TOTAL is 27), so inserting a
    /// member renumbers every member after it.
    /// </summary>
    public enum QUEST_TYPE
    {
        GROW,
        HOUSE_BUY,
        PET_BUY,
        FAST_CONSTRUCT,
        TRY_COUNT,
        GINSENG_FIND,
        SPEND_MONEY,
        HINT,
        HIDDEN,
        MADE_COMBO_COUNT,
        OBTAIN_ATTR,
        MAKE_ONE_LINE,
        MAKE_GIYUK,
        MAKE_NIEUN,
        MAKE_DIGEUK,
        MAKE_PLUS,
        MAKE_DIGEUK_ATTR_1,
        MAKE_DIGEUK_ATTR_2,
        MAKE_DIGEUK_ATTR_3,
        MAKE_DIGEUK_ATTR_4,
        MAKE_DIGEUK_ATTR_5,
        FEED_NORMAL,
        FEED_SUPER,
        PET_UPGRADE,
        KILL_PET,
        REVIVE_PET,
        COMPOSE,
        SALES_TOTAL
    }

    public enum QUEST_REWARD_TYPE
    {
        SUPER_FOOD,
        MONEY,
        GOLD,
        FOOD,
        RANDOM_BOX_NORMAL,
        RANDOM_BOX_HIGH
    }

    /// <summary>
    /// AdMgr sets ONEMORE_VIDEO_CANCEL when an ONEMORE_VIDEO does not finish. NONE is 0, the
    /// default value.
    /// </summary>
    public enum AD_TYPE
    {
        NONE,
        INTERSTITIAL,
        CONSTRUCT_VIDEO,
        CONSTRUCT_ITEM_VIDEO,
        MATERIAL_VIDEO,
        ONEMORE_VIDEO,
        ONEMORE_VIDEO_CANCEL,
        SUPER_WORM_VIDEO,
        AUTO_FEED_VIDEO,
        HINT_VIDEO
    }

    public enum BANNER_TYPE
    {
        NONE,
        AUTO_FEED,
        AUTO_FEED_AD,
        AUTO_FEED_DAY,
        AUTO_FEED_WEEK,
        AUTO_FEED_MONTH,
        AUTO_FEED_DAY_SUPER,
        AUTO_FEED_WEEK_SUPER,
        AUTO_FEED_MONTH_SUPER,
        COMPOSE,
        RANDOM_BOX_NORMAL,
        RANDOM_BOX_HIGH,
        RANDOM_BOX_HIGH_CONTINUE,
        FAST_CONSTRUCTION,
        SUPER_WORM,
        MATERIAL_SELECT,
        COUPON
    }

    public enum PAY_TYPE
    {
        MONEY,
        GOLD,
        IAP
    }

    public enum GOODS_TYPE
    {
        MONEY,
        GOLD,
        FOOD,
        SUPER_FOOD,
        WOOD,
        STONE,
        METAL,
        RANDOM_BOX_NORMAL,
        RANDOM_BOX_HIGH,
        AUTO_FOOD_DAY,
        AUTO_FOOD_WEEK,
        AUTO_FOOD_MONTH,
        AUTO_SUPERFOOD_DAY,
        AUTO_SUPERFOOD_WEEK,
        AUTO_SUPERFOOD_MONTH,
        SET_1,
        SET_2,
        SET_3,
        NO_ADS
    }

    // 업적 번호 (PlatformMgr.UnlockAchievement)
    public static class ACHIEVEMENT_ID
    {
        /// <summary>
        /// PlatformMgr.GetAchievementId turns these numbers into string ids; it also maps 5, which
        /// has no constant here.
        /// </summary>
        public const int oneG = 1;
        public const int oneH = 2;
        public const int oneC = 3;
        public const int oneF = 4;
    }
}
