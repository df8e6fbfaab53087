/*
 * Controls the ice effect that freezes the hero, set up by Init from a tower-defence template (hp,
 * offset, sound events). SetState accepts any state and starts its animation. Action takes the
 * clip name as its first parameter, and freeze_broken sets BrokenFlag. When that clip ends,
 * LateUpdate hides the effect, resets its default animation to idle and tells the hero to tween
 * his speed back.
 */
using UnityEngine;
using System.Collections;
using UNetPkg;

/// <summary>
/// Ice freeze. mainly for hero and boss
/// </summary>
public class IceFreeze : Actor
{
	public const string ACTION_START = "freeze_start";
	public const string ACTION_IDLE = "freeze_idle";
	public const string ACTION_BREAK = "freeze_break";
	public const string ACTION_BREAK_IDLE = "freeze_break_idle";
	/// <summary>
	/// Playing this clip through the Action state sets BrokenFlag.
	/// </summary>
	public const string ACTION_BROKEN = "freeze_broken";

	public Vector3 Offset;

	public bool BrokenFlag = false;

	public override void Awake()
	{
		base.Awake();
	}

	public void Init(TowerDefenceTemplate template)
	{
		// Sets hp first, then the offset and sound events, then the None state.
		SetInfor(template);
		ParseOffset(template.offset);
		ParseEventAfx(template.EventAfx);
		SetState(EnumActorState.None);

		SetCreatePosition();
	}

	public void SetInfor(TowerDefenceTemplate template)		// Actor Infor Setting.
	{
		if (mActorInfor != null)
		{
			mActorInfor.mHp = template.hp;
			mActorInfor.OriginalHp = mActorInfor.mHp;
		}
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	public void ParseOffset(string str)
	{
		string[] values = str.Split(new char[] { ',' });
		// Expects at least two comma-separated numbers: "1.5,-2" gives (1.5, -2, 0), because a
		// Vector2 assigned to a Vector3 gets z = 0.
		Offset = new Vector2(float.Parse(values[0]), float.Parse(values[1]));
	}

	public void SetCreatePosition()
	{
	}

	public override bool SetState(EnumActorState _state, EnumActorSubState _subState = EnumActorSubState.None, bool forceSet = false, params object[] param)
	{
		// There is no EnterState check here, so every request is accepted.
		mStatePrev.State = mState.State;
		mStatePrev.SubState = mState.SubState;
		mState.State = _state;
		mState.SubState = _subState;

		switch (_state)
		{
			case EnumActorState.Prepare:
				break;
			case EnumActorState.Idle:
				mAnimation.SetAnimation(mAnimation.DefaultLayerAnim[0], true, false);
				break;
			case EnumActorState.Action:
				// The Action state needs the clip name passed as param[0].
				string aniName = (string)param[0];
				mAnimation.SetAnimation(aniName, false, false);
				if (aniName == ACTION_BROKEN)
				{
					BrokenFlag = true;
				}
				break;
			case EnumActorState.Attack:
				break;
			case EnumActorState.Defence:
				break;
			case EnumActorState.Runback:
				break;
			case EnumActorState.Injure:
				break;
			case EnumActorState.Dead:
				break;
		}

		return true;
	}

	void LateUpdate()
	{
		switch (mState.State)
		{
			case EnumActorState.Idle:
				break;
			case EnumActorState.Appear:
				SetState(EnumActorState.Run);
				break;
			case EnumActorState.Run:
				break;
			case EnumActorState.Action:
				// Runs once per break: the flag is cleared and the default animation is set back
				// to idle, ready for the next freeze.
				if (mAnimation.IsAnimationOver() && BrokenFlag)
				{
					BrokenFlag = false;
					EffectManager.GetSingleton().FreezeEffect.Hide();
					Hero hero = OperateManager.GetSingleton().GetHero();
					mAnimation.SetDefaultAnimation(ACTION_IDLE, true);
					hero.UnFreeze(false);
				}
				break;
			case EnumActorState.Injure:
				break;
			case EnumActorState.Attack:
				break;
		}
	}

	public override ActorType mActorType
	{
		get
		{
			return ActorType.Soldier;
		}
	}

	public override bool CustomUpdate(ActorMsg message, params object[] param)
	{
		switch (message)
		{
			case ActorMsg.ActorMsg_StartMove:
				SetState(EnumActorState.Run);
				break;
		}
		return true;
	}

	public IEnumerator WaitAppear()
	{
		yield return new WaitForSeconds(0.5f);
	}

	public override void Attack()
	{
	}
}
