using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One chapter of the map (stage 0 is the guide's). A tap on it, when its map tile is unlocked and
/// its chapter event is open, opens it: the map darkens around it, its cottages show for the chosen
/// difficulty and the chapter's ambience plays until it closes.
/// </summary>
public class UIStage : MonoBehaviour
{
    public int mStageID;
    public List<UICottage> mCottages = new List<UICottage>();
    /// <summary>
    /// The tile's tap area; the map locks it together with the stage's own collider.
    /// </summary>
    public BoxCollider mCollider;
    public UITweener mUnlockTween;

    private BoxCollider mBoxCollider;
    private bool mSelected = false;

    public bool MIsSelected
    {
        get { return mSelected; }
    }

    void Awake()
    {
        mBoxCollider = GetComponent<BoxCollider>();
        if (mBoxCollider == null)
        {
            mBoxCollider = gameObject.AddComponent<BoxCollider>();
        }
        for (int i = 0; i < mCottages.Count; i++)
        {
            if (mCottages[i].mCottageID == 0)
            {
                mCottages[i].mCottageID = mStageID * 1000 + i + 1;
            }
            if (string.IsNullOrEmpty(mCottages[i].SpriteNumber.spriteName))
            {
                mCottages[i].SpriteNumber.spriteName = string.Format("number_map_{0:00}", i + 1);
            }
        }
        ShowCottages(false);
    }

    void Start()
    {
        UIEventListener.Get(mCollider.gameObject).onClick = ClickMap;
    }

    void OnClick()
    {
        ClickMap(gameObject);
    }

    /// <summary>
    /// A tap (obj is what was tapped) or, with null, an opening asked for by code.
    /// </summary>
    public void ClickMap(GameObject obj)
    {
        if (obj != null)
        {
            if (!mBoxCollider.enabled || !mCollider.enabled)
            {
                return;
            }
            if (!EventLockerManager.GetSingleton().IsOpen(GetChapterEvent()))
            {
                return;
            }
        }
        Open(true);
    }

    /// <summary>
    /// Opens the chapter whatever the locks (the tutorial leads there).
    /// </summary>
    public void ClickMapByManual()
    {
        Open(true);
    }

    public void Open(bool playSound)
    {
        UIMap map = UIMap.GetSingleton();
        if (map.mCurrentStage != null && map.mCurrentStage != this)
        {
            map.mCurrentStage.Close();
        }

        mSelected = true;
        ShowCottages(true);
        SetDifficulty(ProxyManager.cottageGameDataProxy.Difficulty);
        map.ActivateDark(true);
        map.SetMapTips(mStageID, true);
        map.SetCenter(transform);

        if (playSound)
        {
            FMODAudioPlayer.SharedInstance().PlaySoundEffect(GameDefine.AUDIO_EVENT_MAP_SWITCH);
        }
        if (HasAmbience())
        {
            FMODAudioPlayer.SharedInstance().PlaySoundEffect(GameDefine.AUDIO_EVENT_MAP_BG_EFFECT_LOOP[mStageID - 1], false, false, true);
            FMODAudioPlayer.SharedInstance().PlaySoundEffect(GameDefine.AUDIO_EVENT_MAP_BG_EFFECT_ONE[mStageID - 1], false, false, true);
        }
    }

    public void Close()
    {
        if (!mSelected)
        {
            return;
        }
        mSelected = false;
        ShowCottages(false);

        UIMap map = UIMap.GetSingleton();
        if (map != null)
        {
            map.ActivateDark(false);
            map.SetMapTips(mStageID, false);
            map.starCount.SetActive(false);
            map.chapterLock.SetActive(false);
        }
        if (HasAmbience())
        {
            FMODAudioPlayer.SharedInstance().StopAudioEffect(GameDefine.AUDIO_EVENT_MAP_BG_EFFECT_LOOP[mStageID - 1]);
            FMODAudioPlayer.SharedInstance().StopAudioEffect(GameDefine.AUDIO_EVENT_MAP_BG_EFFECT_ONE[mStageID - 1]);
        }
    }

    public void SetDifficulty(DIFFICULTY_MODE mode)
    {
        for (int i = 0; i < mCottages.Count; i++)
        {
            mCottages[i].Refresh(mode);
        }
        // The open chapter's star count and lock follow the difficulty too.
        if (mSelected)
        {
            UIMap.GetSingleton().SetStage(this);
        }
    }

    /// <summary>
    /// The cottages show only while the chapter is open.
    /// </summary>
    private void ShowCottages(bool show)
    {
        for (int i = 0; i < mCottages.Count; i++)
        {
            mCottages[i].gameObject.SetActive(show);
        }
    }

    /// <summary>
    /// Brings the map's view back onto this chapter.
    /// </summary>
    public void ResetScrollData()
    {
        if (UIMap.IsInitialized())
        {
            UIMap.GetSingleton().SetCenter(transform);
        }
    }

    /// <summary>
    /// The chapter's unlock animation; the map's isStageAinmPlaying is set while it runs.
    /// </summary>
    public void PlayUnlockAnim()
    {
        UIMap.GetSingleton().isStageAinmPlaying = true;
        mUnlockTween.ResetToBeginning();
        mUnlockTween.PlayForward();
        StartCoroutine(WaitUnlockAnim());
    }

    private IEnumerator WaitUnlockAnim()
    {
        while (mUnlockTween.enabled && mUnlockTween.gameObject.activeInHierarchy)
        {
            yield return null;
        }
        UIMap.GetSingleton().isStageAinmPlaying = false;
    }

    /// <summary>
    /// Stage n opens with the event MAP_CHAPTER_(n+1); the last stages share MAP_CHAPTER_5.
    /// </summary>
    private EVENT_ID GetChapterEvent()
    {
        int index = Mathf.Clamp(mStageID, 0, 4);
        return (EVENT_ID)((int)EVENT_ID.MAP_CHAPTER_1 << index);
    }

    private bool HasAmbience()
    {
        return mStageID >= 1 && mStageID <= GameDefine.AUDIO_EVENT_MAP_BG_EFFECT_LOOP.Length && mStageID <= GameDefine.AUDIO_EVENT_MAP_BG_EFFECT_ONE.Length;
    }
}
