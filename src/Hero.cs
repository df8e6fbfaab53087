/*
 * Drives the player character in battle: SetState checks EnterState, then picks an animation and
 * side effects for the new state. Update moves the state on each frame as animations finish, and
 * CustomUpdate turns battle messages into counters, popups and task progress. Damage goes through
 * HpChange, where talents and buffs can soften a hit before hp is written to the hero or, in TD
 * battles, to the main TD actor. Talents are rolled in CheckTalent and applied in TalentWork,
 * whose ref flag tells the Injure state whether a talent absorbed the hit. The jump sequence and
 * the ice freeze both save the animation speed in the time-line fields and restore it later.
 */
using DataTable;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UNetPkg;

public class Hero : Actor
{
	public Pet mPet = null;

	public Transform trans_GetDrop = null;

	public bool DisableOperate = false;

	/********************************************************************************/
	//属性，天赋
	private List<TalentInfor> talent = null;

	public HeroData mData = null;
	/// <summary>
	/// Created in Awake and reset by SetHeroInfor; CustomUpdate adds the perfect, good, miss, combo
	/// and point counts to it.
	/// </summary>
	private BattleData mBattleData = null;

	/// <summary>
	/// Set by TalentWork when the Good2Perfect talent fires and cleared by the next perfect
	/// message, so it changes only that one popup.
	/// </summary>
	public bool GoodToPerfectByTalent = false;

	/// <summary>
	/// Position in DefaultContinuousAnim during the last-hit sequence; entering Attack resets it to
	/// 0.
	/// </summary>
	public int AttackActionIndex = 0;
	public int AttackActionLength = 0;
	public Transform CacheTransformIce;

	//时间流
	public float PreviousTimeLine = 0;
	/// <summary>
	/// Animation time scale saved by StartIceFreeze and restored by UnFreeze.
	/// </summary>
	public float CurTimeLine = 0;
	public float TimeDelta = 0;

	bool PlayLastOneHitAudio = false;

	public int test;

	public BattleData GetBattleData()
	{
		return mBattleData;
	}

	void Awake()
	{
		base.Awake();

		mFaceRight = true; //玩家战斗时在队列的右边

		mBattleData = new BattleData();
		// Applies buffs to damage in HpChange and to gold and score in CheckBuffAndTalent.
		mAICommponent = gameObject.AddComponent<AICommpnent>();
		DisableOperate = false;
	}

	/// <summary>
	/// Hp and the talent list are set only when mActorInfor exists; the battle counters are reset
	/// either way.
	/// </summary>
	public void SetHeroInfor(HeroData data)
	{
		mData = data;

		if (mActorInfor != null)
		{
			mActorInfor.mHp = data.hp;
			mActorInfor.OriginalHp = mActorInfor.mHp;

			// A new list, so adding or removing talents later changes this hero's list and not
			// data.talent.
			talent = new List<TalentInfor>();
			talent.AddRange(data.talent);
		}

		mBattleData.Reset();
	}

	public void AddTalentWithLifeAdd()
	{
		TalentInfor t = new TalentInfor();
		t.Name = "chellazr_skill_lv1";
		t.ratio = 1000;
		t.talentId = 121;
		t.talentType = TalentType.LIFE_ADD;
		// Inserting at the front means CheckTalent's Find, which returns the first match by type,
		// picks this entry over any other LIFE_ADD talent. Its ratio of 1000 beats every
		// Random.Range(0, 1000) result (0 to 999), so it fires on every hit.
		talent.Insert(0, t);
	}

	public void RemoveTalentWithLifeAdd()
	{
		for (int i = 0; i < talent.Count; i++)
		{
			TalentInfor tinfo = talent[i];

			if (tinfo.talentId == 121)
			{
				talent.Remove(tinfo);
				// Steps back after a removal so the element that shifted into slot i is checked
				// too; for example, adjacent entries at 0 and 1 are both removed.
				i--;
			}
		}

		Debug.Log("talent:" + talent.Count);
	}

