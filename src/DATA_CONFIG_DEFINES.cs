/*
 * Gives fixed numeric identities to configuration entries such as drop ratios, VIP settings, score
 * weights, SKU ids and ad switches.
 */
using UnityEngine;

public class DATA_CONFIG_DEFINES
{
    /// <summary>
    /// Every member has an explicit value, running from 0 to 34 without gaps, so reordering members
    /// leaves existing numbers unchanged; a new entry needs the next free value, 35.
    /// </summary>
    public enum ID
    {
        ITEM_DROP_RATIO = 0,
        DAILY_REWARD_RATIO = 1,
        REVIVE_GOLD_NEED = 2,
        POWER_GOLD_BASE = 3,
        POWER_LIMIT = 4,
        POWER_REVEAL = 5,
        IDN_1001 = 6,
        POWER_FULL_GOLD_NEED = 7, //体力全补的钻石数
        POWER_FULL_GOLD_NEED_VIP = 8, //VIP体力全补的钻石数
		AD_FREE_COIN_RANGE = 9,
        TRAIL_HERO_CONFIG = 10,
		VIP_DISCOUNT = 11,	//VIP折扣额度
		VIP_DURATION = 12,	//VIP折扣持续时间
		VIP_TYPE = 13,
		VIP_PRICES = 14,
		VIP_GOLD_ADDED = 15,
        StarValue = 16,           //星星分数换算值
        StarScoreWeight = 17,     //星星分数的权重,对应arcade模式的权重值为100
        EndlessScoreWeight = 18,      //无尽分数的权重，对应arcade模式的权重值为 100
        EndlessHightestScore = 19,      //无尽模式综合评价最高分数
        /// <summary>
        /// The five GrandScore entries take 20 to 24 in the order D, C, B, A, S.
        /// </summary>
        GrandScore_D = 20,
        GrandScore_C = 21,
        GrandScore_B = 22,
        GrandScore_A = 23,
        GrandScore_S = 24,
        VIP_GOLD_SKU = 25,//vip直接购买金币的商品ID
        VIP_DIAMOND_SKU = 26,//vip直接购买钻石1的商品ID
        BUYGIFTBAG_DIE_COUNT = 27,//死亡5次弹出一次礼包
        ShowBindFBGuideFrequence = 28, //弹出绑定FB指导的频率
        BindFBAwardCionCount = 29, //绑定FB奖励的金币数量
        SHOW_INTERSTITIAL_FREQUENCY = 30,//进入商店界面情况下，通过指定章节时触发全屏广告的间隔
        ShowBuyGiftBagExcludeHeroAndDieCount = 31,//除了人物购买界面和游戏死亡以外显示礼包的间隔
        LatestVersion = 32,
        AD_SWITCH = 33,//广告开关
        AdLimitWatchCountWithFreeCoin = 34,//自由金币广告观看次数限制
    }
}
