using UnityEngine;

/// <summary>
/// Shows a hero's name, icon and star count (from its HeroTemplate) in a shop row or the hero
/// detail panel.
/// </summary>
public class UIHeroInfo : MonoBehaviour
{
    public UILabel LabelName;
    public UISprite SpriteIcon;
    public UILabel LabelStar;

    /// <summary>
    /// An id without template leaves the widgets as they were.
    /// </summary>
    public void InitbyTemplateId(int heroId)
    {
        UNetPkg.HeroTemplate template = ProxyManager.heroDataProxy.GetTemplateById(heroId);
        if (template != null)
        {
            InitByTemplate(template);
        }
    }

    public void InitByTemplate(UNetPkg.HeroTemplate template)
    {
        LabelName.text = Utility.GetString((TEXT_DEFINES.ID)int.Parse(template.Name));
        SpriteIcon.spriteName = template.Icon;
        LabelStar.text = template.Star.ToString();
    }
}
