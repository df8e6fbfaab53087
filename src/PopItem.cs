/*
 * Drives one pooled popup. PopText shows either a text label or an item icon, and ParseText picks
 * a display style from the type; that style decides how the popup leaves. Auto popups play their
 * fade and move tweens at once and hide when the fade ends. Manual popups stay until a PopHide
 * message calls Disappear. ItemFly popups drop with the mover, then LateUpdate hands them to a
 * DOTween flight toward the battle UI icon. Hide clears isActivate, and that is what lets
 * PopCenter reuse the object.
 */
using System;
using DG.Tweening;
using RS;
using UnityEngine;

public class PopItem : MonoBehaviour
{
	public const int DEFAULT_FONT_SIZE = 120;
	public const int DEFAULT_ITEM_SIZE_W = 454;
	public const int DEFAULT_ITEM_SIZE_H = 120;
	public UILabel mPopText;
	public UISprite mPopitem;
	public UITweener mTweener;
	public UITweener mTweenerMove;
	public PopType mPopType;
	public bool isActivate;
	public Action mAction;
	private PopStyle mPopStyle;
	private int mPopItemid;
	public ItemMover mover;
	private Transform mCachedTransform;
	public UISprite SpriteText;
	public UITweener TweenerAlpha;
	public TweenPosition TweenerPosition;
	private PopItem.DropMoveStatus mDropMoveStatus;
	private float myFlytime;
	private Tweener mMoveTweener;
	private void Awake()
	{
		if (this.mTweener != null)
		{
			this.mTweener.eventReceiver = base.gameObject;
		}
		this.mCachedTransform = base.transform;
		this.UpdateTweenPosition();
	}
	private void UpdateTweenPosition()
	{
		if (this.TweenerPosition != null)
		{
			// Sets up a rise of 80 units straight up from wherever the item now sits and restarts
			// it. Awake and OnEnable both call this, so a reused item rises from its new position.
			this.TweenerPosition.from.x = this.mCachedTransform.localPosition.x;
			this.TweenerPosition.from.y = this.mCachedTransform.localPosition.y;
			this.TweenerPosition.to.x = this.mCachedTransform.localPosition.x;
			this.TweenerPosition.to.y = this.mCachedTransform.localPosition.y + 80f;
			this.TweenerPosition.ResetToBeginning();
			this.TweenerPosition.PlayForward();
		}
	}
	private void OnDestroy()
	{
		// Only Manual popups register for PopHide, so only they unregister here.
		if (this.mPopStyle == PopStyle.Manual)
		{
			MessageDispatcher.RemoveObserver(new Action(this.Disappear), RSMessageType.PopHide);
		}
	}
	public void PopText(PopType type, int val = 0, Actor act = null)
	{
		base.gameObject.SetActive(true);
		this.mPopitem.gameObject.SetActive(type == PopType.Item);
		this.mPopText.gameObject.SetActive(type != PopType.Item);
		this.mPopType = type;
		if (type == PopType.Item)
		{
			UNetPkg.ItemTemplate itemTemplate = ProxyManager.itemProxy.GetTemplateById(val);
			this.mPopitem.spriteName = itemTemplate.Icon;
			this.mPopItemid = val;
		}
		this.ParseText();
		if (this.mPopStyle == PopStyle.Manual)
		{
			this.mTweener.ResetToBeginning();
			this.mTweenerMove.ResetToBeginning();
			this.mTweener.enabled = false;
			this.mTweenerMove.enabled = false;
			this.mover.enabled = false;
			MessageDispatcher.AddObserver(new Action(this.Disappear), RSMessageType.PopHide);
			// An empty callback name keeps the finished fade from hiding the item until Disappear
			// sets OnPopOver.
			this.mTweener.callWhenFinished = string.Empty;
		}
		else if (this.mPopStyle == PopStyle.Auto)
		{
			this.mover.enabled = false;
			this.Disappear();
		}
		else if (this.mPopStyle == PopStyle.ItemFly)
		{
			UNetPkg.ItemTemplate itemTemplate = ProxyManager.itemProxy.GetTemplateById(val);
			// Items whose template Type is 2 skip the drop and leave the same way an Auto popup
			// does.
			if (itemTemplate.Type == 2)
			{
				this.mover.enabled = false;
				this.Disappear();
			}
			else
			{
				this.mover.enabled = true;
				this.mTweener.ResetToBeginning();
				this.mTweenerMove.ResetToBeginning();
				this.mTweener.enabled = false;
				this.mTweenerMove.enabled = false;
				// The drop ends at the world y of PopCenter's ground, so SetGround needs to have
				// placed the ground beforehand.
				this.mover.DropStart(0, PopCenter.GetSingleton().ground.position.y);
				this.mDropMoveStatus = PopItem.DropMoveStatus.DropMoveStatus_Drop;
				this.myFlytime = 0f;
			}
		}
		this.isActivate = true;
	}
	private void OnTweenMoveEnd()
	{
		this.Hide();
	}
	public void SetSize(int size)
	{
		this.mPopText.fontSize = size;
		this.mPopText.width = size;
		this.mPopText.height = size;
	}
	public void Reset()
	{
		// Defaults are restored only when the font size differs, because SetSize changes font
		// size, width and height together.
		if (this.mPopText.fontSize != DEFAULT_FONT_SIZE)
		{
			this.mPopText.fontSize = DEFAULT_FONT_SIZE;
			this.mPopText.width = DEFAULT_ITEM_SIZE_W;
			this.mPopText.height = DEFAULT_ITEM_SIZE_H;
		}
	}
	private void ParseText()
	{
		if (this.SpriteText != null)
		{
			this.SpriteText.gameObject.SetActive(false);
		}
		// Any type the switch does not list keeps Auto, the default set here.
		this.mPopStyle = PopStyle.Auto;
		switch (this.mPopType)
		{
		case PopType.Attack:
			this.mPopText.text = ":hit";
			break;
		case PopType.Defence:
			this.mPopText.text = ":block";
			break;
		case PopType.Conter:
			this.mPopText.text = ":counter";
			break;
		case PopType.Perfect:
			this.mPopText.text = ":perfect";
			// Language index 0 replaces the text with a pixel-perfect sprite; the Perfect2 and
			// Good cases do the same with their own sprites.
			if (LanguageManager.GetSingleton().GetLanguageIndex() == 0)
			{
				this.mPopText.text = string.Empty;
				this.SpriteText.gameObject.SetActive(true);
				this.SpriteText.spriteName = "perfect_cn";
				this.SpriteText.MakePixelPerfect();
			}
			break;
		case PopType.Perfect2:
			this.mPopText.text = ":fucker";
			if (LanguageManager.GetSingleton().GetLanguageIndex() == 0)
			{
				this.mPopText.text = string.Empty;
				this.SpriteText.gameObject.SetActive(true);
				this.SpriteText.spriteName = "perfect2_cn";
				this.SpriteText.MakePixelPerfect();
			}
			break;
		case PopType.Miss:
			this.mPopText.text = string.Empty;
			this.mAction = new Action(this.Hide);
			break;
		case PopType.Good:
			this.mPopText.text = ":good";
			if (LanguageManager.GetSingleton().GetLanguageIndex() == 0)
			{
				this.mPopText.text = string.Empty;
				this.SpriteText.gameObject.SetActive(true);
				this.SpriteText.spriteName = "good_cn";
				this.SpriteText.MakePixelPerfect();
			}
			break;
		case PopType.Mute:
			this.mPopText.text = ":mute";
			this.mPopStyle = PopStyle.Manual;
			break;
		case PopType.Item:
			this.mPopStyle = PopStyle.ItemFly;
			break;
		}
	}
	private void OnPopOver()
	{
		this.Hide();
	}
	public void Hide()
	{
		// The isActivate guard makes repeated calls harmless, whether they come from the fade
		// callback, OnTweenMoveEnd or PopCenter.
		if (this.isActivate)
		{
			this.isActivate = false;
			base.gameObject.SetActive(false);
		}
	}
	public void Disappear()
	{
		if (this.mTweener != null)
		{
			this.mTweener.eventReceiver = base.gameObject;
			// When the fade ends, OnPopOver is called by name on this object, and it then calls
			// Hide.
			this.mTweener.callWhenFinished = "OnPopOver";
			this.mTweener.ResetToBeginning();
			this.mTweener.Play();
			this.mTweenerMove.ResetToBeginning();
			this.mTweenerMove.Play();
		}
		// Removing the observer here means a Manual popup reacts to one PopHide only.
		MessageDispatcher.RemoveObserver(new Action(this.Disappear), RSMessageType.PopHide);
	}
	private void LateUpdate()
	{
		if (this.mPopStyle != PopStyle.ItemFly)
		{
			return;
		}
		if (OperateManager.GetSingleton().GetHero() == null)
		{
			return;
		}
		switch (this.mDropMoveStatus)
		{
		case PopItem.DropMoveStatus.DropMoveStatus_Drop:
			// When UpdateMove returns false, the drop counts as finished and the item switches to
			// flying toward the icon.
			if (!this.mover.UpdateMove())
			{
				this.mDropMoveStatus = PopItem.DropMoveStatus.DropMoveStatus_Disappear;
				this.FlyToHero();
			}
			break;
		case PopItem.DropMoveStatus.DropMoveStatus_Disappear:
			// myFlytime counts down at 20 per second and is clamped at zero, while FlyToHero is
			// still called every frame.
			this.myFlytime -= Time.deltaTime * 20f;
			if (this.myFlytime < 0f)
			{
				this.myFlytime = 0f;
			}
			this.FlyToHero();
			break;
		}
	}
	public void FlyToHero()
	{
		Hero hero = OperateManager.GetSingleton().GetHero();
		if (hero == null)
		{
			return;
		}
		// The tween is built only once per flight, and the OnKill handler clears the field so a
		// later reuse can build a new one. Its duration equals the horizontal world distance to
		// the icon, so an item 3 units away takes 3 seconds.
		if (this.mMoveTweener == null)
		{
			this.myFlytime = Mathf.Abs(UIBattleMain.GetSingleton().icon.transform.position.x - this.mCachedTransform.position.x);
			this.mMoveTweener = this.mCachedTransform.DOMove(UIBattleMain.GetSingleton().icon.transform.position, this.myFlytime, false).SetEase(Ease.InOutCubic).OnComplete(new TweenCallback(this.OnTweenMoveEnd));
			this.mMoveTweener.OnKill(delegate
			{
				this.mMoveTweener = null;
			});
		}
	}
	public void OnEnable()
	{
		this.UpdateTweenPosition();
	}
	public enum DropMoveStatus { DropMoveStatus_Drop, DropMoveStatus_Disappear }
	public bool MatchPoptype(PopType _type)
	{
		// True when both types are Item or when neither is.
		return (this.mPopType != PopType.Item) ? (_type != PopType.Item) : (_type == PopType.Item);
	}
}