	public void Injure()
	{
		// A hero with no hp left does not enter Injure again.
		if (mActorInfor.mHp <= 0)
		{
			return;
		}

		SetState(EnumActorState.Injure);
	}

	/// <summary>
	/// Negative hp is damage and positive hp is healing; the result is capped at OriginalHp, so 90
	/// of 100 plus 30 gives 100.
	/// </summary>
	public void HpChange(int hp)
	{
		BattleState battletype = BattleManager.GetSingleton().CottageBattleState;
		TDActor td = TDActorManager.GetSingleton().GetMainTDActor();

		// In guide levels hp never changes, and no audio, UI or death follows.
		if (ProxyManager.cottageGameDataProxy.IsGuideLevel())
		{
			return;
		}

		//天赋、buff效果
		if (hp < 0)
		{
			// A LIFE_ADD talent that fires returns 0, which cancels the whole hit, and sets
			// TalentActive for the Injure branch of SetState to read.
			hp = TalentWork(TalentType.LIFE_ADD, hp, ref TalentActive);
			hp = mAICommponent.BufferWork(Buffer_Type.HP_ADD, hp);
		}

		int hpRemain = 0;
		switch (battletype)
		{
			case BattleState.TD:

				// In TD battles the hit lands on the main TD actor's hp, not the hero's.
				td.mActorInfor.mHp += hp;
				if (td.mActorInfor.mHp > td.mActorInfor.OriginalHp)
				{
					td.mActorInfor.mHp = td.mActorInfor.OriginalHp;
				}
				hpRemain = td.mActorInfor.mHp;
				break;
			default:
				mActorInfor.mHp += hp;
				if (mActorInfor.mHp > mActorInfor.OriginalHp)
				{
					mActorInfor.mHp = mActorInfor.OriginalHp;
				}
				hpRemain = mActorInfor.mHp;
				break;
		}

		// A hit cancelled by a talent or buff reaches here as 0, so no hurt animation is posted.
		if (hp < 0)
		{
			MessageDispatcher.PostMessage(RSMessageType.ShowHurtAnimation);
		}

		FMODAudioPlayer.SharedInstance().SetParamBgMusicHealth(hpRemain);

		UIBattleMain.GetSingleton().RefreshHp(hpRemain);

		if (hpRemain <= 0)
		{
			if (BattleManager.GetSingleton().ReviveCount >= 1)
				BattleManager.GetSingleton().InfiniteCottageEnd = true;  // End the infinite cottage , get the reward.

			// OnRevive is called on every hp-out, after the end flag above is set.
			BattleManager.GetSingleton().OnRevive();

			this.Death();
		}
	}

	/// <summary>
	/// Returns whether the new state may start; SetState ignores a refusal when forceSet is true.
	/// </summary>
	public override bool EnterState(EnumActorState _state, EnumActorSubState _subState = EnumActorSubState.None)
	{
		if (mState.IsActionState() && ActorState.IsStateAction(_state))
		{
			if (mState.SubState != EnumActorSubState.None)
			{
				// role in skill, could not set form other state
				return false;
			}

			if(mState.State != _state)
			{
				// Moving between two different action states drops any queued continuous
				// animation.
				mAnimation.CleanContinousAnim();
			}
		}
		//state injure could not to be replaced by action state
		if (mState.State == EnumActorState.Injure && ActorState.IsStateAction(_state))
		{
			return false;
		}

		return true;
	}

