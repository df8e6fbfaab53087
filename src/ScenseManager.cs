using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UNetPkg;

/// <summary>
/// Loads the scene of the town or of a cottage: the map view "Map/" + scene name when one ships
/// (its MapInfor gives the hero start point and mask), else a plain start point at the hero's
/// default spot. Also keeps the return-to-town flag and the run distance counter.
/// </summary>
public class ScenseManager : MonoBehaviour
{
    public const string MapFolder = "Map/";

    private static ScenseManager _instance;

    public Transform mHeroStartPoint;
    public string mMask = string.Empty;
    public MapInfor mMapInfor;
    public int CurrentMap = 0;

    /// <summary>
    /// Set when a battle goes back to the town, read by the town's loading and the map.
    /// </summary>
    public bool BackToHomeTownFlag = false;

    /// <summary>
    /// Seconds run while the distance is counted.
    /// </summary>
    public float Distance = 0;
    private bool mDistanceCount = false;

    private List<GameObject> mScenseObjects = new List<GameObject>();

    public static ScenseManager GetSingleton()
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
    }

    void Update()
    {
        if (mDistanceCount)
        {
            Distance += Time.deltaTime;
        }
    }

    public IEnumerator LoadScense(string scenseName)
    {
        return LoadMap(scenseName, GameDefine.HERO_TOWN_POSITION_X);
    }

    public IEnumerator LoadScense(CottageTemplate template)
    {
        float heroX = GameDefine.HERO_NORMAL_LEVEL_DEFAULT_POSITION_X;
        if ((BattleState)template.StageType == BattleState.TD)
        {
            heroX = GameDefine.HERO_TD_LEVEL_DEFAULT_POSITION_X;
        }
        return LoadMap(template.scence, heroX);
    }

    private IEnumerator LoadMap(string scenseName, float heroX)
    {
        Reset();

        GameObject prefab = string.IsNullOrEmpty(scenseName) ? null : Resources.Load<GameObject>(MapFolder + scenseName);
        if (prefab != null)
        {
            GameObject map = Instantiate(prefab);
            map.name = prefab.name;
            mScenseObjects.Add(map);
            mMapInfor = map.GetComponent<MapInfor>();
            if (mMapInfor != null)
            {
                mHeroStartPoint = mMapInfor.m_HeroStartPoint;
                mMask = mMapInfor.m_Mask;
            }
        }

        if (mHeroStartPoint == null)
        {
            GameObject start = new GameObject("HeroStartPoint");
            start.transform.position = new Vector3(heroX, 0, 0);
            mScenseObjects.Add(start);
            mHeroStartPoint = start.transform;
        }
        yield return null;
    }

    /// <summary>
    /// Leaves the battle for the town; GameLoading then acts on the battle's BackType.
    /// </summary>
    public void BackToHomeTown()
    {
        BackToHomeTownFlag = true;
        StateManager.GetSingleton().SetNextState(GAMESTATE.GAME_STATE_TOWN);
    }

    public void StartDistanceCount(bool start)
    {
        mDistanceCount = start;
    }

    /// <summary>
    /// The value with the scene's own bonus of that kind added; the shipped scenes carry none.
    /// </summary>
    public int CheckScenseTalent(TalentType type, int addVal)
    {
        return addVal;
    }

    /// <summary>
    /// Drops the loaded scene's objects and counters.
    /// </summary>
    public void Reset()
    {
        for (int i = 0; i < mScenseObjects.Count; i++)
        {
            if (mScenseObjects[i] != null)
            {
                Destroy(mScenseObjects[i]);
            }
        }
        mScenseObjects.Clear();
        mHeroStartPoint = null;
        mMapInfor = null;
        mMask = string.Empty;
        CurrentMap = 0;
        mDistanceCount = false;
        Distance = 0;
    }
}
