using System.Collections;
using UnityEngine;

/// <summary>
/// Talent icon that shows for one second and then deactivates itself.
/// </summary>
public class TalentActiveItem : MonoBehaviour
{
	public UISprite SpriteTalentIcon;
	public UITweener Tweener;
	public string TalentStrName;
	private void Awake()
	{
	}
	public void Show(string iconName)
	{
		this.SpriteTalentIcon.spriteName = iconName;
		this.TalentStrName = iconName;
		this.Tweener.ResetToBeginning();
		this.Tweener.PlayForward();
		// A new Show stops the earlier hide, so the icon stays its full second.
		base.StopAllCoroutines();
		base.StartCoroutine(this.Hide());
	}
	public IEnumerator Hide()
	{
		yield return new WaitForSeconds(1f);
		this.TalentStrName = string.Empty;
		base.gameObject.SetActive(false);
	}
	public void HideImmediately()
	{
		base.gameObject.SetActive(false);
	}
}
