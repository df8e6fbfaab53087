using UnityEngine;
using System.Collections.Generic;
using UNetPkg;

/// <summary>
/// The tower-defence actors of a TD level: the main one (its hp is the level's) and partners.
/// </summary>
public class TDActorManager : MonoBehaviour
{
    private static TDActorManager _instance;

    public TDStory TDStory = new TDStory();

    private List<TDActor> mActors = new List<TDActor>();
    private TDActor mMainTDActor;

    public static TDActorManager GetSingleton()
    {
        return _instance;
    }

    public static bool IsInitialized()
    {
        return _instance != null;
    }

    void Awake()
    {
        _instance = this;
    }

    void OnDestroy()
    {
        if (_instance == this)
        {
            _instance = null;
        }
        for (int i = 0; i < mActors.Count; i++)
        {
            if (mActors[i] != null)
            {
                Destroy(mActors[i].gameObject);
            }
        }
    }

    public TDActor GetMainTDActor()
    {
        return mMainTDActor;
    }

    /// <summary>
    /// Makes a TD actor from "Actor/TD/" + Resources, hidden until the level places it; the first
    /// one is the main actor.
    /// </summary>
    public TDActor LoadTDActor(TowerDefenceTemplate template)
    {
        GameObject prefab = Resources.Load<GameObject>("Actor/TD/" + template.Resources);
        GameObject obj = prefab != null ? (GameObject)Instantiate(prefab) : new GameObject(template.Name, typeof(TDActor));
        TDActor actor = obj.GetComponent<TDActor>();
        actor.Init(template);
        obj.SetActive(false);
        mActors.Add(actor);
        if (mMainTDActor == null)
        {
            mMainTDActor = actor;
        }
        return actor;
    }

    /// <summary>
    /// Places the TD actors by their offsets from the hero's start point.
    /// </summary>
    public void LoadTDCottageActor()
    {
        Vector3 start = ScenseManager.GetSingleton().mHeroStartPoint.position;
        for (int i = 0; i < mActors.Count; i++)
        {
            mActors[i].transform.position = start + mActors[i].Offset;
        }
    }

    public void ShowTDActors()
    {
        for (int i = 0; i < mActors.Count; i++)
        {
            mActors[i].gameObject.SetActive(true);
            mActors[i].SetState(EnumActorState.TDAppear);
            mActors[i].UpdateTimeLine();
        }
    }

    public void PlayTDPartnerAction(bool success)
    {
        for (int i = 0; i < mActors.Count; i++)
        {
            if (mActors[i] != mMainTDActor && mActors[i].gameObject.activeInHierarchy)
            {
                mActors[i].PlayPartnerAction(success);
            }
        }
    }

    public void Pause()
    {
        for (int i = 0; i < mActors.Count; i++)
        {
            mActors[i].PauseAnimation();
        }
    }

    public void Resume()
    {
        for (int i = 0; i < mActors.Count; i++)
        {
            mActors[i].ResumeAnimation();
        }
    }

    /// <summary>
    /// The main actor stops (the level is over for it).
    /// </summary>
    public void PauseTDActor()
    {
        if (mMainTDActor != null)
        {
            mMainTDActor.SetState(EnumActorState.Idle);
            mMainTDActor.PauseAnimation();
        }
    }
}
