/*
 * Keeps one scene-wide pool of floating popups and places them over actors in UI space. Awake
 * publishes the component through the static accessors and creates the pool, while Clear and
 * OnDestroy destroy every pooled object. PopText reuses an idle pooled item of the same type or
 * instantiates one of three prefabs chosen by type. It then positions the item above the actor,
 * activates it and hands it to PopItem.PopText. SetGround projects the hero start point into the
 * same UI space, and dropping items use it as their floor.
 */
using System;
using System.Collections.Generic;
using RS;
using UnityEngine;

public class PopCenter : MonoBehaviour
{
	private static PopCenter _instance;
	public GameObject popObj;
	public GameObject popItem;
	public GameObject popJudgeResult;
	public Transform mAnchor;
	private List<PopItem> mPopPool;
	public Transform ground;
	public static PopCenter GetSingleton()
	{
		return PopCenter._instance;
	}
	public static bool IsInitialized()
	{
		return PopCenter._instance != null;
	}
	private void Awake()
	{
		PopCenter._instance = this;
		this.mPopPool = new List<PopItem>();
	}
	private void Start()
	{
	}
	public void SetGround()
	{
		float mUIScale = CameraAdapter.mUIScale;
		Vector3 heroScreenPos = Camera.main.WorldToScreenPoint(ScenseManager.GetSingleton().mHeroStartPoint.position + new Vector3(0f, 0f, 0f));
		// Screen coordinates are moved to a centred origin and scaled into UI units. For example,
		// with a 1920-wide screen, a point at x 1200 and mUIScale 0.5 gives (1200 - 960) * 0.5 =
		// 120. Depth is taken from the hero start point.
		this.ground.localPosition = new Vector3((heroScreenPos.x - Screen.width * 0.5f) * mUIScale, (heroScreenPos.y - Screen.height * 0.5f) * mUIScale, ScenseManager.GetSingleton().mHeroStartPoint.position.z);
	}
	public void Clear()
	{
		for (int i = 0; i < this.mPopPool.Count; i++)
		{
			UnityEngine.Object.Destroy(this.mPopPool[i].gameObject);
			this.mPopPool[i] = null;
		}
		this.mPopPool.Clear();
	}
	private void OnDestroy()
	{
		PopCenter._instance = null;
		for (int i = 0; i < this.mPopPool.Count; i++)
		{
			UnityEngine.Object.Destroy(this.mPopPool[i].gameObject);
			this.mPopPool[i] = null;
		}
		this.mPopPool.Clear();
	}
	public void PopText(PopType type, string text, Actor act, float offset, int size = 0, int val = 0)
	{
		PopItem popItem = null;
		// Only items marked inactive and of exactly the requested type are reused, and the first
		// match wins.
		for (int i = 0; i < this.mPopPool.Count; i++)
		{
			if (!this.mPopPool[i].isActivate && this.mPopPool[i].mPopType == type)
			{
				popItem = this.mPopPool[i];
				break;
			}
		}
		// A null actor falls back to the hero, so the one-argument overload pops above the hero.
		if (act == null)
		{
			act = OperateManager.GetSingleton().GetHero();
		}
		if (popItem == null)
		{
			GameObject popInstance;
			if (type == PopType.Good || type == PopType.Perfect || type == PopType.Perfect2)
			{
				popInstance = UnityEngine.Object.Instantiate<GameObject>(this.popJudgeResult);
			}
			else
			{
				popInstance = UnityEngine.Object.Instantiate<GameObject>((type != PopType.Item) ? this.popObj : this.popItem);
			}
			popItem = popInstance.GetComponent<PopItem>();
			if (size != 0)
			{
				popItem.SetSize(size);
			}
			float mUIScale = CameraAdapter.mUIScale;
			Vector3 screenPos = Camera.main.WorldToScreenPoint(act.mCachedTransform.position + new Vector3(0f, act.GetHeight(), 0f));
			// Only new items are parented to the anchor; reused items keep the parent they were
			// given here.
			popItem.transform.parent = this.mAnchor;
			popItem.transform.localPosition = new Vector3((screenPos.x - Screen.width * 0.5f) * mUIScale, (screenPos.y - Screen.height * 0.5f) * mUIScale + offset, ScenseManager.GetSingleton().mHeroStartPoint.position.z);
			popItem.transform.localScale = Vector3.one;
			this.mPopPool.Add(popItem);
		}
		else
		{
			if (size != 0)
			{
				popItem.SetSize(size);
			}
			float mUIScale = CameraAdapter.mUIScale;
			Vector3 screenPos = Camera.main.WorldToScreenPoint(act.mCachedTransform.position + new Vector3(0f, act.GetHeight(), 0f));
			popItem.transform.localPosition = new Vector3((screenPos.x - Screen.width * 0.5f) * mUIScale, (screenPos.y - Screen.height * 0.5f) * mUIScale + offset, ScenseManager.GetSingleton().mHeroStartPoint.position.z);
		}
		// Activation comes after positioning, so for a reused, inactive item, PopItem.OnEnable
		// starts its rise tween from the new spot.
		popItem.gameObject.SetActive(true);
		if (type == PopType.Item)
		{
			popItem.PopText(type, val, act);
		}
		else
		{
			popItem.PopText(type, 0, null);
		}
	}
	public void PopText(PopType type)
	{
		PopText(type, null, null, 0f);
	}
	public void HidePopItem(PopItem item)
	{
		item.Hide();
	}
}
