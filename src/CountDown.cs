using UnityEngine;
using System;

/// <summary>
/// A countdown in real time (it runs while the game's time is stopped). PlayCountDown shows 3-2-1
/// (the owner calls UpdateCountDown every frame): the begin callback fires when it starts and the
/// end callback after the last second. StartCountDown runs a longer wait by itself (the roulette's
/// cool-down); StopUpdate tells whether a countdown is running.
/// </summary>
public class CountDown : MonoBehaviour
{
    public UISprite SpriteNum;
    public int Seconds = 3;
    public bool StopUpdate = true;

    private Action mBegin;
    private Action mEnd;
    private float mTimeLeft;
    private int mShown;
    private bool mSelfUpdate = false;

    public void SetCallBackDelegate(Action begin, Action end)
    {
        mBegin = begin;
        mEnd = end;
    }

    public void PlayCountDown()
    {
        StopUpdate = false;
        mSelfUpdate = false;
        mTimeLeft = Seconds;
        mShown = 0;
        gameObject.SetActive(true);
        ShowNumber(Seconds);
        if (mBegin != null)
        {
            mBegin();
        }
    }

    /// <summary>
    /// Starts the wait until a rewarded ad may be watched again.
    /// </summary>
    public void StartCountDown()
    {
        StopUpdate = false;
        mSelfUpdate = true;
        mTimeLeft = GameDefine.DAILY_REWARD_AD_TIME_LIMIT;
    }

    void Update()
    {
        if (mSelfUpdate)
        {
            UpdateCountDown();
        }
    }

    public void UpdateCountDown()
    {
        if (StopUpdate)
        {
            return;
        }
        mTimeLeft -= RealTime.deltaTime;
        if (mTimeLeft <= 0)
        {
            StopUpdate = true;
            mSelfUpdate = false;
            if (SpriteNum != null)
            {
                SpriteNum.gameObject.SetActive(false);
            }
            if (mEnd != null)
            {
                mEnd();
            }
            return;
        }
        ShowNumber(Mathf.CeilToInt(mTimeLeft));
    }

    private void ShowNumber(int number)
    {
        if (mSelfUpdate || SpriteNum == null || number == mShown)
        {
            return;
        }
        mShown = number;
        SpriteNum.gameObject.SetActive(true);
        SpriteNum.spriteName = "countdown_" + number;
        FMODAudioPlayer.SharedInstance().PlaySoundEffect(number > 1 ? GameDefine.AUDIO_EVNET_COUNT_DOWN_3_2 : GameDefine.AUDIO_EVNET_COUNT_DOWN_1);
    }
}
