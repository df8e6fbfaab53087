using System;

/// <summary>
/// Lockable UI events (buttons and taps a tutorial can hold closed); EventLockerManager keeps the
/// open ones as a mask.
/// </summary>
[Flags]
public enum EVENT_ID
{
    NONE = 0,
    ADD_POWER = 1 << 0,
    HERO_SELECT = 1 << 1,
    SHOP = 1 << 2,
    MUSIC_BANK = 1 << 3,
    INFINITE_LEVEL = 1 << 4,
    ACHIEVEMENT = 1 << 5,
    SETTINGS = 1 << 6,
    DAILY_REWARD = 1 << 7,
    SOCIAL_APP = 1 << 8,
    MAP_CLOSE = 1 << 9,
    MAP_DARK = 1 << 10,
    MAP_DIFFICULTY = 1 << 11,
    MAP_ARROW_LEFT = 1 << 12,
    MAP_ARROW_RIGHT = 1 << 13,
    MAP_CHAPTER_1 = 1 << 14,
    MAP_CHAPTER_2 = 1 << 15,
    MAP_CHAPTER_3 = 1 << 16,
    MAP_CHAPTER_4 = 1 << 17,
    MAP_CHAPTER_5 = 1 << 18,
    PLOT_START = 1 << 19,
    PLOT_CLOSE = 1 << 20,
    PLOT_SLOT_1 = 1 << 21,
    PLOT_SLOT_2 = 1 << 22,
    PLOT_SLOT_3 = 1 << 23,
    ITEM_CHOOSE_CLOSE = 1 << 24,
    ITEM_CHOOSE_COMFIRM = 1 << 25,
    ITEM_CHOOSE_DISABLE = 1 << 26,
    ALL = (1 << 27) - 1,
}
