namespace PBMessage
{
    /// <summary>
    /// Kinds of server messages; a reply is handed to HttpNetManager.AddMsgType and handled in its
    /// Update.
    /// </summary>
    public enum MsgType
    {
        NeedServerIdConfirm = 0,
        GameDataSyncConfirm = 1,
        LogInConfirm = 2,
        RedeemCodeConfirm = 3,
        RequestShopDiscount = 4,
        ApplyAdcColonyReward = 5,
        RequestVIPInfo = 6,
        RequestLEShopTime = 7,
        NewUserTimingTaskConfirm = 8,
        LeaderBoardRankHigestScore = 9,
        LeaderBoardRankHigestScoreConfirm = 10,
        LeaderBoardRankTheMostStars = 11,
        LeaderBoardRankTheMostStarsConfirm = 12,
        LeaderBoardRankMostHeroes = 13,
        SC_SHOW_CONNECTION = 14,
    }
}
