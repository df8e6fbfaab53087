namespace Logic
{
    using System;

    /// <summary>
    /// The player's currencies: gold, money (hard currency) and energy (power).
    /// </summary>
    [Serializable]
    public class Player
    {
        public int gold = GameDefine.DEFAULT_REWARD_GOLD;
        public int money = 0;
        public int power = GameDefine.DEFAULT_POWER_COUNTS;
    }
}
