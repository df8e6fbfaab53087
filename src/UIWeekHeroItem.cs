/*
 * Shows one hero's icon. Init stores the id and sets the icon from the hero template, leaving the
 * icon unchanged when no template exists.
 */
using UnityEngine;

public class UIWeekHeroItem : MonoBehaviour
{
    public UISprite HeroIcon;
    [HideInInspector]
    public int HeroId = 0;
    public UITweener TweenerRotation;

	void Awake ()
	{
	}

    public void Init ( int heroid )
    {
        HeroId = heroid;
        UNetPkg.HeroTemplate template = ProxyManager.heroDataProxy.GetTemplateById (HeroId);
		if ( template != null ){
			HeroIcon.spriteName = template.Icon;
		}
    }
}
