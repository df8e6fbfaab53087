/*
 * Shows one reward entry. SetItem fills the icon and count from the item template, and Open
 * reveals the entry with an appear tween. Clicking the entry plays a click sound and opens a
 * confirm popup with the item's description text.
 */
using System.Text;
using UnityEngine;

public class RewardItem : MonoBehaviour
{
	public int ItemId;
	public UISprite ItemIcon;
	public GameObject ObjectItem;
	public UILabel LabelCount;
	public StringBuilder StrCount;
	public UITweener AppearTweener;
	private void Awake()
	{
	}
	private void Start()
	{
		UIEventListener.Get(this.ObjectItem).onClick = new UIEventListener.VoidDelegate(this.OnClickInfo);
	}
	public void OnClickInfo(GameObject obj)
	{
		UNetPkg.ItemTemplate itemTemplate = ProxyManager.itemProxy.GetTemplateById(this.ItemId);
		FMODAudioPlayer.SharedInstance().PlaySoundEffect("event:/SFX/UI/UI_Click", false, false, false, 120f);
		// The template Description holds a numeric text id; an unknown item shows nothing.
		if (itemTemplate != null)
		{
			UIUtility.PopupConfirm(Utility.GetString((TEXT_DEFINES.ID)int.Parse(itemTemplate.Description)), null, false, 1f, null);
		}
	}
	public void Open()
	{
		// The tween replays only when the entry was hidden, so calling Open on a visible entry
		// does nothing.
		if (!base.gameObject.activeInHierarchy)
		{
			base.gameObject.SetActive(true);
			this.AppearTweener.ResetToBeginning();
			this.AppearTweener.PlayForward();
		}
	}
	public void SetItem(int itemId, int count)
	{
		// The builder is created once and emptied on each call, so count updates reuse one buffer.
		if (this.StrCount == null)
		{
			this.StrCount = new StringBuilder();
		}
		this.ItemId = itemId;
		UNetPkg.ItemTemplate itemTemplate = ProxyManager.itemProxy.GetTemplateById(itemId);
		// An unknown id still updates ItemId but leaves the previous icon and count showing.
		if (itemTemplate != null)
		{
			this.ItemIcon.spriteName = itemTemplate.Icon;
			this.StrCount.Remove(0, this.StrCount.Length);
			this.StrCount.Append(count);
			this.LabelCount.text = this.StrCount.ToString();
		}
	}
	private void OnDestroy()
	{
		this.StrCount = null;
	}
}
