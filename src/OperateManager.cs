using UnityEngine;

/// <summary>
/// Owns the player's hero: LoadHero builds it for the main hero (the view "Actor/Hero/" + template
/// id, or a bare Hero when no view ships) at the scene's hero start point.
/// </summary>
public class OperateManager
{
    public const string HeroFolder = "Actor/Hero/";
    public const string PetFolder = "Actor/Pet/";

    private static OperateManager _instance;
    private Hero mHero = null;

    public static OperateManager GetSingleton()
    {
        if (_instance == null)
        {
            _instance = new OperateManager();
        }
        return _instance;
    }

    public Hero GetHero()
    {
        return mHero;
    }

    public void LoadHero()
    {
        if (mHero != null)
        {
            mHero.DestroyMeSelf();
            mHero = null;
        }

        HeroData data = ProxyManager.heroGameDataProxy.GetMainHero();
        GameObject prefab = null;
        if (data != null)
        {
            prefab = Resources.Load<GameObject>(HeroFolder + data.templateid);
        }

        GameObject obj = prefab != null ? Object.Instantiate(prefab) : new GameObject("Hero");
        obj.name = "Hero";
        mHero = obj.GetComponent<Hero>();
        if (mHero == null)
        {
            mHero = obj.AddComponent<Hero>();
        }
        if (data != null)
        {
            mHero.SetHeroInfor(data);
            // The brief's invincibility ad lasts the one level it was watched for.
            if (UIBattleEnterPop.UseInviciable)
            {
                mHero.AddTalentWithLifeAdd();
                UIBattleEnterPop.UseInviciable = false;
            }
        }

        LoadPet();

        Transform start = GetStartPoint();
        if (start != null)
        {
            obj.transform.position = start.position;
        }
    }

    /// <summary>
    /// The pet chosen (PetGameDataProxy.SetCurPet) walks beside the hero: the view "Actor/Pet/" +
    /// its resource, or a bare Pet.
    /// </summary>
    private void LoadPet()
    {
        PetData data = ProxyManager.petGameDataProxy.curPet;
        if (data == null)
        {
            return;
        }
        UNetPkg.PetTemplate template = ProxyManager.petDataProxy.GetTemplateById(data.templateid);
        GameObject prefab = template != null ? Resources.Load<GameObject>(PetFolder + template.Resources) : null;
        GameObject obj = prefab != null ? Object.Instantiate(prefab) : new GameObject("Pet");
        Pet pet = obj.GetComponent<Pet>();
        mHero.SetPet(pet != null ? pet : obj.AddComponent<Pet>());
    }

    /// <summary>
    /// Places the hero for the battle's kind: at the start point, or just off the left of the
    /// screen in a jump battle, where the hero walks in (Hero.MoveInScreen).
    /// </summary>
    public void UpdateHeroPosition(BattleState state)
    {
        if (mHero == null)
        {
            return;
        }
        Transform start = GetStartPoint();
        if (start == null)
        {
            return;
        }

        Vector3 pos = start.position;
        if (state == BattleState.Jump && Camera.main != null)
        {
            pos.x = Camera.main.ScreenToWorldPoint(Vector3.zero).x - mHero.GetWidth();
        }
        mHero.transform.position = pos;
    }

    private Transform GetStartPoint()
    {
        if (!ScenseManager.IsInitialized())
        {
            return null;
        }
        return ScenseManager.GetSingleton().mHeroStartPoint;
    }
}
