/*
 * Drives the mail and social panels of a fresh game with scripted taps and reads the displayed
 * text and the player's data to check that rewards arrive exactly once. The mail test switches
 * tabs and claims a system mail's attachment twice, including after reopening the box. The social
 * test feeds its friend and like lists through environment variables set before Fresh.Run, and
 * checks in Fresh.Again that a share claim made after a restart pays once.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Mail and the social window.
/// </summary>
public class SocialTests
{
    [Fact]
    public void TheMailPanelListsEachTabAndAnAttachmentGoesToTheBagOnce()
    {
        Fresh.Run(() =>
        {
            PlayerData data = Fresh.Town();
            Fresh.Do("tap UIRoot/UITown/ButtonMail", "wait 1");
            string shown = Fresh.Do("show");
            Assert.Contains("MailFriendItem(Clone)/lbl_name: Mia", shown);
            Assert.Contains("MailFriendItem(Clone)/lbl_btnMail: Send energy", shown);
            // The friend tab shows only friend mail, and the system tab below shows only system
            // mail.
            Assert.DoesNotContain("Welcome gift", shown);

            Fresh.Do("tap UIRoot/UIMail/tabSystem", "wait 1");
            shown = Fresh.Do("show");
            Assert.Contains("MailSystemItem(Clone)/lbl_name: Welcome gift", shown);
            Assert.DoesNotContain("Mia", shown);

            int gold = data.MainPlayer.gold;
            Fresh.Do("tap UIRoot/UIMail/UIGrid/MailSystemItem(Clone)/btn_mail", "wait 1");
            Assert.Contains("UIMailContentPanel/lbl_title: System mail", Fresh.Do("show"));
            // Confirm is tapped twice in a row; the gold check expects exactly one 500 gain, so
            // the second tap pays no more gold.
            Fresh.Do("tap UIRoot/UIMailContentPanel/btn_confirm", "tap UIRoot/UIMailContentPanel/btn_confirm");
            Assert.Equal(2, data.GetItemCount(3));
            Assert.Equal(gold + 500, data.MainPlayer.gold);

            // the mail read again from the box keeps no attachment
            Fresh.Do("tap UIRoot/UIMailContentPanel/btn_close", "tap UIRoot/UIMail/btn_close", "tap UIRoot/UITown/ButtonMail");
            // Reopening the same mail and confirming again leaves the item count at 2.
            Fresh.Do("tap UIRoot/UIMail/UIGrid/MailSystemItem(Clone)/btn_mail", "tap UIRoot/UIMailContentPanel/btn_confirm");
            Assert.Equal(2, data.GetItemCount(3));
            Assert.Empty(EngineLoop.Exceptions);
        });
    }

    [Fact]
    public void TheSocialPanelsShowTheirTasksAndGrantEachGiftBagOnce()
    {
        // the player's world: two friends chosen in the invite dialog, two likers of the page
        System.Environment.SetEnvironmentVariable("FACEBOOK_INVITE_FRIENDS", "Ann,Bob");
        System.Environment.SetEnvironmentVariable("FACEBOOK_PAGE_LIKERS", "Cy,Di");
        Fresh.Run(() =>
        {
            PlayerData data = Fresh.Town();
            Fresh.Do("tap UIRoot/UITown/ButtonSocial", "wait 1");
            string shown = Fresh.Do("show");
            Assert.Contains("Grid/popup_facebook_invite_item(Clone)/lbl_description: Invite 5 friends", shown);
            Assert.Contains("Grid/popup_facebook_like_item(Clone)/lbl_description: Get 50 likes", shown);
            int gold = data.MainPlayer.gold;
            Fresh.Do("tap UIRoot/UIFriend/invite/scrollView/Grid/popup_facebook_invite_item(Clone)/btn_GetReward");
            // Before any invite the task is not done, so tapping its claim pays nothing.
            Assert.Equal(gold, data.MainPlayer.gold);
            // The claim button takes taps only while its task is done and unclaimed.
            UIButton claim = GameObject.Find("UIRoot/UIFriend/invite/scrollView/Grid/popup_facebook_invite_item(Clone)/btn_GetReward").GetComponent<UIButton>();
            Assert.False(claim.isEnabled);

            // These taps take their results from the environment lists; the two likers give the
            // like count of 2 shown below.
            Fresh.Do("tap UIRoot/UIFriend/invite/btn_invite", "tap UIRoot/UIFriend/like/btn_like");
            string[] taps = {
                "tap UIRoot/UIFriend/invite/scrollView/Grid/popup_facebook_invite_item(Clone)/btn_GetReward",
                "tap UIRoot/UIFriend/like/scrollView/Grid/popup_facebook_like_item(Clone)/btn_GetReward" };
            Assert.True(claim.isEnabled);
            // The claims are tapped twice; the total gain of 500 over both tasks shows that the
            // repeated taps pay nothing more.
            Fresh.Do(taps);
            Assert.False(claim.isEnabled);
            Fresh.Do(taps);
            Assert.Equal(gold + 500, data.MainPlayer.gold);
            shown = Fresh.Do("show");
            Assert.Contains("invite_item(Clone)/lbl_GetReward: Claimed", shown);
            Assert.Contains("UIFriend/like/lab_likeCount: 2", shown);
            Fresh.Do("tap UIRoot/UIFriend/share/btn_fbShare", "tap UIRoot/UIFriend/share/btn_CopyLink");
            // Copying the link puts the store download address on the system clipboard.
            Assert.Equal(GameDefine.GOOGLE_PLAY_DOWNLOAD_URL, GUIUtility.systemCopyBuffer);
        });
        // The share is kept over a restart, and its claim pays once.
        Fresh.Again(() =>
        {
            Fresh.Do("tap UIRoot/UIMain/ObjStartGame", "wait 3", "tap UIRoot/UITown/ButtonSocial", "wait 1");
            int gold = ProxyManager.playerDataProxy.mPlayer.gold;
            // The share task was done in the first run, so after the restart its claim is
            // available, and a double tap still adds only 500.
            Fresh.Do("tap UIRoot/UIFriend/share/btn_GetReward", "tap UIRoot/UIFriend/share/btn_GetReward");
            Assert.Equal(gold + 500, ProxyManager.playerDataProxy.mPlayer.gold);
            Assert.Empty(EngineLoop.Exceptions);
        });
        // Cleared so later tests don't see these friends and likers.
        System.Environment.SetEnvironmentVariable("FACEBOOK_INVITE_FRIENDS", null);
        System.Environment.SetEnvironmentVariable("FACEBOOK_PAGE_LIKERS", null);
    }
}
