/*
 * Fills one gift-bag cell: it sets the icon and background sprites and the count text when a count
 * label exists. It then shows either the hero icon or the item icon by type.
 */
using UnityEngine;

public class UIBuyGiftBagItem : MonoBehaviour
{
    public UISprite ItemIcon;
    public UISprite HeroIcon;
    public UISprite ItemBg;
    public UILabel ItemCount;
    
    public void Init(string _iconName, string _bgName, string _itemCount,GoodType _type = GoodType.Item )
    {
        ItemIcon.spriteName = _iconName;
        ItemBg.spriteName = _bgName;

        if (ItemCount != null)
        {
            ItemCount.text = _itemCount;
        }

        // Only one of the two icons is visible at a time.
        if (_type == GoodType.Hero)
        {
            HeroIcon.gameObject.SetActive(true);
            ItemIcon.gameObject.SetActive(false);
            HeroIcon.spriteName = _iconName;
        }
        else
        {
            HeroIcon.gameObject.SetActive(false);
            ItemIcon.gameObject.SetActive(true);
            ItemIcon.spriteName = _iconName;
        }
    }
}