	public override bool SetState(EnumActorState _state, EnumActorSubState _subState = EnumActorSubState.None, bool forceSet = false, params object[] param)
	{
		// Only the current state is checked here; the requested subState is not passed on.
		if (EnterState(_state, EnumActorSubState.None) == false && forceSet == false)
		{
			return false;
		}

		// NoDamageStatus blocks Injure even when forceSet is true.
		if (_state == EnumActorState.Injure)
		{
			if (NoDamageStatus == true)
			{
				return false;
			}
		}

		// The previous state is saved before it is overwritten.
		mStatePrev.State = mState.State;
		mStatePrev.SubState = mState.SubState;
		mState.State = _state;
		mState.SubState = _subState;

		switch (_state)
		{
			case EnumActorState.TDAppear:

				mAnimation.SetAnimation(mAnimation.DefaultAppearAnim, false, false);
				break;
			case EnumActorState.Appear:
				{
					BattleState battleTpye = BattleManager.GetSingleton().CottageBattleState;
					if (battleTpye != BattleState.TD || forceSet)
					{
						mAnimation.SetAnimation(mAnimation.DefaultAppearAnim, false, false);
					}
				}
				break;
			case EnumActorState.Jump:
				{
					float duration = 0f;
					if (param.Length > 0)
						duration = (float)param[0];
					mAnimation.SetAnimation(mAnimation.DefaultJumpAction, false, false);
				}
				break;
			case EnumActorState.Run:
				// Restores the speed saved by JumpUp and clears it, so UpdateTimeLine stops
				// applying the 2.5x multiple.
				if (PreviousTimeLine != 0) // reset the time line
				{
					SetTimeScale(PreviousTimeLine);
					PreviousTimeLine = 0;
				}

				break;

			case EnumActorState.Attack:

				AttackActionIndex = 0;
				PlayAttackPointSound();
				// The int form of Random.Range excludes its upper bound, so every start animation
				// can be picked.
				int index = UnityEngine.Random.Range(0, mAnimation.DefaultAttackAnimStart.Length);
				mAnimation.SetAnimation(mAnimation.DefaultAttackAnimStart[index], false, true);
				SetFlag(ActorFlag.FirstAttack);
				ResetDefaultAnimation();
				break;

			case EnumActorState.Defence:
				mAnimation.SetAnimation(mAnimation.defaultDefence, false, true);
				ResetDefaultAnimation();
				break;

			case EnumActorState.DefenceSuccess:
				mAnimation.SetAnimation(mAnimation.defaultDefenceSuccess, false, false);
				break;

			case EnumActorState.AntiAttack:

				mAnimation.SetAnimation("fanji", false, false);
				break;

			case EnumActorState.Injure:
				// Being hit while frozen breaks the ice at once.
				if (BattleController.GetSingleton().IceFreezeVisible)
				{
					BattleController.GetSingleton().IceFreezeVisible = false;
					UnFreeze(true);
				}

				if (BattleManager.GetSingleton().CottageBattleState != BattleState.TD)
				{
					// HpChange may set TalentActive through a LIFE_ADD talent, and the checks
					// right after read it to choose between the hurt animation and the miss
					// effect.
					HpChange(-(BattleManager.GetSingleton().HurtHpNeed()));

					if (!TalentActive)
					{
						mAnimation.SetAnimation(GameDefine.ANI_NAME_HURT, false, false);
					}

					//小boss天赋生效
					if (TalentActive)
					{
						TalentActive = false;
						PlayTalentMissEffect();
					}
				}

				// Misses are counted in TD battles too, even though no hp is taken there.
				BattleManager.GetSingleton().MissTimes += 1;
				ProxyManager.taskGameDataProxy.TaskDataRefresh(Task_SubType.LessMiss, -1);
				break;

			case EnumActorState.IdleCity:
				break;

			case EnumActorState.RunCity:
				mAnimation.SetAnimation(mAnimation.DefaultLayerAnim[0], true);
				break;

			case EnumActorState.Stiff:
				break;

			case EnumActorState.Dying:
				mAnimation.SetAnimation("hurt", false, false);
				break;

			case EnumActorState.Dead:
				Dead();
				break;
		}

		return true;
	}

	public void ResetDefaultAnimation()
	{
		// TD and Jump battles idle. Other battles walk, but switch to idle while the camera is
		// paused, unless a guide level is at step 8 or later.
		if (BattleManager.GetSingleton().CottageBattleState == BattleState.TD ||
			BattleManager.GetSingleton().CottageBattleState == BattleState.Jump)
		{

			mAnimation.SetContinuousAction(CONTINUOUS_ACTION.IDLE);
		}
		else
		{
			mAnimation.SetContinuousAction(CONTINUOUS_ACTION.WALK);

			if (CameraManager.GetSingleton().GetCameraState() == CameraState.CameraState_Pause)
			{
				int cottageId = ProxyManager.cottageGameDataProxy.CottageID;
				bool isMove = true;

				if (ProxyManager.cottageGameDataProxy.IsGuideLevel() && (UIGuideGamePlay.GetSingleton().GuideStep >= GUIDE_STEP.STEP_8))
				{
					isMove = false;
				}

				if (isMove == true)
				{
					//set idle default Animation
					mAnimation.SetContinuousAction(CONTINUOUS_ACTION.IDLE);
				}
			}
		}

		// Applies whichever continuous action was chosen above.
		mAnimation.SetUpDefaultContinuousAction();
	}

