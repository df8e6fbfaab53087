using UNetPkg;

/// <summary>
/// Shows the gift bags for sale (UIBuyGiftBag; GiftBagType values are the gift ids of the config)
/// and grants the social gift bags (share, like, invite), each once.
/// </summary>
public class GiftBagManager : SingletonMonoBehaviour<GiftBagManager>
{
    /// <summary>
    /// Opens the gift bag for sale; the newcomer bag no more once it was got. onShown runs when
    /// the panel opened.
    /// </summary>
    public void ShowGiftBagPanel(GiftBagType type, CallBack onShown)
    {
        if (type == GiftBagType.Newcommer && ProxyManager.playerDataProxy.IsGotNewcommerGiftBag())
        {
            return;
        }

        if (UIPanelManager.Instance.OpenUI(UIBuyGiftBag.UIName))
        {
            UIBuyGiftBag.GetSingleton().Init((int)type);
            if (onShown != null)
            {
                onShown();
            }
        }
    }

    /// <summary>
    /// Counts a lost level (per cottage and difficulty, saved); every BUYGIFTBAG_DIE_COUNT losses
    /// of that level offer the level-die gift bag.
    /// </summary>
    public void SaveLevelDieCount(int cottageId)
    {
        PlayerData playerData = PlayerDataPrefs.GetSingleton().GetPlayerData();
        DIFFICULTY_MODE mode = ProxyManager.cottageGameDataProxy.Difficulty;
        LevelDieCount record = playerData.LevelDieCounts.Find(r => r.level == cottageId && r.mode == mode);
        if (record == null)
        {
            record = new LevelDieCount();
            record.level = cottageId;
            record.mode = mode;
            playerData.LevelDieCounts.Add(record);
        }
        record.dieCount++;
        Utility.SaveData();

        int every = int.Parse(ProxyManager.dataConfigProxy.GetDataConfigByID(DATA_CONFIG_DEFINES.ID.BUYGIFTBAG_DIE_COUNT));
        if (every > 0 && record.dieCount % every == 0)
        {
            ShowGiftBagPanel(GiftBagType.LevelDie, null);
        }
    }

    /// <summary>
    /// The share task's award, once the player has shared and not yet got it.
    /// </summary>
    public void ShowShareGiftBag(TaskTemplate shareTask)
    {
        if (shareTask == null || !ProxyManager.playerDataProxy.IsFacebookShare()
            || ProxyManager.playerDataProxy.IsGotFacebookShareReward())
        {
            return;
        }

        ProxyManager.playerDataProxy.GotFacebookShareReward();
        GrantAward(shareTask.Award);
        MessageDispatcher.PostMessage(RSMessageType.FBShareLink);
    }

    public void ShowFacebookLikeGiftBag(TaskData task)
    {
        ShowFacebookGiftBag(task);
    }

    public void ShowFacebookInviteGiftBag(TaskData task)
    {
        ShowFacebookGiftBag(task);
    }

    /// <summary>
    /// A finished like or invite task's award, once per task.
    /// </summary>
    void ShowFacebookGiftBag(TaskData task)
    {
        if (task == null || !task.IsFinished() || ProxyManager.playerDataProxy.IsFacebookGiftBagGot(task.taskId))
        {
            return;
        }

        TaskTemplate template = ProxyManager.taskProxy.GetTemplateById(task.taskId);
        if (template != null)
        {
            GrantAward(template.Award);
        }
        ProxyManager.playerDataProxy.FacebookGiftBagGot(task.taskId);
        MessageDispatcher.PostMessage(RSMessageType.GotFBGiftBag);
    }

    void GrantAward(string award)
    {
        ProxyManager.playerDataProxy.GetReward(award);
        Utility.SaveData();
        FMODAudioPlayer.SharedInstance().PlaySoundEffect("event:/SFX/GoldDrop");
    }
}
