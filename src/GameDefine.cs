/*
 * Gathers the game's fixed settings into one class of constants and static fields: version codes,
 * server and store addresses, audio event paths, level IDs, prices, ad limits, analytics and
 * preference keys, and scene asset names. No logic runs here, and other code reads these values by
 * name. Each const member is copied into its callers at compile time. The static readonly and
 * plain static fields are set when the class is initialised, and the plain static ones can still
 * be changed at runtime. Readonly arrays and the dictionary keep a fixed reference, but their
 * contents stay writable.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Declared as a plain class, not a static one, but every member is const or static and is read
/// through the type name.
/// </summary>
public class GameDefine
{
    /// <summary>
    /// These are numbered version codes, and VERSION_CODE below is set to one of them. Switching
    /// the shipped code means pointing it at another constant rather than typing a new number.
    /// </summary>
    public const int CODE_105 = 105;
    public const int CODE_106 = 106;
    public const int CODE_107 = 107;
    public const int CODE_108 = 108;
    /// <summary>
    /// 如果准备正式上线版本（IOS,GooglePaly）的话，要注意次版本号是否需要更新
    /// </summary>
    public const string VERSION_BUNDLE = "1.0.8";

    /// <summary>
    /// Android version for bundle version
    /// </summary>
    public const string VERSION_ANDROID_BUNDLE = "1.0.1";

    /// <summary>
    /// Android version for app build version
    /// 如果 当前android, googlePlay的版本为pb版本，则需要去评分。
    /// 需要更新此处为 108
    /// </summary>
    public const int VERSION_CODE = CODE_108;      // android server version

    public const int PURE_VERSION = 0;
    /// <summary>
    /// Channel names are plain strings, so any comparison against them depends on their exact case
    /// and spelling.
    /// </summary>
    public const string CHANNEL_APPSTORE = "appstore";
    public const string CHANNEL_GOOGLEPLAY = "googleplay";

    /// <summary>
    /// Both constants hold 1, so code testing either one gets the same value.
    /// </summary>
    public const int CHANNEL_ID_GOOGLEPLAY = 1;
    public const int GOOGLE_PLAY = 1;

    /// <summary>
    /// These are plain static fields, not const. They start with these values, but any code can
    /// change them at runtime, and every later reader sees the change.
    /// </summary>
    public static bool IsOuterNetwork = true;
    public static int TestMultiLanguage = -1;   // MultiLanguage version
    /// <summary>
    /// Server Path
    /// </summary>
    public const string RECORD_NEW_GIFT = "recrod_new_gift";
    /// <summary>
    /// Sandbox and production server bases each end with a slash, so a relative path can be
    /// appended without adding a separator.
    /// </summary>
    public const string GAME_SERVER_URL_SANDBOX = "http://192.168.0.225:80/lannomex/";
    public const string GAME_SERVER_URL_PRODUCTION = "http://203.0.113.10:80/lannomex/";
    public const string FACEBOOK_URL = "https://www.facebook.com/example.page";
    public const string SHARE_IMG_URL_ANDROID = "http://cdn.example/imgs/share_android.jpg";
    public const string SHARE_IMG_URL_IOS = "http://cdn.example/imgs/share_ios.jpg";
    // constants 
    public const int FEE_VERSION = 0;
    public const int KTPLAY_LOCATION_ID = 100;

    public const int APP_STORE_APP_ID = 0;
    public const string APP_STORE_DOWNLOAD_URL = "https://itunes.apple.com/app/idYOUR_APP_ID?mt=8";
    public const string GOOGLE_PLAY_DOWNLOAD_URL = "https://play.google.com/store/apps/details?id=YOUR_PACKAGE_NAME";
    public const string EFFECT_PATH = "Effect/";

    /// <summary>
    /// UI prefab 的路径， 在Resource 被引用的路径。
    /// </summary>
    public const string UIPrefabInResPath = "UI/";
    /// <summary>
    /// Begins with a slash, so it reads as a suffix to append to a base directory string rather
    /// than as a full path.
    /// </summary>
    public const string PLAYER_USER_DATA_PATH = "/RunMics";

    //FMOD
    public const string AUDIO_EVENT_CAN_GAMES = "event:/SFX/UI/Can Games VO";
    /// <summary>
    /// FMOD Studio event paths start with the event:/ prefix. Several contain spaces, including a
    /// space right after an underscore and a doubled space, and each string must match the event
    /// name exactly as written.
    /// </summary>
    public const string AUDIO_EVENT_HEAD_PHONE = "event:/SFX/UI/Headphone";
    /// <summary>
    /// Several constants reuse one path. ITEM_STORE, HERO_INFO, AUDIO_EVENT_DAILY_REWARD and
    /// AUDIO_EVENT_SHOW_ALTER_INFO all name the same pop sound, and changing one string leaves the
    /// others unchanged.
    /// </summary>
    public const string AUDIO_EVENT_ITEM_STORE = "event:/SFX/UI/UI_Hero_info_pop";
    public const string AUDIO_EVENT_MUSIC_TEMPLATE = "event:/SFX/UI/UI_ Open_MusicTemple";
    public const string AUDIO_EVENT_HERO_ALTER = "event:/SFX/UI/UI_ Open_Altar";
    public const string AUDIO_EVENT_MAP = "event:/SFX/UI/UI_ Enter_Map";
    public const string AUDIO_EVENT_HERO_INFO = "event:/SFX/UI/UI_Hero_info_pop";
    /// <summary>
    /// RATE_US holds the same countdown path as AUDIO_EVNET_COUNT_DOWN_3_2 further down.
    /// </summary>
    public const string AUDIO_EVENT_RATE_US = "event:/SFX/UI/countdown_3&2";
    public const string AUDIO_EVENT_THANKSGIVING = "event:/SFX/UI/Open Thanksgiving Level";
    public const string AUDIO_EVENT_VIP = "event:/SFX/UI/UI_Open_VIP";
    public const string SFX_REWARD = "event:/SFX/UI/UI_reward";

    /// <summary>
    /// 攻防【SFX开关的key】，静音ump层级沉在水底
    /// </summary>
    public const string AUDIO_KEY_ATTACK_SUCCESS = "attack_success";
    /// <summary>
    /// Unlike the entries around them, these two are short keys rather than event:/ paths.
    /// </summary>
    public const string AUDIO_KEY_DEFENCE_SUCCESS = "defence_success";

    /// <summary>
    /// 每日任务或者商店刷新 音效
    /// </summary>
    public const string ADUIO_EVENT_MISSION_REFRESH = "event:/SFX/UI/UI_ Open_ItermStore";

    /// <summary>
    /// 小房间赢得金币 音效
    /// </summary>
    public const string AUDIO_EVENT_GOLD_DROP = "event:/SFX/GoldDrop";
    /// <summary>
    /// GOLD_DROP and GOLD_GET sit directly under event:/SFX, not under the UI folder used by most
    /// sounds here.
    /// </summary>
    public const string AUDIO_EVENT_GOLD_GET = "event:/SFX/GoldGet";

    /// <summary>
    /// 小房间胜利 背景音乐
    /// </summary>
    public const string AUDIO_EVENT_LEVEL_VICTORY = "event:/Music/level_clear";

    /// <summary>
    /// 小房间失败 背景音乐
    /// </summary>
    public const string AUDIO_EVENT_LEVEL_FAILED = "event:/Music/level_fail";

    /// <summary>
    /// 小房间完美(for guide. 正常的关卡音效在ResultUI中) 音效
    /// </summary>
    public const string AUDIO_EVENT_PERFECT = "event:/SFX/Perfect";
    public const string AUDIO_EVENT_DEFENCE_PERFECT = "event:/SFX/Defence_Perfect";

    /// <summary>
    /// 小房间失败 音效
    /// </summary>
    public const string AUDIO_EVENT_DISAPPOINTMENT = "event:/SFX/Disappointment";

    /// <summary>
    /// 墨水 音效
    /// </summary>
    public const string AUDIO_EVENT_OCTOPUS_INK = "event:/SFX/Monster/Boss_1/Boss_1_ink_screen";

    /// <summary>
    /// 家园
    /// </summary>
    public const string AUDIO_EVENT_HOME_TOWN = "event:/Music/hometown";

    /// <summary>
    /// Music events live under event:/Music, while sound effects live under event:/SFX.
    /// </summary>
    public const string AUDIO_EVENT_ABOUT = "event:/Music/about";

    /// <summary>
    /// 困难关卡 选中
    /// </summary>
    public const string AUDIO_EVENT_UI_HARD_LEVEL = "event:/SFX/UI/UI_Hard_Level";

    public const string AUDIO_EVENT_UI_BACK = "event:/SFX/UI/UI_Back";

    public const string AUDIO_EVENT_FIREWORKS = "event:/SFX/Firework";
    /// <summary>
    /// 轮盘 SE
    /// </summary>
    public const string AUDIO_EVENT_SPIN = "event:/SFX/Spin";

    /// <summary>
    /// 英雄登场触发的音效
    /// </summary>
    public const string AUDIO_EVENT_HERO_SP = "event:/SFX/UI/UI_LOGO_hero";

    /// <summary>
    /// 沙漠第一关 特殊处理
    /// </summary>
    public const string TD_DESERT_LEVEL_START = "event:/SFX/Desert_2003_start";

    public const string AUDIO_EVENT_CLAPPER_BOARD = "event:/SFX/UI/Level_Title";

    public const string AUDIO_EVENT_LEVEL_DEBLOCKING = "event:/SFX/UI/UI_Level_Deblocking";


    /// <summary>
    /// This array has eight entries. Positions 4 and 5 hold the same loop, and positions 6 and 7
    /// are empty strings, so any caller indexing by position must handle an empty path for the last
    /// two. The next array, AUDIO_EVENT_MAP_BG_EFFECT_ONE, follows the same eight-slot pattern.
    /// AUDIO_EVENT_HIGHLIGHT_ENDING has ten entries, and only the first is non-empty.
    /// AUDIO_EVENT_ATMOSPHERE has six entries with an empty first slot, and gas_amb repeats at
    /// positions 2, 4 and 5. For any of these arrays, an index at or beyond its length throws
    /// IndexOutOfRangeException.
    /// </summary>
    public static readonly string[] AUDIO_EVENT_MAP_BG_EFFECT_LOOP = new string[]{ "event:/SFX/UI/UI_Amb_1_Plain_loop",
        "event:/SFX/UI/UI_Amb_2_Desert_loop",
        "event:/SFX/UI/UI_Amb_3_bog_loop",
        "event:/SFX/UI/UI_Amb_4_glacier_loop",
        "event:/SFX/UI/UI_Amb_5_Diata_loop",
        "event:/SFX/UI/UI_Amb_5_Diata_loop",
        string.Empty,
        string.Empty};
    /// <summary>
    /// 不同地图的 背景 音乐。
    /// </summary>
    public static readonly string[] AUDIO_EVENT_MAP_BG_EFFECT_ONE = new string[] { "event:/SFX/UI/UI_Amb_1_Plain_pop", 
        "event:/SFX/UI/UI_Amb_2_Desert_pop",
        "event:/SFX/UI/UI_Amb_3_bog_pop",
        "event:/SFX/UI/UI_map_4_glacier_pop",
        "event:/SFX/UI/UI_Amb_5_Diata_pop",
        "event:/SFX/UI/UI_Amb_5_Diata_pop",
        string.Empty,
        string.Empty};
    /// <summary>
    /// 不同的英雄大招音效
    /// </summary>
    public static readonly string[] AUDIO_EVENT_HIGHLIGHT_ENDING = new string[]{"event:/SFX/Hero/Highlight_Ending", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty};
    /// <summary>
    /// 不同场景的 默认播放音乐
    /// </summary>
    public static readonly string[] AUDIO_EVENT_ATMOSPHERE = new string[]{ string.Empty,
        "event:/SFX/desertstorm_amb",
        "event:/SFX/gas_amb",
        "event:/SFX/snowstorm_amb",
        "event:/SFX/gas_amb",
        "event:/SFX/gas_amb"};

    /// <summary>
    /// 音乐小屋 专辑名称
    /// </summary>
    public static readonly Dictionary<int, TEXT_DEFINES.ID> MUSIC_TEMPLATE_ALBUM = new Dictionary<int, TEXT_DEFINES.ID>()
    {
        { 1, TEXT_DEFINES.ID.UI_text_81 },
        { 2, TEXT_DEFINES.ID.UI_text_82 },
        { 3, TEXT_DEFINES.ID.UI_text_83 },
        { 4, TEXT_DEFINES.ID.UI_text_84 },
        { 5, TEXT_DEFINES.ID.UI_text_85 },
        { 6, TEXT_DEFINES.ID.UI_text_80 },
        { 100, TEXT_DEFINES.ID.UI_text_86 },
        { 101, TEXT_DEFINES.ID.UI_text_87 },
        { 102, TEXT_DEFINES.ID.Music_name_newyear },
    };
    /// <summary>
    /// The MUSIC_TEMPLATE_ALBUM table above has keys 1 to 6 and 100 to 102, with nothing in
    /// between. Key 6 maps to UI_text_80 rather than the next number in sequence. Reading a missing
    /// key such as 7 through the indexer throws KeyNotFoundException, so TryGetValue suits
    /// uncertain IDs. Although the field is readonly, its entries can still be added or removed at
    /// runtime.
    /// </summary>
    public const string KEY_AUDIO_EVENT_HIGHTLIGHT = "highlight";

    /// <summary>
    /// 常规内购 禁止广告 ID
    /// </summary>
    public const string AD_DISABLE_PRODUCT_IDENTIFIER = "com.lannomex.runmusic.yx.disablead";
    /// <summary>
    /// 内购订阅 ID
    /// </summary>
    public const string PRODUCT_IDENTIFIER_WITH_KERDOS = "com.lannomex.runmusic.yx.kerdos";
    /// <summary>
    /// The subscription identifiers share the same prefix as the ad-removal product and differ only
    /// in their last segment.
    /// </summary>
    public const string PRODUCT_IDENTIFIER_WITH_REIST = "com.lannomex.runmusic.yx.reist";
    public const int ITEM_TYPE_AD = 99;

    /// <summary>
    /// music scene
    /// </summary>
    public const string SCENE_MUSIC_LIGHT = "MusicLightScene";

    /// <summary>
    /// Talent constants
    /// </summary>
    public const string TALENT_NAME_RECOVERY = "buff_04";
    /// <summary>
    /// TALENT_NAME_GOOD_TO_PERFECT below holds the same string as TALENT_NAME_SCORE_UP, so a lookup
    /// by either name reaches the same entry. TALENT_NAME_MISS includes its parenthesised suffix as
    /// part of the name.
    /// </summary>
    public const string TALENT_NAME_SCORE_UP = "buff_01";
    public const string TALENT_NAME_GOLD_UP = "buff_02";
    public const string TALENT_NAME_MISS = "buff_03(1)";
    public const string TALENT_NAME_GOOD_TO_PERFECT = "buff_01";

    /// <summary>
    /// If a base volume is multiplied by these ratios, a volume of 1 becomes 0.3 on the map and
    /// stays 1 in the music library.
    /// </summary>
    public const float MAP_MUSIC_VOLUME_RATIO = 0.3f;   // 音量比
    public const float MUSICLIB_MUSIC_VOLUME_RATIO = 1; // 音量比
    /// <summary>
    /// This is a composite format string with two slots. For example, string.Format with arguments
    /// 2 and 3 yields event:/Music/Music_Jingle/Music_Jingle_2_3.
    /// </summary>
    public const string PREFIX_MUSIC_LEVEL_AUDIO_EVENT = "event:/Music/Music_Jingle/Music_Jingle_{0}_{1}";
    public const string AUDIO_EVENT_ATTACK_POINT = "event:/SFX/right";
    public const string AUDIO_EVENT_SHIELD_BREAK = "event:/SFX/Shield Break";
    public const string AUDIO_EVENT_NO_HURT = "event:/SFX/immortality";
    public const int ITEM_ID_HE_RECOVER = 7;

    /// <summary>
    /// Z orders range from -5 to 0. Sorted ascending, they run TOP -5, HERO -4, BOSS -2, MONSTER
    /// -1, TD 0. No constant here uses -3, so a new layer could go there without renumbering.
    /// </summary>
    public const int Z_ORDER_HERO = -4;
    public const int Z_ORDER_TD = 0;
    public const int Z_ORDER_MONSTER = -1;
    public const int Z_ORDER_BOSS = -2;
    public const int Z_ORDER_TOP = -5;

    public const int MAX_LIVES = 5;         // 默认最大生命数
    public const int MOVE_SPEED_ABOUT_DEFAULT = 40; // ！！64后面改为 随关卡进行提升每次文本移动速度
    public const int MOVE_SPPED_ABOUT_ADDUP = 120; // ！！64后面改为 随关卡进行提升每次 增长每次文本移动速度
    public const int DAILY_MISSION_SUB_TYPE_GUIDE = 0;  // 每日任务 表ID = 0 的表示教学关卡
    public const int POOL_SIZE = 4;         // 大部分物体池容量(临时)
    public const int TIME_ZONE_INTERVAL = 0;  // 国内在放假的时候可能需要
    /// <summary>
    /// 广告刷新时间
    /// </summary>
    public const int TIME_AD_REFRESH = 5; //按小时算
    public const int MAX_USE_ITEM_COUNT = 3;        // 道具最大数量

    /// <summary>
    /// These are fixed x positions in scene units for the three hero contexts. The TD value is
    /// negative, while the normal-level and town values are positive.
    /// </summary>
    public const float HERO_TD_LEVEL_DEFAULT_POSITION_X = -20f; // TD_LEVEL_HERO 的固定论值， default X pos
    public const float HERO_NORMAL_LEVEL_DEFAULT_POSITION_X = 15f;  // NORMAL_LEVEL_HERO 固定论值
    public const float HERO_TOWN_POSITION_X = 10;   // TOWN_HERO 固定论值
    public const float DURATION_PURPLE_HERO = 2f;    // 称号英雄移动时间
    public const float DURATION_NORMAL_HERO = 2.5f;    // 普通英雄移动时间
    /// <summary>
    /// Special-mode IDs 9998, 9999 and 99991 to 99993 are larger than MAX_COTTAGE_ID and the
    /// 6005/6006 levels, so they cannot clash with the chapter level IDs defined here.
    /// </summary>
    public const int GUIDE_COTTAGE_ID = 9998;       // 新手引导 房间ID
    public const int FIRST_COTTAGE_ID = 1001; // 首次 探索
    public const int INFINITE_COTTAGE_ID = 9999;    // 无限模式 房间ID
    public const int THINKSGIVING_COTTAGE_ID = 99991;   // 感恩节
    public const int CHRISTMAS_COTTAGE_ID = 99992; //2017 圣诞节
    public const int NEWYEARS_COTTAGE_ID = 99993;

    /// <summary>
    /// The compiler resolves this to 99993. Switching the running event means pointing it at
    /// another cottage constant.
    /// </summary>
    public const int CURRENT_EVENT_ACTIVITY = NEWYEARS_COTTAGE_ID;    // 当前的活动

    /// <summary>
    /// The numbers line up: MAX_CHAPTER × 1000 + MAX_CHAPTER_COTTAGE gives 5 × 1000 + 6 = 5006,
    /// which matches this value. FIRST_COTTAGE_ID 1001 and VERSION_LITE_LIMITE_COTTAGE_ID 2006 fit
    /// the same shape. Changing the chapter or level counts without updating this ID breaks that
    /// match.
    /// </summary>
    public const int MAX_COTTAGE_ID = 5006;           // 最后一关的ID
    public const int MAX_CHAPTER = 5;               // 最大章节数
    /// <summary>
    /// Holds 5, the same as MAX_CHAPTER, while MAX_CHAPTER_COTTAGE below holds 6.
    /// </summary>
    public const int Max_Cottage = 5;
    /// <summary>
    /// 统计 平台相关
    /// </summary>
    public const string UMENG_ONLINE_PARAMS = "BeatDash_GooglePlay_1.0.1";

    public const int MAX_CHAPTER_COTTAGE = 6;           // 每章多少关卡
    public const int CHPATER_BOSS = 5;                  // 第五个关卡Boss
    public const int COTTAGE_ID_6006 = 6006;
    public const int COTTAGE_ID_6005 = 6005;            // 隐藏关卡

    public const int DAILY_MISSION_REWARD_TOTAL = 1000;  // 总的每日任务的金币
    public const int GUIDE_LAST_SECTION_INDEX = 3;      // 新手引导的最后一步index
    public const int DAILY_REWARD_COUNT = 3;            // 完成PB条数，得到奖励
    /// <summary>
    /// 小房间 触发关卡配置表里的 Monster Rule 配置的攻防段落.【默认攻防 0， 然后从1开始】
    /// </summary>
    public const int SECTION_NORMAL = 0;    // normal攻防模式
    public const int SECTION_1 = 1;         // section 1.1 攻防模式
    public const int SECTION_2 = 2;         // section 1.2 攻防模式
    public const int SECTION_3 = 3;         // section 1.3 攻防模式
    public const int SECTION_4 = 4;         // partion 4.1
    /// <summary>
    /// If this is used as a modulus on a count of completed levels, the popup falls on levels 3, 6,
    /// 9 and so on.
    /// </summary>
    public const int RATE_US_POPUP_FREQUENCY = 3;   // 每几关弹出评分
    public const int DEFAULT_POWER_COUNTS = 5;      // 体力默认5个
    public const int REWARD_ENERGY_ITEM_COUNT = 1;  // 赠送体力类型道具数量
    /// <summary>
    /// SINGLE_ENERGY_PRICE and RECOVER_ALL_ENERGY_PRICE are both 500. At base price, refilling all
    /// DEFAULT_POWER_COUNTS energy costs the same as buying one.
    /// </summary>
    public const int SINGLE_ENERGY_PRICE = 500;     // 购买单个体力值基础价格


    /// <summary>
    /// These switches are ints, with 0 meaning off. Because they are const, an if that compares one
    /// with a literal is decided at compile time, and the skipped branch is dropped from the build.
    /// </summary>
    public const int VERSION_LITE = 0;      // 0 表示关闭 lite 版本
    public const int VERSION_LITE_LIMITE_COTTAGE_ID = 2006; // 体验版会从哪一关到boss战
    // Internal test
    public const int VERSIION_INTERNAL_APPSTORE = 0;    // only for internal testing 0 只有正式服有
    public const int VERSION_DEBUG = 0;             // 调试模式下

    // default rewards
    public const int DEFAULT_REWARD_GOLD = 0;   // 默认奖励的金币数

    public const int DEBUG_TC_COPYRIGHT = 0;   // 是否开启版权检查

    /// <summary>
    /// Rating reward of 2000 gold, twice the DAILY_MISSION_REWARD_TOTAL of 1000.
    /// </summary>
    public const int RATE_US_REWARD_GOLD = 2000;    // 通关弹出评分框，奖励金币

    /// <summary>
    /// 广告相关
    /// </summary>
    public const int AD_LIMIT_WATCH_COUNT = 999;  // 广告的总观看次数（-1 为 无限制）
    /// <summary>
    /// The per-feature daily caps are separate from each other. All of them except
    /// AD_LIMIT_FREE_COIN's 30 allow 3 views.
    /// </summary>
    public const int AD_LIMIT_DAILY_REWARD = 3; // 每日奖励
    public const int AD_LIMIT_SHOP_ITEM = 3;    // 商店内每日道具
    public const int AD_LIMIT_FREE_COIN = 30;   // 免费金币
    public const int AD_LIMIT_FREE_COIN_WITH_NO_MONEY = 3;   // 免费金币
    public const int AD_LIMIT_ENERGY = 3;       // 体力补充的观看次数
    /// <summary>
    /// This value is in seconds: 300 / 60 = 5 minutes.
    /// </summary>
    public const int DAILY_REWARD_AD_TIME_LIMIT = 300;  // 每5分钟可以观看
    public const int AD_NON_REWARD_VIDEO_FREQUENCY = 3; // 每打N关弹出非激励性广告
    /// <summary>
    /// hero roulette --> 轮盘
    /// </summary>
    public const string KEY_DAILY_REWARD_CONSUME = "DAILY_REWARD_CONSUME";
    /// <summary>
    /// Both daily reward keys are plain strings that match their own constant names.
    /// </summary>
    public const string KEY_DAILY_REWARD_STOP_UPDATE = "DAILY_REWARD_STOP_UPDATE";

    /// <summary>
    /// Prices exist only for slots 2 and 3, at 2500 and 8000 gold, and no price constant here
    /// covers slot 1.
    /// </summary>
    public const int ITME_SLOT_2_PRICE = 2500;
    public const int ITEM_SLOT_3_PRICE = 8000;

    public const int MAX_GOLD_COUNT = 50;
    public const int MAX_GOLD_POOL_COUNT = 50;
    public const int MAX_COTTAGE_TASK_COUNT = 3;
    public const int NO_DAMAGE_BLINK_COUNT = 40;
    public const int SHOW_COMBO_COUNT_NEED = 5; // 显示combo 最低打击次数
    public const string POPUPED_INFINITE_LEVEL_UNLOCKER = "popuped_infinite_level_unlocker";
    /// <summary>
    /// The ready time is 2 s normally and 1.5 s during the guide. The board's own duration of 3.5 s
    /// is a separate value.
    /// </summary>
    public const float CLAPPER_BOARD_READY_TIME = 2f;
    public const float CLAPPER_BOARD_DURATION_TIME = 3.5f;
    public const float CLAPPER_BOARD_READY_TIME_IN_GUIDE = 1.5f;
    /// <summary>
    /// 统计相关
    /// </summary>
    public const string EVENT_CALLBACK_KEY_BPM = "BPM";
    public const string EVENT_CALLBACK_KEY_SEGMENT = "Segment";

    public const string STR_HARD = "Difficult";
    public const string STR_EASY = "Easy";

    public const string STR_SUCCESS = "Success";
    public const string STR_FAILED = "Failed";
    public const string STR_CANCEL = "Cancel";

    public const string STR_GOLD = "Gold";
    public const string STR_AD = "Ad";

    /// <summary>
    /// 2016.12.30 added
    /// 目前用到统计， 结算和重开按钮， 但有其他BUFF 的时候重新开始按钮无效，所以新增加一个传参（在统计中可以注意）
    /// </summary>
    public const string STR_RESULT_SUCCESS = "Success";
    /// <summary>
    /// STR_RESULT_SUCCESS and STR_RESULT_FAILED hold the same strings as STR_SUCCESS and
    /// STR_FAILED, so values sent through either pair look identical to whatever reads them.
    /// </summary>
    public const string STR_RESULT_FAILED = "Failed";
    public const string STR_RESULT_RESTART = "Restart";
    public const string STR_RESULT_EXIT = "ExitCottage";

    public const string STR_REAULT_DEAD = "Death";

    public const string STR_PAUSE_TO_MAP = "PauseToMap";
    public const string STR_PAUSE_RESTART = "PauseToRestart";

    public const string STR_AD_APPEAR = "Popup";
    public const string STR_AD_CANCEL = "Close";
    public const string STR_AD_CLICK = "Click";
    public const string STR_AD_UNKNOWN = "Unknown";
    public const string STR_REVIVE = "Revive";
    public const string STR_ENTER = "Enter";

    /// <summary>
    /// Several keys share strings. KEY_RESULT, KEY_COTTAGE_RESULT and KEY_GUIDE_RESULT are all
    /// Result. KEY_DIFFICULY, KEY_COTTAGE_DIFFICUTLY and STR_HARD are all Difficult.
    /// KEY_SHOP_BONUS, KEY_POWER_BONUS and KEY_WAY_USE are all Item. Two keys with one string
    /// arrive as the same field wherever they are sent.
    /// </summary>
    public const string KEY_ID = "ID";
    public const string KEY_RESULT = "Result";
    public const string KEY_DIFFICULY = "Difficult";
    public const string KEY_BONUS_COUNT = "TakenItem";
    public const string KEY_BONUS_TYPE = "TakenItemType";

    /// <summary>
    /// KEY_REVIVE_RATIO and KEY_COTTAGE_REVIVE further down both hold ReviveRatio.
    /// </summary>
    public const string KEY_REVIVE_RATIO = "ReviveRatio";
    public const string KEY_REVIVE_TIMES = "ReviveCount";
    public const string KEY_REVIVE_LEVEL = "ReviveLevelId";
    public const string KEY_REVIVE_TIME = "ReviveDuration";
    public const string KEY_REVIVE_CANCEL_TIME = "CancelReviveDuration";
    public const string KEY_REVIVE_CANCEL_LEVEL = "CancelLevel";

    public const string KEY_SHOP_PREVIEW = "PreviewHero";
    public const string KEY_SHOP_BONUS_PREVIEW = "PreviewItem";
    public const string KEY_SHOP_HERO = "Hero";
    public const string KEY_SHOP_BONUS = "Item";
    public const string KEY_SHOP_COIN = "Gold";
    public const string KEY_ITEM_ROULETTE = "Roulette";

    public const string EVENT_NAME_INFINITE = "InfiniteLevel";
    public const string KEY_THANKSGIVING = "EnterLevel";

    public const string KEY_HERO_ALTAR_SETUP = "Set";

    public const string KEY_POWER_BONUS = "Item";

    public const string KEY_COMMON_COUNT = "Amount";

    /// <summary>
    /// KEY_GOLD_REASON_AD has the same value as STR_AD, and KEY_SHOP_COIN has the same value as
    /// STR_GOLD.
    /// </summary>
    public const string KEY_GOLD_REASON_AD = "Ad";
    public const string KEY_GOLD_REASON_LEVEL = "Level";
    public const string KEY_GOLD_RATE_US = "RateUs";
    public const string KEY_GOLD_DAILY_MISSION = "DailyTask";

    public const string KEY_COTTAGE_RESULT = "Result";
    public const string KEY_COTTAGE_REVIVE = "ReviveRatio";
    public const string KEY_COTTAGE_DIFFICUTLY = "Difficult";
    public const string KEY_COTTAGE_KILLED_MONSTER = "KillMonsterAmount";

    public const string KEY_GUIDE_ATTACK_GUIDE = "GuideStep1";
    public const string KEY_GUIDE_DEFENCE_GUIDE = "GuideStep2";
    public const string KEY_GUIDE_RESULT = "Result";
    public const string KEY_GUIDE_STEP = "Process";

    public const string KEY_GUIDE_PERFECT = "Perfect";
    public const string KEY_GUIDE_GOOD = "Good";
    public const string KEY_GUIDE_MISS = "Miss";

    public const string KEY_ITEM_SLOT_1 = "ItemSlot1";
    public const string KEY_ITEM_SLOT_2 = "ItemSlot2";

    public const string KEY_WAY_OF_REVIVE = "ReviveType";
    public const string KEY_WAY_USE = "Item";
    public const string KEY_WAY_BUY = "GoldBuy";

    public const string KEY_WAY_AD = "SceneID";
    public const string KEY_WAY_OF_AD = "WAY";

    /// <summary>
    /// KEY_WAY_HOMETOWN holds Roulette, the same string as KEY_ITEM_ROULETTE and
    /// PREFS_KEY_ROULETTE. KEY_WAY_REIEVE holds the same string as STR_REVIVE.
    /// </summary>
    public const string KEY_WAY_HOMETOWN = "Roulette";
    public const string KEY_WAY_SHOP = "Shop";
    public const string KEY_WAY_REIEVE = "Revive";
    public const string KEY_WAY_COTTAGE = "ShotcutShop";
    public const string KEY_WAY_ENERGY = "Power";
    public const string KEY_WAY_RESULT = "Settlement";
    public const string KEY_WAY_NO_MONEY = "ShopFreeCoin";
    public const string KEY_WAY_MISSION = "RefreshMission";
    public const string KEY_WAY_DOUBLE_REWARD = "DoubleReward";
    public const string KEY_WAY_HERO_TRIL = "HeroTrail";
    public const string KEY_WAY_INVINCIBLE = "Invincible";

    public const string KEY_MUSIC_NAME = "MusicName";
    public const string KEY_MUSIC_LISTEN_ENTIRE = "EnjoyWholeMusic";

    public const string KEY_RATE_US_IOS = "IOS";
    public const string KEY_RATE_US_ANDROID = "ANDROID";

    /// <summary>
    /// The step names skip numbers (1, 3, 6, 8, 11), and GUIDE_STEP_13 holds StepComplete. Code
    /// should therefore compare these strings rather than derive a number from the constant names.
    /// </summary>
    public const string GUIDE_STEP_1 = "Step1";
    public const string GUIDE_STEP_3 = "Step3";
    public const string GUIDE_STEP_6 = "Step6";
    public const string GUIDE_STEP_8 = "Step8";
    public const string GUIDE_STEP_11 = "Step11";
    public const string GUIDE_STEP_13 = "StepComplete";

    /// <summary>
    /// GUIDE_STEP_EX_1 and GUIDE_STEP_EX_2 share Step_Welcome, so these two steps cannot be told
    /// apart by value.
    /// </summary>
    public const string GUIDE_STEP_EX_1 = "Step_Welcome";
    public const string GUIDE_STEP_EX_2 = "Step_Welcome";
    public const string GUIDE_STEP_EX_3 = "Step_EnterLevel";
    public const string GUIDE_STEP_EX_4 = "Step_Sentence";
    public const string GUIDE_STEP_EX_5 = "Step_Q";
    public const string GUIDE_STEP_EX_6 = "Step_Reward";

    /// <summary>
    /// Each value starts with its step number and an underscore, so ordinal string sorting keeps
    /// steps 1 to 9 in order. A tenth step starting with 10_ would sort between 1_ and 2_.
    /// </summary>
    public const string GUIDE_NEW_1 = "1_welcome";
    public const string GUIDE_NEW_2 = "2_selectLevel";
    public const string GUIDE_NEW_3 = "3_Attack_1";
    public const string GUIDE_NEW_4 = "4_Attack_2";
    public const string GUIDE_NEW_5 = "5_Attack_3";
    public const string GUIDE_NEW_6 = "6_Defence_1";
    public const string GUIDE_NEW_7 = "7_Defence_2";
    public const string GUIDE_NEW_8 = "8_Defence_3";
    public const string GUIDE_NEW_9 = "9_CompleteLevel";

    public static readonly string ResPathURL = "jar:file://" + UnityEngine.Application.dataPath + "!/assets/";

    /**
     * 小房间， 英雄和 monster 的动作名字需要对应
     */
    public static readonly string[] GUIDE_ATTACK_ANI_NAME = new string[] { "atk_1", "atk_2", "atk_3" };
    /// <summary>
    /// The attack and defence name arrays each hold three entries, numbered 1 to 3. The perfect
    /// variants use number 0 and are kept outside the arrays, so index i in one array pairs with
    /// index i in the other.
    /// </summary>
    public static readonly string[] GUIDE_DEFENCE_ANI_NAME = new string[] { "def_1", "def_2", "def_3" };
    public static readonly string GUIDE_ATTACK_PERFECT = "atk_0";
    public static readonly string GUIDE_DEFENCE_PERFECT = "def_0";
    public const string COIN_NAME = "COIN";  //金币icon的名字

    /// <summary>
    /// Each pair of springback and normal monster IDs covers a sword form and a shield form.
    /// </summary>
    public const int MONSTER_ID_SWORD_SPRINGBACK  = 609; //弹刀的剑敌人形象
    public const int MONSTER_ID_SHIELD_SPRINGBACK = 610;  //弹刀的盾牌敌人形象
    public const int MONSTER_ID_SWORD             = 613; //普通的剑敌人形象
    public const int MONSTER_ID_SHIELD            = 614;  //普通的盾牌敌人形象

    public const string ACTION_ATTACK_NAME  = "attack"; //attack的动画名字
    public const string ACTION_DEFENCE_NAME = "defense";

    public const string EFFECT_NAME_TUTORIAL_GUIDE = "tutorial_guide"; //new
    /// <summary>
    /// Shaped like an hh:mm:ss timer, so it can fill the same text slot a countdown would.
    /// </summary>
    public const string ENERGY_FULL_TIME = "--:--:--";

    // battle UI 上 判定打击的 指定  ID= 241
    public static int ENEMY_ID_COUNTDOWN = 241;

    /// <summary>
    /// FMODEvent
    /// </summary>
    public static readonly string[] AUDIO_EVENT_GUIDE_SOUND_EFFECT = new string[]{ "event:/SFX/VO/count 1", 
        "event:/SFX/VO/count 2", 
        "event:/SFX/VO/count 3", 
        "event:/SFX/count  hit"};
    public static readonly string ANI_NAME_HURT = "hurt";
    /// <summary>
    /// SCENE_EFFECT has five entries, while the two scene element arrays below have six. Index 5 is
    /// valid in those arrays but throws IndexOutOfRangeException here, and positions 3 and 4 share
    /// biogas.
    /// </summary>
    public static readonly string[] SCENE_EFFECT = new string[] { "sand", "water", "snow", "biogas", "biogas" };
    public static readonly string[] SCENE_MUSIC_LEVEL_ELEMENT = new string[] { "Level1MusicSceneElements",
        "Level2MusicSceneElements",
        "Level3MusicSceneElements",
        "Level4MusicSceneElements",
        "Level5MusicSceneElements",
        "Level6MusicSceneElements"};
    public static readonly string[] SCENE_NORMAL_LEVEL_ELEMENT = new string[] { "Level1SceneElements",
        "Level2SceneElements",
        "Level3SceneElements",
        "Level4SceneElements",
        "Level5SceneElements",
        "Level6SceneElements"};
    /// <summary>
    /// These special-mode scene names are single strings, not entries in the per-level arrays
    /// above.
    /// </summary>
    public static readonly string SCENE_INFINITE_LEVEL_ELEMENT = "InfiniteLevelSceneElements";
    public static readonly string SCENE_THINKSGIVING_LEVEL_ELEMENT = "LevelthanksgivingSceneElements";
    public static readonly string SCENE_XMAS_LEVEL_ELEMENT = "LevelXmasSceneElements";
    public static readonly string SCENE_NEWYEARS_LEVEL_ELEMENT = "LevelNewYearElements";
    public const string AUDIO_EVENT_UI_BUY_HERO = "event:/SFX/UI/UI_Buy_Hero";
    /// <summary>
    /// AUDIO_EVENT_CONFIRM_POP plays the same path as AUDIO_EVENT_HOME_TOWN. Further down,
    /// AUDIO_EVENT_ITEM_BUY matches AUDIO_EVENT_BUY_ITEM_QUICK.
    /// </summary>
    public const string AUDIO_EVENT_CONFIRM_POP = "event:/Music/hometown";
    public const string AUDIO_EVENT_ITEM_DROP = "event:/SFX/Iterm_Drop";
    
    public const string AUDIO_EVENT_BOSS_1_APPEAR = "event:/SFX/Monster/Boss_1/Boss_1_appear";
    public const string AUDIO_EVENT_UI_CLICK = "event:/SFX/UI/UI_Click";
    public const string AUDIO_EVENT_NO_ENOUGH_GOLD = "event:/SFX/UI/UI_NO_COIN";
    public const string AUDIO_EVENT_UNLOCK_ITEM_SLOT = "event:/SFX/UI/UI_Deblocking";
    public const string AUDIO_EVENT_SFX_VOLUME = "event:/SFX/UI/UI_SFX_Volume";
    public const string AUDIO_EVENT_UI_INFINITE_COTTAGE = "event:/SFX/UI/UI_Infinite Entry";
    public const string AUDIO_EVENT_BUY_ITEM = "event:/SFX/UI/UI_Buy_Item";
    public const string AUDIO_EVENT_POP_LEVEL = "event:/SFX/UI/UI_pop_level";
    public const string AUDIO_EVENT_BUY_ITEM_QUICK = "event:/SFX/UI/UI_Buy";
    public const string AUDIO_EVENT_ITEM_USE = "event:/SFX/UI/UI_item_use";
    public const string AUDIO_EVENT_CLICK_BLANK = "event:/SFX/UI/UI_Click_Blank";
    public const string AUDIO_EVENT_MAP_SWITCH = "event:/SFX/UI/UI_Map_Twirl";
    public const string AUDIO_EVENT_DAILY_REWARD = "event:/SFX/UI/UI_Hero_info_pop";
    public const string AUDIO_EVENT_SHOW_ALTER_INFO = "event:/SFX/UI/UI_Hero_info_pop";
    public const string AUDIO_EVENT_BOSS_BACK = "event:/SFX/Monster/BOSS_4/4-5_Boss_escape";
    public const string AUDIO_EVENT_ITEM_BUY = "event:/SFX/UI/UI_Buy";
    public const string AUDIO_EVENT_NO_ENERGY = "event:/SFX/UI/UI_no_energy";
    public const string AUDIO_EVENT_PRESS_TO_START = "event:/SFX/UI/UI_Press_to_start";
    /// <summary>
    /// This one is static readonly rather than const, so callers read its value at runtime instead
    /// of having it copied in at compile time.
    /// </summary>
    public static readonly string AUDIO_EVENT_ICE_DEFREEZE = "event:/SFX/Monster/BOSS_4/4-5_Boss_defreeze";
    public const string AUDIO_EVENT_LABEL = "event:/SFX/UI/UI_Lable";
    public const string AUDIO_EVNET_COUNT_DOWN_3_2 = "event:/SFX/UI/countdown_3&2";
    public const string AUDIO_EVNET_COUNT_DOWN_1 = "event:/SFX/UI/countdown_1";


    public const string EVENT_ID_NETWORK_ERROR = "NetworkError";         // 网络出错

    public const string EVENT_ID_LAUNCH_GAME = "LaunchGame"; //启动器启动 游戏

    /// <summary>
    /// If the jump and drop run one after the other, the full move lasts 0.25 + 0.65 = 0.9 s.
    /// </summary>
    public const float DROP_DOWN_DURATION = 0.65f;        // 掉落时间
    public const float JUMP_UP_DURATION = 0.25f;          // 跳起时间
    public const float DROP_DOWN_OFFSET_Y = 20;     // 掉落高度

    /// <summary>
    /// The random gold amount lies between 300 and 500. Whether 500 itself can occur depends on the
    /// random call that uses these bounds.
    /// </summary>
    public const int RANDOM_GOLD_BEGIN_COUNT = 300;     // 金币数量开始下标
    public const int RANDOM_GOLD_END_COUNT = 500;       // 金币数量结束下标

    public const int RECOVER_ALL_ENERGY_PRICE = 500;    // 恢复全部体力价格
    public const int REWARD_COINS_BY_AD = 500;          // 广告免费金币数

    /// <summary>
    /// These key strings match their field names in meaning, so renaming a value makes lookups by
    /// the new string miss anything stored under the old one.
    /// </summary>
    public const string KEY_CONSUME_ENERGY_TIME = "ConsumeEnergyTime";
    public const string KEY_ENERGY = "Energy";
    public const string KEY_CONSUME_DAILY_REWARD_TIME = "DailyRewardTime";


    /// <summary>
    /// Shader names are given exactly as written, including slashes and spaces, because a
    /// name-based shader lookup must match them character for character.
    /// </summary>
    public const string SHADER_ALPHA_BLENDED = "Particles/Alpha Blended";
    public const string SHADER_BLEND_VERTEX_COLOR = "tk2d/BlendVertexColor";
    public const string SHADER_PARTICLES_ADDITIVE = "Mobile/Particles/Additive";
    public const string SHADER_SPINE_SKELETON = "Spine/Skeleton";

    /// <summary>
    /// If used as Unity camera depth, a higher value renders later, so depth 100 draws over depth
    /// 6.
    /// </summary>
    public const int DEPTH_CAMERA_DEFAULT = 6;
    public const int DEPTH_CAMERA_GUIDE = 100;

    /// <summary>
    /// 活动号
    /// </summary>
    public const int MUSIC_LEVEL_ID = 6;

    /// <summary>
    /// TD 内的actor 名称
    /// </summary>
    public const string TD_ACTOR_GRNADPA = "grandpa";
    public const string TD_ACTOR_CHICK = "chick";
    public const string TD_ACTOR_COMMANDER = "commander";
    public const string TD_ACTOR_MONSTER = "shilaimu";
    public const string TD_ACTOR_TOWER = "liushengji";

    /// <summary>
    /// Colors use RGBA components from 0 to 1. SkyBoxDefaultColor is mid grey with alpha 0.5.
    /// </summary>
    public static readonly Color SkyBoxColor = new Color(0.06666f, 0.282f, 0.537f, 0.5f);
    public static readonly Color SkyBoxDefaultColor = new Color(0.5f, 0.5f, 0.5f, 0.5f);
    public static readonly Color MapShaderTintColor = new Color(0.0666f, 0.086f, 0.219f, 0.5f);

    /// <summary>
    /// These two identifiers use the full-width underscore character, which C# accepts in names.
    /// Code must type that exact character to reference them, since a plain underscore names a
    /// different identifier.
    /// </summary>
    public const string PREFS_KEY＿MUSIC＿VOLUME = "music_volume";      //音乐声音设置
    public const string PREFS_KEY＿SOUNDEFFECT＿VOLUME = "soundeffect_volume";  //音效声音设置
    public const string PREFS_KEY_GUIDECOTTAGEONCE = "GuideCottageOnce"; //只下首次进入开一次小房间

    /// <summary>
    /// Each of these values is a stored key. Changing a string makes reads by the new key miss data
    /// saved under the old one.
    /// </summary>
    public const string PREFS_KEY_GUIDE_COTTAGE = "GuideCottageComplete"; //小房间攻防key
    public const string PREFS_KEY_GUIDE_POWER = "guidePower"; // 体力恢复引导
    public const string PREFS_KEY_UNLOCK_NEW_MUSIC = "UnlockNewMusic"; //查看新解锁的音乐--红点
    public const string PREFS_KEY_PLAYER_SUCCESS = "PlayerSuccessRateUs"; //小房间胜利坚持5次  评分界面
    public const string PREFS_KEY_SHOW_UNLOCK_MUSIC_COTTAGE_TEXT = "UnlockMusicCottageText";  //音乐小屋解锁项-红点
    public const string PREFS_KEY_VIP_TIP = "VipTip";  //VIPtip按钮
    public const string PREFS_KEY_ROULETTE_COUNT = "roulette_count"; //轮盘倒计时
    public const string PREFS_KEY_ROULE_DATA = "rouletteData"; //轮盘数据
    public const string PREFS_KEY_XMAS_HELP = "XmasHelp"; //christmas-
    /// <summary>
    /// This value repeats its own constant name verbatim.
    /// </summary>
    public const string PREFS_KEY_GUIDE_NEW_DAILY_MISSION = "PREFS_KEY_GUIDE_NEW_DAILY_MISSION"; //今日副本的新手引导
    public const string PREFS_KEY_NEW_FUNCTION_COIN = "NewFunctionCoin"; //功能开启之后第一次是否给金币；
    public const string PREFS_KEY_MISSION_REWARD = "missionRewardAll"; //领取了每日任务的奖励
    public const string PREFS_KEY_POPUP_SP_AD = "PopupSpAd"; //是否弹出过插屏广告
    public const string PREFS_KEY_ROULETTE = "Roulette"; //夜幕篝火
    public const string PREFS_KEY_SUBSCRIPTION = "SubscriptionReceipt";  //订阅收据
    public const string PREFS_KEY_SCRIPTION_STATE = "SubscriptionState";
    public const string PREFS_KEY_SCRIPTION_EXPIRED_TIME = "SubscriptionExpiredDate"; //订阅过期
    public const int DEFAULT_VOLUME = 1; //默认音量

    /*--------------Light------------*/
    public static float INFINITE_BEATS_LENGTH = 16f;//无限模式节拍的长度
    /// <summary>
    /// At 120 BPM, one beat lasts 60 / 120 = 0.5 s.
    /// </summary>
    public static readonly float BASE_BPM = 120;//音乐的BPM
    /// <summary>
    /// The tips keys are short lowercase identifiers and, unlike the event paths, carry no prefix.
    /// </summary>
    public static readonly string TIPS_INFNINITE_LEVEL = "infiniteLevel";
    public static readonly string TIPS_SHOP = "shop";
    public static readonly string TIPS_HERO_SELECT = "heroSelect";

}