	public void PlayAttackPointSound()
	{
	}

	public void Dead()
	{
		mAnimation.SetAnimation(mAnimation.defaultFailAnim, false, true);
	}

	public IEnumerator GameFailed(float duration)
	{
		// The wait uses scaled time; after it, Time.timeScale is set to 0, which pauses scaled
		// motion until something sets it back.
		yield return new WaitForSeconds(duration);

		Time.timeScale = 0;
		OperateManager.GetSingleton().GetHero().PauseAnimation();
		BattleManager.GetSingleton().EndBattle();
	}

	public void HeroMoveDone()
	{
		// Called by iTween when MoveInScreen finishes; heroes below PURPLE start running, and the
		// rest keep their current state.
		if (GetStar() < STAR.PURPLE)
		{
			SetDefaultAnimation(mAnimation.DefaultIdle);
			SetState(EnumActorState.Run);
		}
	}

	public IEnumerator SetAnimationDelay(string aniName, float delay)
	{
		yield return new WaitForSeconds(delay);
		mAnimation.SetAnimation(aniName, false, false);
	}

	public void MoveInScreen(float duration)
	{
		mAnimation.SetAnimation(mAnimation.DefaultAppearAnim, false, false);
		// Slides to x = 15 at the start point's height and depth over duration, then calls
		// HeroMoveDone.
		iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(15, ScenseManager.GetSingleton().mHeroStartPoint.position.y, ScenseManager.GetSingleton().mHeroStartPoint.position.z),
		"time", duration, "oncompletetarget", this.gameObject, "oncomplete", "HeroMoveDone", "EaseType", "linear"));
	}

	public void DropDown(float duration)
	{
		// Begins the chain DropDown, DropDownFinish, JumpUp, JumpUpFinish; player input stays
		// disabled until JumpUpFinish.
		DisableOperate = true;
		iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(mCachedTransform.position.x, mCachedTransform.position.y - 20, mCachedTransform.position.z),
				"time", duration, "oncompletetarget", this.gameObject, "oncomplete", "DropDownFinish", "EaseType", "linear"));
	}

	public IEnumerator JumpUp(float duration)
	{
		// Saves the current speed and runs at 2.5 times it while airborne, for example 1 to 2.5;
		// the Run state restores it.
		PreviousTimeLine = GetTimeLine();
		SetTimeScale(GetTimeLineByMultiple());
		iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(mCachedTransform.position.x, ScenseManager.GetSingleton().mHeroStartPoint.position.y, mCachedTransform.position.z),
				"time", duration, "oncompletetarget", this.gameObject, "oncomplete", "JumpUpFinish", "EaseType", "linear"));
		// The Jump state starts 0.1 seconds after the upward tween begins.
		yield return new WaitForSeconds(0.1f);
		SetState(EnumActorState.Jump);
	}

	public void DropDownFinish()
	{
		Debug.Log("DropDownFinish");
		StartCoroutine(JumpUp(0.25f));
	}

	public void JumpUpFinish()
	{
		ShowAnimation();
		DisableOperate = false;
	}

	public void StartIceFreeze()
	{
		//save the timeline
		CurTimeLine = mAnimation.GetTimeScale();

		// Tweens the animation speed from its saved value to 0 over one second, passing each step
		// to UpdateTimeScale.
		iTween.ValueTo(this.gameObject, iTween.Hash("from", CurTimeLine, "to", 0, "time", 1, "onupdate", "UpdateTimeScale", "EaseType", "linear"));

		//hit top show boss arrow
		MessageDispatcher.PostMessageWithParam(RSMessageType.UpdateBossArrowHint, true);
	}

	public STAR GetStar()
	{
		// The star level is stored as an int and cast to STAR.
		return (STAR)mData.star;
	}

	public void UpdateTimeScale(object value)
	{
		// iTween passes each tweened value boxed as an object.
		float timeScale = (float)value;
		mAnimation.SetTimeScale(timeScale);
	}

	public void UnFreeze(bool immediately = false)
	{
		// The immediate path is used when the hero is hit while frozen. It cancels touch counting
		// and plays freeze_broken on the effect, whose LateUpdate later hides the ice and calls
		// UnFreeze(false).
		if (immediately)
		{
			//如果正在进行屏幕触摸的计数，则中断它。。
			if (BattleController.GetSingleton().TouchScreenCount != 0)
			{
				BattleController.GetSingleton().TouchScreenCount = 0;
			}

			//hero resume the state..
			EffectManager.GetSingleton().FreezeEffect.SetState(EnumActorState.Action, EnumActorSubState.None, false, "freeze_broken");

			mAnimation.SetTimeScale(CurTimeLine);
		}
		else
		{
			// Tweens the speed back from 0 to the saved value over one second.
			iTween.ValueTo(this.gameObject, iTween.Hash("from", 0, "to", CurTimeLine, "time", 1, "onupdate", "UpdateTimeScale", "EaseType", "linear"));
		}

		//resume boss arrow
		MessageDispatcher.PostMessageWithParam(RSMessageType.UpdateBossArrowHint, false);
	}

	public void SetDefaultAnimation(string ani)
	{
		mAnimation.SetDefaultAnimation(ani);
	}

	public bool IsAllowOperate()
	{
		return mState.State != EnumActorState.Appear;
	}

	public bool IsAppearAction()
	{
		return (mState.State == EnumActorState.Appear);
	}

	public void SetPosition(float x, float y, float z)
	{
		transform.position = new Vector3(x, y, z);
	}

	public bool IsLastOneAttackAni()
	{
		// True on the final continuous clip; with five clips, at index 4.
		return AttackActionIndex == mAnimation.DefaultContinuousAnim.Length - 1;
	}

	public override void Death()
	{
	}

	void Update()
	{
		// In town, no state changes happen.
		if (StateManager.GetSingleton().GetCurrentGAMESTATE() == GAMESTATE.GAME_STATE_TOWN)
		{
			switch (mState.State)
			{
				case EnumActorState.IdleCity:
					break;
			}
			return;
		}

		if (!IsDeath())
		{
			switch (mState.State)
			{
				case EnumActorState.None:
					break;
				case EnumActorState.Appear:
					BattleState battletype = BattleManager.GetSingleton().CottageBattleState;
					if (mAnimation.IsAnimationOver())
					{
						if (battletype == BattleState.Jump && GetStar() == STAR.PURPLE)
						{
							SetDefaultAnimation(mAnimation.DefaultIdle);
							SetState(EnumActorState.Run);
						}
						else
						{
							SetState(EnumActorState.Run);
						}
					}

					// Guide levels go straight to Run without waiting for the appear animation.
					if (ProxyManager.cottageGameDataProxy.IsGuideLevel())
					{
						SetDefaultAnimation(mAnimation.DefaultIdle);
						SetState(EnumActorState.Run);
					}

					break;
				case EnumActorState.TDMoveComplete:
					if (mAnimation.IsAnimationOver())
					{
						TDActorManager.GetSingleton().TDStory.TDActorStoryComplete();
						mAnimation.SetDefaultAnimation(mAnimation.DefaultIdle);
						SetState(EnumActorState.Appear);
					}
					break;
				case EnumActorState.TDAppear:

					break;
				case EnumActorState.Attack:
				case EnumActorState.DefenceSuccess:
					// Each finished clip advances the index and plays the next clip; once the
					// index reaches len - 1, the state becomes LastOneHitEnd. With four clips,
					// indices 1, 2 and 3 play, and the switch happens at 3.
					if (BattleManager.GetSingleton().LastOneHitSuccess)
					{
						if (mAnimation.IsAnimationOver())
						{
							EnemyManager.GetSingleton().PlayMonsterHurtByLastOneHit();
							AttackActionIndex++;
							//hero attack animation over..
							mAnimation.SetAnimation(mAnimation.DefaultContinuousAnim[AttackActionIndex], false, false);

							int len = mAnimation.DefaultContinuousAnim.Length;
							if (AttackActionIndex >= (len - 1))
							{
								SetState(EnumActorState.LastOneHitEnd);
							}
						}

						// Clips 0 to 2 play at DriverManager's slow-motion scale; from index 3 on,
						// time is normal and the camera zooms out.
						if (AttackActionIndex <= 2)
						{
							UnityEngine.Time.timeScale = DriverManager.GetSingleton().TimeScale;
						}
						else
						{
							UnityEngine.Time.timeScale = 1f;
							CameraManager.GetSingleton().ZoomOutCamera();
						}


					}
					else
					{
						//hero end his attack
						if (mAnimation.IsAnimationOver())
						{
							SetState(EnumActorState.Run);
						}
					}

					break;

				case EnumActorState.LastOneHitEnd:
					if (mAnimation.IsAnimationOver())
					{
						SetState(EnumActorState.None);
						EnemyManager.GetSingleton().RemoveMonsterByLastOneHit();

						if (ProxyManager.cottageGameDataProxy.CottageID != 5005)
						{
							BattleManager.GetSingleton().EndBattle();
						}

						// Cleared after each last-hit ending.
						BattleManager.GetSingleton().LastOneHitFailed = false;
					}
					break;

				case EnumActorState.Run:
					break;
				case EnumActorState.Injure:
					if (mAnimation.IsAnimationOver())
					{
						// No hp left (0, or below after a large hit) leads to Dead.
						if (mActorInfor.mHp <= 0)
						{
							SetState(EnumActorState.Dead);
						}
						else
						{
							//back to run, congibution to attack or defence 
							SetState(EnumActorState.Run);
						}

						// Outside Infinite and Festival battles, the last-monster check uses hp
						// after the hit.
						if (BattleManager.GetSingleton().GetBattleState() != BattleState.Infinite &&
							BattleManager.GetSingleton().GetBattleState() != BattleState.Festival)
							BattleManager.GetSingleton().CheckLastOneMonster(mActorInfor.mHp);
					}
					break;
				default:
					if (mAnimation.IsAnimationOver())
					{
						// Dying moves on to Dead; every other finished state returns to Run.
						if (mState.State == EnumActorState.Dying)
						{
							SetState(EnumActorState.Dead);
						}
						else
						{
							//back to run, congibution to attack or defence 
							SetState(EnumActorState.Run);
						}
					}
					break;
			}
		}
		else if (mAnimation.IsAnimationOver() && mState.State == EnumActorState.Dead)
		{
			// Set directly, not through SetState, so no Dead-state side effects run again.
			mState.State = EnumActorState.Over;
		}
	}

	public IEnumerator EndBattleByDelay(float dt)
	{
		yield return new WaitForSeconds(dt);
		BattleManager.GetSingleton().EndBattle();
	}

	//timeline control

	public float GetTimeLineByMultiple()
	{
		// For example, a saved speed of 0.8 gives 2.
		return PreviousTimeLine * 2.5f;
	}

	public void ResetTimeLine()
	{
		mAnimation.SetTimeScale(1);
	}

	public void UpdateTimeLine(float timeline)
	{
		// While a jump's speed is saved, the incoming timeline is ignored in favour of the 2.5x
		// multiple.
		SetTimeScale(PreviousTimeLine != 0 ? GetTimeLineByMultiple() : timeline);
	}

	public override ActorType mActorType
	{
		get
		{
			return ActorType.Hero;
		}
	}

	public void SetPet( Pet pet )
	{
		mPet = pet;
		// The pet is parented to the hero so it follows him, then placed on his left.
		pet.transform.parent = mCachedTransform;
		SetPetDirection(DIRECTION.LEFT);
	}

	public void SetPetDirection(DIRECTION direction)
	{
		if (mPet == null)
		{
			return;
		}

		mPet.transform.parent = mCachedTransform;

		switch (direction)
		{
			case DIRECTION.LEFT:
				// Left places the pet one pet-width behind on x; other directions leave its
				// position as it was.
				mPet.transform.localPosition = new Vector3(-mPet.GetWidth(), 0, 0);
				break;
			case DIRECTION.RIGHT:
				mPet.transform.localPosition = new Vector3(mPet.GetWidth(), 0, 0);
				break;
		}
	}

	public void DestroyMeSelf()
	{
		DestroyImmediate(gameObject);
	}

	public TalentInfor CheckTalent(TalentType _talent)
	{
		// Only the first talent of that type is considered.
		var talentInfo = talent.Find(x => x.talentType == _talent);
		//当天赋几率>0时，有技能。
		if (talentInfo != null && talentInfo.ratio > UnityEngine.Random.Range(0, 1000))
		{
			// The ratio is out of 1000: a ratio of 250 fires when the roll of 0 to 999 is below
			// 250, which is 25% of the time.
			return talentInfo;
		}
		return null;
	}

	public override bool CustomUpdate(ActorMsg message, params object[] param)
	{
		switch (message)
		{
			case ActorMsg.ActorMsg_OperateSuccess:
				// param[0] carries the beat type as a boxed int.
				switch ((BeatType)(int)param[0])
				{
					case BeatType.Defence:
						FMODAudioPlayer.SharedInstance().PlaySoundEffect(GetEventAfxName("defence_success"), true);
						// forceSet bypasses EnterState, so a successful defence can interrupt the
						// current action.
						this.SetState(EnumActorState.DefenceSuccess, EnumActorSubState.None, true);
						break;
					case BeatType.Attack:
						FMODAudioPlayer.SharedInstance().PlaySoundEffect(GetEventAfxName("attack_success"), true);
						break;
				}
				break;
			case ActorMsg.ActorMsg_AttackSuccess:
				break;
			case ActorMsg.ActorMsg_PerfectGet:

				mBattleData.perfect++;
				BattleManager.GetSingleton().PerfectTimes++;
				PopCenter.GetSingleton().PopText(
					GoodToPerfectByTalent ? PopType.GoodToPerfectByTalent : PopType.Perfect);
				// Cleared so that only this perfect shows the talent popup.
				GoodToPerfectByTalent = false;
				ProxyManager.taskGameDataProxy.TaskDataRefresh(Task_SubType.PerfectCount, 1);
				break;

			case ActorMsg.ActorMsg_GoodGet:

				mBattleData.good++;
				BattleManager.GetSingleton().GoodTimes++;
				PopCenter.GetSingleton().PopText(PopType.Good);
				break;
			case ActorMsg.ActorMsg_MissGet:

				mBattleData.miss++;
				break;
			case ActorMsg.ActorMsg_Combo:
				mBattleData.combo++;
				// The task is refreshed only when a new best combo is reached.
				if (mBattleData.combo > mBattleData.maxCombo)
				{
					mBattleData.maxCombo = mBattleData.combo;
					ProxyManager.taskGameDataProxy.TaskDataRefresh(Task_SubType.MoreCombo, mBattleData.maxCombo, true);
				}
				break;
			case ActorMsg.ActorMsg_ComboClear:
				mBattleData.combo = 0;
				break;
			//跑的分数
			case ActorMsg.ActorMsg_PointGet:
				mBattleData.point += (int)param[0];
				// The score is shown divided by 100, so 12345 points displays as "123".
				UIBattleMain.GetSingleton().score.text = (mBattleData.point / 100).ToString();
				break;
			case ActorMsg.ActorMsg_GoldGet:
				//得到的金币数量放大100倍
				int goldGet = ((int)param[0]) * 100;
				BattleManager.GetSingleton().GoldCountInGame += goldGet;
				MessageDispatcher.PostMessage(RSMessageType.GoldOrMoneyChange);
				break;
		}
		return true;
	}

	public bool CanGood2Perfect(ref bool talentActive)
	{
		// True only when the talent fires and returns 1; otherwise -1 comes back.
		return CheckBuffAndTalent(TalentType.Good2Perfect, -1, ref talentActive) > -1;
	}

	public int TalentWork(TalentType type, int source, ref bool talentActive)
	{
		//分别查找该hero是否装备该天赋
		TalentInfor talentInfo = CheckTalent(type);

		// With no talent, source is returned unchanged and talentActive keeps its earlier value,
		// so an earlier true stays true.
		if (talentInfo == null)
		{
			//如果没有影响，则设置为false
			if (!talentActive)
			{
				talentActive = false;
			}
			return source;
		}
		talentActive = true;
		//埋点
		GameAnalyticsManager.GetSingleton().OnTalent(mData.Name, talentInfo.Name);

		switch (type)
		{
			case TalentType.GOLD_ADD:
			case TalentType.SCORE_ADD:
				//天赋添加成功，进行闪光。
				UIBattleMain.GetSingleton().TalentActive(type == TalentType.SCORE_ADD ? "buff_01" : "buff_02");
				//分数和金币增加的天赋
				int ratio = talentInfo.talentEffect;
				//返回最终的点数
				return source * ratio / 100;
			case TalentType.LIFE_ADD:
				//天赋添加成功，进行闪光。
				UIBattleMain.GetSingleton().TalentActive("buff_03(1)");
				// Returning 0 cancels the damage passed in from HpChange.
				return 0;
			case TalentType.BUFF:
				//添加buff,处理完后直接return
				mAICommponent.AddBuffer(talentInfo.buff, false, talentInfo.talentEffect);
				return source;
			//非0
			case TalentType.ATK_DROP:
				// Returns the talent's effect whatever the source was.
				return talentInfo.talentEffect;
			//直接一键
			case TalentType.Good2Perfect:
				//天赋添加成功，进行闪光。
				UIBattleMain.GetSingleton().TalentActive("buff_01");
				Hero hero = OperateManager.GetSingleton().GetHero();
				hero.GoodToPerfectByTalent = true;
				// Returning 1 makes CanGood2Perfect's > -1 test pass.
				return 1;
		}
		return source;
	}

	public int CheckBuffAndTalent(TalentType type, int addVal, ref bool talentActive)
	{
		if (ProxyManager.cottageGameDataProxy.IsGuideLevel())
		{
			// Guide levels get -1, so no bonus and no Good2Perfect.
			return -1;
		}

		switch (type)
		{
			case TalentType.GOLD_ADD: //有两次地方检查该天赋 金币增加，1.普通(aicomponent)2.天赋检查
				int tfGold = TalentWork(TalentType.GOLD_ADD, addVal, ref talentActive);
				int bfGold = mAICommponent.BufferWork(Buffer_Type.GOLD_ADD, addVal);
				int scenseGold = ScenseManager.GetSingleton().CheckScenseTalent(TalentType.GOLD_ADD, addVal);
				// Each source gets addVal, and 2 * addVal is subtracted, so each source's gain is
				// added once to the base. With addVal 10, talent 15, buff 10 and scene 12, the
				// result is 37 - 20 = 17.
				return scenseGold + tfGold + bfGold - addVal * 2;
			case TalentType.SCORE_ADD:
				int tfScore = TalentWork(TalentType.SCORE_ADD, addVal, ref talentActive);
				int bfScore = mAICommponent.BufferWork(Buffer_Type.POINT_ADD, addVal);
				int scenseScore = ScenseManager.GetSingleton().CheckScenseTalent(TalentType.SCORE_ADD, addVal);
				return tfScore + bfScore + scenseScore - addVal * 2;
			case TalentType.Good2Perfect:
				//一键反击
				return TalentWork(TalentType.Good2Perfect, -1, ref talentActive);
			case TalentType.ATK_DROP:
				return TalentWork(TalentType.ATK_DROP, addVal, ref talentActive);
		}
		// Any other type returns 0.
		return 0;
	}
}
