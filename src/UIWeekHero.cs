/*
 * Week-hero popup. Init clones the Item template once per hero id into the grid, initialises each
 * clone with its id and asks the grid to reposition. Close destroys every clone and clears the
 * list before the panel manager closes the UI, so the next Init starts from an empty grid.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIWeekHero : UIPanelBase
{
    public const string UIName = "UIPopup_weekhero";
    public UIButton back;
    public UIGrid Grid;
    public GameObject Item;

    public List<UIWeekHeroItem> WeekHeroItems = new List<UIWeekHeroItem>();

    public static UIWeekHero _instance;
    public static UIWeekHero GetSingleton()
    {
        return _instance;
    }

    public static bool IsInitialized()
    {
        return _instance != null;
    }

    public void CreateHeroItem(int heroId)
    {
        GameObject item = GameObject.Instantiate(Item);
        // SetParent keeps the world position by default, so local scale and position are reset
        // right after it to place the clone at the grid's origin at unit scale.
        item.transform.SetParent(Grid.transform);

        item.transform.localScale = Vector3.one;
        item.transform.localPosition = Vector3.zero;

        UIWeekHeroItem uiItem = item.GetComponent<UIWeekHeroItem>();

        uiItem.Init(heroId);

        item.SetActive(true);
        WeekHeroItems.Add(uiItem);
    }

    void Awake()
    {
        _instance = this;
    }

    public void Init(List<int> list)
    {
        for(int i = 0 ; i < list.Count;i++)
        {
            CreateHeroItem(list[i]);
        }
        Grid.repositionNow = true;
    }

    public override string GetUIName()
    {
        return UIWeekHero.UIName;
    }

    void OnDestroy()
    {
        
    }

    void Start()
    {
        EventDelegate.Add(back.onClick, onClose);
    }

    void onBack(GameObject obj)
    {
        Close();
    }

    void onClose()
    {
        Close();
    }

    void Close()
    {
        for(int i = 0 ; i < WeekHeroItems.Count;i++)
        {
            GameObject.Destroy(WeekHeroItems[i].gameObject);
        }
        WeekHeroItems.Clear();
        UIPanelManager.Instance.CloseUI(UIWeekHero.UIName);
    }
}
