using UnityEngine;

/// <summary>
/// The battle's effects: one-shot effects by name, the ice that freezes the hero (or the boss) and
/// the scene's weather effect.
/// </summary>
public class EffectManager : MonoBehaviour
{
    public const int ICE_FREEZE_ID = 2;     // the ice's row in the tower-defence table

    private static EffectManager _instance;

    private IceFreeze mFreezeEffect;
    private GameObject mScenseEffect;

    public static EffectManager GetSingleton()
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
        if (mFreezeEffect != null)
        {
            Destroy(mFreezeEffect.gameObject);
        }
        StopScenseEffect();
    }

    /// <summary>
    /// The ice effect, made hidden on first use from "Effect/IceFreeze".
    /// </summary>
    public IceFreeze FreezeEffect
    {
        get
        {
            if (mFreezeEffect == null)
            {
                GameObject prefab = Resources.Load<GameObject>("Effect/IceFreeze");
                GameObject obj = prefab != null ? (GameObject)Instantiate(prefab) : new GameObject("IceFreeze", typeof(IceFreeze));
                mFreezeEffect = obj.GetComponent<IceFreeze>();
                UNetPkg.TowerDefenceTemplate template = ProxyManager.towerDefneceProxy.GetTemplateById(ICE_FREEZE_ID);
                if (template != null)
                {
                    mFreezeEffect.Init(template);
                }
                mFreezeEffect.Hide();
            }
            return mFreezeEffect;
        }
    }

    /// <summary>
    /// Plays the effect "Effect/" + name once at a place; nothing when it has no view.
    /// </summary>
    public SimpleEffect PlayEffect(string name, Vector3 position)
    {
        GameObject prefab = Resources.Load<GameObject>("Effect/" + name);
        if (prefab == null)
        {
            return null;
        }
        GameObject obj = (GameObject)Instantiate(prefab);
        obj.transform.position = position;
        SimpleEffect effect = obj.GetComponent<SimpleEffect>();
        if (effect != null)
        {
            effect.Play(name, true);
        }
        return effect;
    }

    /// <summary>
    /// Freezes the hero: the ice closes over it and its animation slows to a stop until touches
    /// break it (BattleController).
    /// </summary>
    public void FreezeHero()
    {
        Hero hero = OperateManager.GetSingleton().GetHero();
        if (hero == null || BattleController.GetSingleton() == null)
        {
            return;
        }
        IceFreeze freeze = FreezeEffect;
        freeze.gameObject.SetActive(true);
        freeze.transform.position = hero.transform.position;
        freeze.SetState(EnumActorState.Action, EnumActorSubState.None, false, IceFreeze.ACTION_START);
        freeze.mAnimation.SetDefaultAnimation(IceFreeze.ACTION_IDLE);
        BattleController.GetSingleton().TouchScreenCount = 0;
        BattleController.GetSingleton().IceFreezeVisible = true;
        hero.StartIceFreeze();
    }

    public void StopScenseEffect()
    {
        if (mScenseEffect != null)
        {
            Destroy(mScenseEffect);
            mScenseEffect = null;
        }
    }
}
