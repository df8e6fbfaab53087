/*
 * Runs the tutorial overlay for the guide level. It is a singleton UI panel that shows left and
 * right masks, finger tips, guide animations and a reminder countdown, and it counts the monsters
 * killed during the attack and defence drills. Start stages STEP_1: the hero walks in, the camera
 * pauses, and MoveComplete opens the first dialog. After that, the panel's own GuideStep is a
 * small state machine. NextStep opens dialogs once kill thresholds are met, and OnClickNPCTalk
 * moves to the next step on each dialog click. Both read and write the shared kill counters,
 * AttackGuideFlag, DefenceGuideFlag and the static DisableHeroAction.
 */
using UnityEngine;
using System;
using System.Collections;

public class UIGuideGamePlay : UIPanelBase
{
	public const string UIName = "UIGuideGamePlay";

	/// <summary>
	/// Assigned in Awake, so GetSingleton returns null and IsInitialized returns false until an
	/// instance has woken.
	/// </summary>
	private static UIGuideGamePlay _instance = null;
	/// <summary>
	/// GuideKilledMonsterSuccess compares KilledMonsterCount against this; after three
	/// AddKilledMonster calls the count is 3, and 3 &gt;= 3 passes.
	/// </summary>
	public const int ATTACK_MONSTER_COUNT_NEED = 3;
	/// <summary>
	/// GuideKilledMonsterSuccessByNPC compares KilledMonsterCountByNPC against this.
	/// </summary>
	public const int ATTACK_MONSTER_COUNT_BY_NPC_NEED = 3;

	public GameObject MaskLeftPanel;
	public GameObject MaskRightPanel;
	public UITweener FingerTipLeft = null;
	public UITweener FighterTipRight = null;

	/// <summary>
	/// MaskRightPanel1 is shown by NextStep in STEP_3 and hidden on the following dialog click;
	/// MaskLeftPanel1 does the same in STEP_6.
	/// </summary>
	public GameObject MaskLeftPanel1;
	public GameObject MaskRightPanel1;

	public bool ShowMaskByManual = false;
	/// <summary>
	/// Cleared by OnClickNPCTalk when the attack or defence drill begins.
	/// </summary>
	public bool ShowMaskByAutoCheck = true;
	/// <summary>
	/// Reset clears this, and only the STEP_7 dialog click sets it to true.
	/// </summary>
	public bool TriggerActionInGuideLevel = false;
	/// <summary>
	/// Counts kills since the last ResetKilledMonster; the label shows LeftMonster minus this
	/// value.
	/// </summary>
	public int KilledMonsterCount = 0;
	/// <summary>
	/// Rises together with KilledMonsterCount, but NextStep STEP_3 clears it on its own, so the two
	/// counters can differ.
	/// </summary>
	public int KilledMonsterCountByNPC = 0;
	public BeatType CurrentBeatType;
	/// <summary>
	/// Created only in Start's STEP_1 branch, so ShowGuideAnimation needs that branch to have run.
	/// </summary>
	public SimpleEffect TutorialGuideAtk = null;
	public SimpleEffect TutorialGuideDefence = null;

	public UITweener TweenerLeft = null;
	public UITweener TweenerRight = null;
	public GameObject NewGuidePanel = null;
	public GameObject MaskLeft = null;
	public GameObject MaskRight = null;

	public UISprite SpriteNumsLeft = null;
	public UISprite SpriteNumsRight = null;

	public TweenAlpha TweenAlphaLeft = null;
	public TweenAlpha TweenAlphaRight = null;
	/// <summary>
	/// Step state for this panel, separate from PlayerGuideManager's GuideStep that Start reads.
	/// GuideEnd tests it with &gt;=, which relies on the declared order of the enum.
	/// </summary>
	public GUIDE_STEP GuideStep = GUIDE_STEP.STEP_1; 

	public UISlider GuideProcessLeft = null;
	public UISlider GuideProcessRight = null;
	public UILabel LabelLeftTip = null;
	public UILabel LabelRightTip = null;

	/// <summary>
	/// Target kill count for the drill panels; set to 3 in Start and again on the STEP_4 click.
	/// </summary>
	public int LeftMonster = 0;

	public GameObject PanelLeftMonster = null;
	public GameObject PanelLeftMonster2 = null;
	public UILabel LabelCount = null;
	public UILabel LabelCount2 = null;
	public UITweener TweenerLabel = null;
	public UITweener TweenerLabel2 = null;
	/// <summary>
	/// Latches once the attack count is reached, which stops further label updates for section 0
	/// until a dialog click clears it.
	/// </summary>
	public bool CompleteAttackGuide = false;
	public bool CompleteDefenceGuide = false;

	public SimpleEffectController SimpleEffectContr = null;
	public Reminder GuideReminder = null;

	/// <summary>
	/// Makes the alpha twinkle on each side restart only the first time ShowGuide opens that side.
	/// </summary>
	public bool GuideLeftFlag = false;
	public bool GuideRightFlag = false;

	/// <summary>
	/// Static and initially true; it stays true from the STEP_1 setup until the hero finishes
	/// walking in (MoveComplete).
	/// </summary>
	public static bool DisableHeroAction = true;
	public override String GetUIName()
	{
		return UIName;
	}

	public static UIGuideGamePlay GetSingleton()
	{
		return _instance;
	}

	public static bool IsInitialized()
	{
		return _instance != null;
	}

	/// <summary>
	/// Registers the singleton before any Start runs, hides the kill-count panels and number
	/// sprites, and clears the guide flags; every referenced inspector object must be assigned, or
	/// this throws.
	/// </summary>
	void Awake()
	{
		_instance = this;
		PanelLeftMonster.SetActive(false);
		PanelLeftMonster2.SetActive(false);
		Reset();
		SpriteNumsLeft.enabled = false;
		SpriteNumsRight.enabled = false;
		NewGuidePanel.SetActive(false);
	}

	/// <summary>
	/// Writes the remaining count to both labels, for example LeftMonster 3 and KilledMonsterCount
	/// 1 show "2", then restarts both label tweens from the beginning so the change pops.
	/// </summary>
	public void UpdateLabelCount()
	{
		LabelCount.text = string.Format("{0}", LeftMonster - KilledMonsterCount);
		LabelCount2.text = string.Format("{0}", LeftMonster - KilledMonsterCount);
		TweenerLabel.ResetToBeginning();
		TweenerLabel.PlayForward();

		TweenerLabel2.ResetToBeginning();
		TweenerLabel2.PlayForward();
	}

	/// <summary>
	/// The beat section selects which latch applies: section 0 uses CompleteAttackGuide, sections 1
	/// and 3 use CompleteDefenceGuide, and other sections leave the labels untouched. Kills rise by
	/// one at a time, so equality is reached once, and the latch then hides the panels and stops
	/// further updates.
	/// </summary>
	public void UpdateLeftMonsterCount()
	{
		if (BeatManager.GetSingleton().SectionIndex == 0) 
		{
			if (!CompleteAttackGuide)
			{
				UpdateLabelCount();

		        if (LeftMonster == KilledMonsterCount)
		        {
		        	CompleteAttackGuide = true;
		            PanelLeftMonster.SetActive(false);
		            PanelLeftMonster2.SetActive(false);
		        }
		    }
		}

		if (BeatManager.GetSingleton().SectionIndex == 1
			|| BeatManager.GetSingleton().SectionIndex == 3)
		{
			if (!CompleteDefenceGuide)
			{
				UpdateLabelCount();

		        if (LeftMonster == KilledMonsterCount)
		        {
		        	CompleteDefenceGuide = true;
		        	PanelLeftMonster.SetActive(false);
		            PanelLeftMonster2.SetActive(false);
		        }
		    }
		}	

	
	}
	void Start()
	{
		// Outside the guide level, the manager step is forced to NONE, so the switch below does
		// nothing and only the tip labels are hidden.
		bool isGuideLevel = ProxyManager.cottageGameDataProxy.IsGuideLevel();
		if(!isGuideLevel)
		{
			PlayerGuideManager.GetSingleton().GuideStep = GUIDE_STEP.NONE;
		}

		LabelLeftTip.gameObject.SetActive(isGuideLevel);
		LabelRightTip.gameObject.SetActive(isGuideLevel);

		GUIDE_STEP step = PlayerGuideManager.GetSingleton().GuideStep;
		switch(step)
		{
		case GUIDE_STEP.STEP_1:
			DisableHeroAction = true;
			BattleManager.GetSingleton().PlayBeatPointFlag = true;
			// The same effect is added twice, one instance playing "attack" and one playing
			// "defense"; both start hidden and are shown by ShowGuideAnimation.
			TutorialGuideAtk = SimpleEffectContr.Add("tutorial_guide");
			TutorialGuideDefence = SimpleEffectContr.Add("tutorial_guide");
			TutorialGuideAtk.SetScale(2);
			if(UINpcTalking.IsInitialized())
			{
				UINpcTalking.GetSingleton().SetCallBack(OnClickNPCTalk);
			}
			TutorialGuideDefence.SetScale(2);
			TutorialGuideAtk.SetState(EnumActorState.DefaultAction, EnumActorSubState.None, false, "attack", true);
			TutorialGuideDefence.SetState(EnumActorState.DefaultAction, EnumActorSubState.None, false, "defense", true);

			TutorialGuideAtk.transform.localPosition = new Vector3(51f, 20f, 0);
			TutorialGuideDefence.transform.localPosition = new Vector3(16f, 20f, 0);
			TutorialGuideAtk.gameObject.SetActive(false);
			TutorialGuideDefence.gameObject.SetActive(false);

			LeftMonster = 3;

			// The reminder is loaded from Resources, detached to the scene root so the world
			// position and scale apply directly, and kept hidden until SetGuideReminder shows it.
			GameObject reminder = GameObject.Instantiate(Resources.Load("Actor/Other/Reminder")) as GameObject;
			GuideReminder = reminder.GetComponent<Reminder>();
	        reminder.SetActive(false);
	        reminder.transform.parent = null;        
	        reminder.transform.position = new Vector3(51.0f, 17.5f, 1);
	        reminder.transform.localScale = new Vector3(3f, 3f, 1);

			Hero hero = OperateManager.GetSingleton().GetHero();
			// The hero starts off to the left at x -20; HeroComming walks it to x 15 half a second
			// later.
			hero.SetPosition(-20,
	                ScenseManager.GetSingleton().mHeroStartPoint.position.y,
	                ScenseManager.GetSingleton().mHeroStartPoint.position.z);
			StartCoroutine(HeroComming());

			// The camera stays paused until the STEP_7 dialog click resumes it.
			CameraManager.GetSingleton().SetCameraState(CameraState.CameraState_Pause);
			// The right-side guide opens 1.8 seconds in, after the walk-in (0.5 s delay plus 1 s
			// move) has finished.
			StartCoroutine(ShowGuideWithDuration(1.8f, DIRECTION.RIGHT, false));
			break;
		}
	}

	/// <summary>
	/// Shows both tips for four seconds; each call starts its own HideLabelTip, so the earliest
	/// pending one hides them.
	/// </summary>
	public void ShowLabelTip()
	{
		LabelLeftTip.gameObject.SetActive(true);
		LabelRightTip.gameObject.SetActive(true);
		StartCoroutine(HideLabelTip());
	}

	public IEnumerator HideLabelTip()
	{
		yield return new WaitForSeconds(4f);
		LabelLeftTip.gameObject.SetActive(false);
		LabelRightTip.gameObject.SetActive(false);
	}

	/// <summary>
	/// Opens the guide panel with the number sprites hidden and only the mask for dir visible.
	/// Outside the guide level, both twinkles are stopped and the masks are left fully opaque.
	/// </summary>
	public void ShowGuide(DIRECTION dir, bool showNums = true)
	{
		NewGuidePanel.SetActive(true);
		SpriteNumsLeft.enabled = false;
		SpriteNumsRight.enabled = false;
		bool isGuideLevel = ProxyManager.cottageGameDataProxy.IsGuideLevel();
		if(dir == DIRECTION.LEFT)
		{
			MaskLeft.SetActive(true);
			MaskRight.SetActive(false);
			if(!GuideLeftFlag)
			{
				GuideLeftFlag = true;
				TweenAlphaLeft.ResetToBeginning();
			}	
		}
		else if(dir == DIRECTION.RIGHT)
		{
			MaskLeft.SetActive(false);
			MaskRight.SetActive(true);		
			if(!GuideRightFlag)
			{
				GuideRightFlag = true;
				TweenAlphaRight.ResetToBeginning();
			}		
		}

		if(!isGuideLevel)
		{
			CloseTwinkle(DIRECTION.LEFT);
			CloseTwinkle(DIRECTION.RIGHT);
		}
	}

	public void ShowTips()
	{

	}

	/// <summary>
	/// Stops the alpha tween and pins the mask alpha at 1, so the mask no longer flickers.
	/// </summary>
	public void CloseTwinkle(DIRECTION dir)
	{
		if(dir == DIRECTION.LEFT)
		{
			TweenAlphaLeft.enabled = false;
			MaskLeft.GetComponent<UISprite>().alpha = 1;
		}
		else if(dir == DIRECTION.RIGHT)
		{
			TweenAlphaRight.enabled = false;
			MaskRight.GetComponent<UISprite>().alpha = 1;
		}
	}
	
	public void CloseGuide()
	{
		NewGuidePanel.SetActive(false);
	}

	/// <summary>
	/// Delays ShowGuide by duration seconds; it must be started with StartCoroutine.
	/// </summary>
	public IEnumerator ShowGuideWithDuration(float duration, DIRECTION dir, bool showNums = true)
	{
		yield return new WaitForSeconds(duration);
		ShowGuide(dir, showNums);
	}

	/// <summary>
	/// Plays the walk animation and sets the hero to Run, then tweens it linearly to x 15 over one
	/// second.
	/// </summary>
	public IEnumerator HeroComming()
	{
		yield return new WaitForSeconds(0.5f);

		Hero hero = OperateManager.GetSingleton().GetHero();

		Vector3 heroPosition = new Vector3(15f,
                ScenseManager.GetSingleton().mHeroStartPoint.position.y,
                ScenseManager.GetSingleton().mHeroStartPoint.position.z);
		hero.SetDefaultAnimation(hero.mAnimation.DefaultLayerAnim[0]);
		hero.mAnimation.SetAnimation("walk", true, false);
		hero.SetState(EnumActorState.Run, EnumActorSubState.None, false);
		// iTween finds MoveComplete by its name on this gameObject, so renaming that method
		// silently drops the callback.
		iTween.MoveTo(hero.gameObject, iTween.Hash("position", heroPosition,
            "time", 1,
            "EaseType", "linear",
            "oncomplete", "MoveComplete",
            "oncompletetarget", gameObject));
		GameAnalyticsManager.GetSingleton().OnGuideCottage("Process", "Step1");
	}

	/// <summary>
	/// Countdown only when ReminderStep is 0. It shows atk_3 through atk_0 at 0.5-second intervals,
	/// each hidden 0.3 s later by HideGuide, so the frames do not overlap. On the last frame it
	/// plays two sounds and switches the hero to Attack.
	/// </summary>
	public IEnumerator ShowGuideReminder()
	{
		if(ReminderStep == 0)
		{
			yield return new WaitForSeconds(0.5f);
			SetGuideReminder("atk_3");
			StartCoroutine(HideGuide());
			yield return new WaitForSeconds(0.5f);
			SetGuideReminder("atk_2");
			StartCoroutine(HideGuide());
			yield return new WaitForSeconds(0.5f);
			SetGuideReminder("atk_1");
			StartCoroutine(HideGuide());
			yield return new WaitForSeconds(0.5f);
			SetGuideReminder("atk_0");
			FMODAudioPlayer.SharedInstance().PlaySoundEffect("event:/SFX/Perfect", true, false, false, 120);
			FMODAudioPlayer.SharedInstance().PlaySoundEffect("event:/SFX/VO/vo_right", true, false, false, 120);

			Hero hero = OperateManager.GetSingleton().GetHero();
			hero.SetState(EnumActorState.Attack, EnumActorSubState.None, false);
			StartCoroutine(HideGuide());
		}
	}

	/// <summary>
	/// Needs GuideReminder, which exists only after Start's STEP_1 branch.
	/// </summary>
	public void SetGuideReminder(string name)
	{
		GuideReminder.gameObject.SetActive(true);
		GuideReminder.SetState(EnumActorState.DefaultAction, EnumActorSubState.None, true, name);
	}

	public IEnumerator HideGuide()
	{
		yield return new WaitForSeconds(0.3f);
		GuideReminder.gameObject.SetActive(false);
	}

	/// <summary>
	/// Attack beats only make the reminder visible; every other beat type also sets it to the
	/// Attack state with an empty animation name.
	/// </summary>
	public void ShowReminder(BeatType type)
	{
		GuideReminder.gameObject.SetActive(true);
		if(type == BeatType.Attack)
		{
		}
		else
		{
			GuideReminder.SetState(EnumActorState.Attack, EnumActorSubState.None, false, string.Empty);
		}
	}

	/// <summary>
	/// Gates ShowGuideReminder; nothing in this class changes it.
	/// </summary>
	public int ReminderStep = 0;
	
	public bool GuidePauseFlag = false;
	/// <summary>
	/// When set, ShowFingerTip hides both tips instead of showing one; it is set in NextStep STEP_3
	/// and in the later dialog steps.
	/// </summary>
	public bool HideFingerTip = false;

	/// <summary>
	/// Two-click counters: the first click in a step sets them to 1 and swaps the dialog text, and
	/// the second click runs the step and resets them to 0.
	/// </summary>
	public int DialogIndex = 0;
	public int DialogIndexNew01 = 0;
	/// <summary>
	/// Raises both counters and refreshes the label, then sends an analytics event for kills 1 to 3
	/// of the active drill. In STEP_5 and STEP_7 both flags are true, so each kill sends both an
	/// attack event and a defence event.
	/// </summary>
	public void AddKilledMonster()
	{
		KilledMonsterCount++;
		KilledMonsterCountByNPC++;
		UpdateLeftMonsterCount();

		if(AttackGuideFlag)
		{
			switch(KilledMonsterCount)
			{
				case 1:
					GameAnalyticsManager.GetSingleton().OnGuideTutorial("Process", "3_Attack_1");
					break;
				case 2:
					GameAnalyticsManager.GetSingleton().OnGuideTutorial("Process", "4_Attack_2");
					break;
				case 3:
					GameAnalyticsManager.GetSingleton().OnGuideTutorial("Process", "5_Attack_3");
					break;
			}
		}

		if(DefenceGuideFlag)
		{
			switch(KilledMonsterCount)
			{
				case 1:
					GameAnalyticsManager.GetSingleton().OnGuideTutorial("Process", "6_Defence_1");
					break;
				case 2:
					GameAnalyticsManager.GetSingleton().OnGuideTutorial("Process", "7_Defence_2");
					break;
				case 3:
					GameAnalyticsManager.GetSingleton().OnGuideTutorial("Process", "8_Defence_3");
					break;
			}
		}
	}

	public int GetKilledMonster()
	{
		return KilledMonsterCount;
	}

	public void ResetKilledMonster()
	{
		KilledMonsterCountByNPC = KilledMonsterCount = 0;
	}

	public bool GuideKilledMonsterSuccess()
	{
		return KilledMonsterCount >= ATTACK_MONSTER_COUNT_NEED;
	}

	public bool GuideKilledMonsterSuccessByNPC()
	{
		return KilledMonsterCountByNPC >= ATTACK_MONSTER_COUNT_BY_NPC_NEED;
	}

	/// <summary>
	/// Sets BattleManager's pause state to pause after duration seconds.
	/// </summary>
	public IEnumerator StopGamePauseByDelay(float duration, bool pause)
	{
		yield return new WaitForSeconds(duration);
		BattleManager.GetSingleton().SetGamePause(pause);
	}

	/// <summary>
	/// Clears only the flags; the kill counters, GuideStep and the dialog indexes keep their
	/// values.
	/// </summary>
	public void Reset()
	{
		GuidePauseFlag = false;
		TriggerActionInGuideLevel = false;
		AttackGuideFlag = false;
		DefenceGuideFlag = false;
		AttackGuideCompleteFlag = false;
		DefenceGuideCompleteFlag = false;
	}

	/// <summary>
	/// True while the progress tween runs; MoveProcessComplete clears it.
	/// </summary>
	private bool MoveProcessFlag = false;
	public DIRECTION PreviousDir;
	public bool StartGuideNum = false;

	public IEnumerator ShowMask(DIRECTION dir, float duration)
	{
		yield return new WaitForSeconds(duration);
		ShowMask(dir);
	}
	
	/// <summary>
	/// Left selects the defence drill and right the attack drill, one flag excluding the other.
	/// Each call replays that side's mask tween from the beginning, and any other direction changes
	/// nothing.
	/// </summary>
	public void ShowMask(DIRECTION dir)
	{
		//* show mask
		if (dir == DIRECTION.LEFT)
		{
			DefenceGuideFlag = true;
			AttackGuideFlag = false;

			TweenerLeft.gameObject.SetActive(true);
			TweenerLeft.ResetToBeginning();
			TweenerLeft.PlayForward();

		}
		else if (dir == DIRECTION.RIGHT)
		{
			AttackGuideFlag = true;
			DefenceGuideFlag = false;

			TweenerRight.gameObject.SetActive(true);
			TweenerRight.ResetToBeginning();
			TweenerRight.PlayForward();
		}
	}

	public int SubStep = 0;
	public bool AttackGuideCompleteFlag = false;
	public bool DefenceGuideCompleteFlag = false;
	public bool AttackGuideFlag = false;
	public bool DefenceGuideFlag = false;

	public void ShowDialog(TEXT_DEFINES.ID id)
	{
		StartCoroutine(PlayerGuideManager.GetSingleton().ShowDialog(Utility.GetString(id), 0, false));
	}

	/// <summary>
	/// When HideFingerTip is set, both tips are hidden and nothing is played; otherwise the tip for
	/// dir plays and CloseFingerTip hides it 0.2 seconds later.
	/// </summary>
	public void ShowFingerTip(DIRECTION dir)
	{
		if(HideFingerTip)
		{
			FingerTipLeft.gameObject.SetActive(false);
			FighterTipRight.gameObject.SetActive(false);
			return;
		}

		if (dir == DIRECTION.LEFT)
		{
			FingerTipLeft.gameObject.SetActive(true);
			FingerTipLeft.ResetToBeginning();
			FingerTipLeft.PlayForward();
			StartCoroutine(CloseFingerTip(dir));
		}
		else if (dir == DIRECTION.RIGHT)
		{
			FighterTipRight.gameObject.SetActive(true);
			FighterTipRight.ResetToBeginning();
			FighterTipRight.PlayForward();
			StartCoroutine(CloseFingerTip(dir));
		}
	}	

	public IEnumerator CloseFingerTip(DIRECTION dir)
	{
		yield return new WaitForSeconds(0.2f);
		if (dir == DIRECTION.LEFT)
		{
			FingerTipLeft.gameObject.SetActive(false);
		}
		else if (dir == DIRECTION.RIGHT)
		{
			FighterTipRight.gameObject.SetActive(false);
		}
	}

	public IEnumerator ShowGuideAnimation(DIRECTION dir, float duration)
	{
		yield return new WaitForSeconds(duration);
		ShowGuideAnimation(dir);
	}

	/// <summary>
	/// The isActiveAndEnabled check keeps a guide already on screen from being restarted. Each side
	/// hides the other animation, shows its mask and tip, and CloseGuideAnimation hides it again
	/// after 0.5 seconds.
	/// </summary>
	public void ShowGuideAnimation(DIRECTION dir)
	{
		if (dir == DIRECTION.LEFT)
		{
			if(!TutorialGuideDefence.isActiveAndEnabled)
			{
				TutorialGuideDefence.gameObject.SetActive(true);
				TutorialGuideAtk.gameObject.SetActive(false);
				TutorialGuideDefence.SetState(EnumActorState.DefaultAction, EnumActorSubState.None, false, "defense", true);
				ShowMask(dir);
				ShowFingerTip(dir);
				StartCoroutine(CloseGuideAnimation(dir));				
			}
		}
		else if (dir == DIRECTION.RIGHT)
		{
			if(!TutorialGuideAtk.isActiveAndEnabled)
			{
				TutorialGuideDefence.gameObject.SetActive(false);
				TutorialGuideAtk.gameObject.SetActive(true);
				ShowMask(dir);
				ShowFingerTip(dir);
				TutorialGuideAtk.SetState(EnumActorState.DefaultAction, EnumActorSubState.None, false, "attack", true);
				StartCoroutine(CloseGuideAnimation(dir));				
			}
		}
	}	

	public IEnumerator CloseGuideAnimation(DIRECTION dir)
	{
		yield return new WaitForSeconds(0.5f);
		if (dir == DIRECTION.LEFT)
		{
			TutorialGuideDefence.gameObject.SetActive(false);
			TweenerLeft.gameObject.SetActive(false);
		}
		else if (dir == DIRECTION.RIGHT)
		{
			TutorialGuideAtk.gameObject.SetActive(false);
			TweenerRight.gameObject.SetActive(false);
		}
	}	

	/// <summary>
	/// Dialog-click handler that advances this panel's GuideStep. Several steps need two clicks,
	/// counted by DialogIndex or DialogIndexNew01, and STEP_5 and STEP_8 leave the step where it
	/// is.
	/// </summary>
	public void OnClickNPCTalk()
	{
		switch(GuideStep)
		{
		case GUIDE_STEP.STEP_1:
			if(DialogIndexNew01 == 0)
			{
				DialogIndexNew01 = 1;
				PlayerGuideManager.GetSingleton().SetDialogTextDirectly(Utility.GetString(TEXT_DEFINES.ID.IDC_tutorial_04));
				Debug.Log("NNNN");
				return;
			}
			// The STEP_1 second click closes the dialog and starts the attack drill directly,
			// jumping to STEP_4 past STEP_2 and STEP_3.
			BattleManager.GetSingleton().PlayLevelBgMusic();
			PlayerGuideManager.GetSingleton().CloseGuideDialog();
			FMODAudioPlayer.SharedInstance().GuideSectionParameter.setValue(1.1f);
			
			CloseTwinkle(DIRECTION.RIGHT);

			MaskRightPanel1.SetActive(false);
			DialogIndex = 0;
			DialogIndexNew01 = 0;
			BattleController.GetSingleton().HandOfGod = true;
			BattleController.GetSingleton().GuideOfGod = true;
			ResetKilledMonster();
			AttackGuideFlag = true;
			CompleteAttackGuide = false;
			PanelLeftMonster.SetActive(false);
			// This path shows the second kill-count panel, while the STEP_3 path shows the first.
			PanelLeftMonster2.SetActive(true);
			UpdateLeftMonsterCount();
			GetSingleton().ShowMaskByAutoCheck = false;
			PlayerGuideManager.GetSingleton().SetDialogTextDirectly(Utility.GetString(TEXT_DEFINES.ID.IDC_tutorial_06));

			GuideStep = GUIDE_STEP.STEP_4;
			break;
		case GUIDE_STEP.STEP_2:
			FMODAudioPlayer.SharedInstance().ResumeBackgroundMusic();
			UINpcTalking.GetSingleton().Close();
			BattleController.GetSingleton().HandOfGod = true;
			SubStep = 0;
			GuideStep = GUIDE_STEP.STEP_3;
			break;
		// STEP_3 runs the same attack-drill setup as the STEP_1 path, but it uses SetDialogText on
		// the first click and closes the NPC talk panel.
		case GUIDE_STEP.STEP_3:
			if(DialogIndex == 0)
			{
				DialogIndex = 1;
				PlayerGuideManager.GetSingleton().SetDialogText(Utility.GetString(TEXT_DEFINES.ID.IDC_tutorial_04));
				return;
			}
			MaskRightPanel1.SetActive(false);
			DialogIndex = 0;
			
			FMODAudioPlayer.SharedInstance().ResumeBackgroundMusic();
			
			UINpcTalking.GetSingleton().Close();
			BattleController.GetSingleton().HandOfGod = true;
			BattleController.GetSingleton().GuideOfGod = true;
			ResetKilledMonster();
			AttackGuideFlag = true;
			CompleteAttackGuide = false;
			PanelLeftMonster.SetActive(true);
			PanelLeftMonster2.SetActive(false);
			UpdateLeftMonsterCount();
			GetSingleton().ShowMaskByAutoCheck = false;
			PlayerGuideManager.GetSingleton().SetDialogTextDirectly(Utility.GetString(TEXT_DEFINES.ID.IDC_tutorial_06));
			GuideStep = GUIDE_STEP.STEP_4;
			break;
		// STEP_4 switches to the defence drill with a fresh target of 3 kills and hands control to
		// NextStep for STEP_5.
		case GUIDE_STEP.STEP_4:
			if(DialogIndexNew01 == 0)
			{
				DialogIndexNew01 = 1;
				PlayerGuideManager.GetSingleton().SetDialogTextDirectly(Utility.GetString(TEXT_DEFINES.ID.IDC_tutorial_07));
				return;
			}
			PlayerGuideManager.GetSingleton().CloseGuideDialog();
			FMODAudioPlayer.SharedInstance().ResumeBackgroundMusic();
			
			CloseTwinkle(DIRECTION.LEFT);
			ResetKilledMonster();
			LeftMonster = 3;
			DefenceGuideFlag = true;
			CompleteDefenceGuide = false;
			PanelLeftMonster.SetActive(true);
			PanelLeftMonster2.SetActive(false);
			UpdateLeftMonsterCount();
			GuideStep = GUIDE_STEP.STEP_5;
			break;
		// The step is left unchanged here; NextStep's STEP_5 branch is what moves it to STEP_6.
		case GUIDE_STEP.STEP_5:
			FMODAudioPlayer.SharedInstance().GuideSectionParameter.setValue(2.1f);
			FMODAudioPlayer.SharedInstance().ResumeBackgroundMusic();
			UINpcTalking.GetSingleton().Close();
			HideFingerTip = true;
			DefenceGuideFlag = true;
			AttackGuideFlag = true;			
			break;
		case GUIDE_STEP.STEP_6:
			if(DialogIndex == 0)
			{
				PlayerGuideManager.GetSingleton().SetDialogText(Utility.GetString(TEXT_DEFINES.ID.IDC_tutorial_07));
				DialogIndex = 1;
				return;
			}
			MaskLeftPanel1.SetActive(false);
			FMODAudioPlayer.SharedInstance().ResumeBackgroundMusic();
			
			UINpcTalking.GetSingleton().Close();
			HideFingerTip = true;
			BattleController.GetSingleton().DisableOperate = false;
			BattleController.GetSingleton().HandOfGod = true;
			BattleController.GetSingleton().GuideOfGod = true;
			ResetKilledMonster();
			DefenceGuideFlag = true;
			CompleteDefenceGuide = false;
			PanelLeftMonster.SetActive(true);
			PanelLeftMonster2.SetActive(false);
			UpdateLeftMonsterCount();
			CloseTwinkle(DIRECTION.LEFT);
			GetSingleton().ShowMaskByAutoCheck = false;
			CloseGuide();
			PlayerGuideManager.GetSingleton().SetDialogTextDirectly(Utility.GetString(TEXT_DEFINES.ID.IDC_tutorial_08));
			GuideStep = GUIDE_STEP.STEP_7;
			break;
		// Final click: it ends the guide by moving to STEP_8, resumes the camera, shows the
		// clapper board, sets the hero running and allows triggered actions.
		case GUIDE_STEP.STEP_7:
			FMODAudioPlayer.SharedInstance().ResumeBackgroundMusic();
			UINpcTalking.GetSingleton().Close();
			BattleController.GetSingleton().DisableOperate = false;
			FMODAudioPlayer.SharedInstance().GuideSectionParameter.setValue(2.1f);
			HideFingerTip = true;
			DefenceGuideFlag = true;
			AttackGuideFlag = true;	
			GuideStep = GUIDE_STEP.STEP_8;
			CloseGuide();
			BattleManager.GetSingleton().PlayBeatPointFlag = false;

			StartCoroutine(BattleManager.GetSingleton().ShowClapperBoard(1.5f, 3.5f));
			CameraManager.GetSingleton().ResumeCameraMove();

			Hero hero = OperateManager.GetSingleton().GetHero();
			hero.SetState(EnumActorState.Run, EnumActorSubState.None, true);
			hero.SetDefaultAnimation(hero.mAnimation.DefaultLayerAnim[0]);

			GetSingleton().TriggerActionInGuideLevel = true;
			break;
		case GUIDE_STEP.STEP_8:
			break;
		}
	}

	/// <summary>
	/// Builds sprite names by appending the index, for example 3 gives "ui_teaching_font_03" and
	/// "ui_teaching_font1_03"; an index of 10 would give "ui_teaching_font_010".
	/// </summary>
	public void UpdateGuideNums(int index)
	{
		
		SpriteNumsLeft.enabled = true;
		SpriteNumsRight.enabled = true;
		SpriteNumsLeft.spriteName = "ui_teaching_font_0" + index;
		SpriteNumsRight.spriteName = "ui_teaching_font1_0" + index;
	}

	/// <summary>
	/// A change of direction clears the running flag so the bar restarts; calls in the same
	/// direction are ignored while a tween runs. Both sliders start full and fall linearly to 0
	/// over 2.15 seconds.
	/// </summary>
	public void MoveGuideProcess(DIRECTION dir)
	{
		if(PreviousDir != dir)
		{
			MoveProcessFlag = false;
		}
		
		if(!MoveProcessFlag)
		{
			MoveProcessFlag = true;
			GuideProcessLeft.value = 1;
			GuideProcessRight.value = 1;
			iTween.ValueTo(gameObject, iTween.Hash(
				"from", 1, 
				"to", 0, 
				"time", 2.15f,
				"onupdate", "UpdateProcessValue", 
				"oncomplete", "MoveProcessComplete",
				"EaseType", "linear"));	
			iTween.ValueTo(gameObject, iTween.Hash(
				"from", 1, 
				"to", 0, 
				"time", 2.15f,
				"onupdate", "UpdateProcessValue", 
				"oncomplete", "MoveProcessComplete",
				"EaseType", "linear"));			
		}
	}

	public void Test()
	{
		iTween.ValueTo(gameObject, iTween.Hash(
			"from", 1, 
			"to", 0, 
			"time", 2f,
			"onupdate", "UpdateProcessValue", 
			"oncomplete", "MoveProcessComplete",
			"EaseType", "linear"));	
		iTween.ValueTo(gameObject, iTween.Hash(
			"from", 1, 
			"to", 0, 
			"time", 2f,
			"onupdate", "UpdateProcessValue", 
			"oncomplete", "MoveProcessComplete",
			"EaseType", "linear"));		
	}

	public void MoveProcessComplete()
	{
		MoveProcessFlag = false;
	}

	/// <summary>
	/// iTween passes the current value boxed as object, so it is unboxed to float and written to
	/// both sliders.
	/// </summary>
	public void UpdateProcessValue(object obj)
	{
		float value = (float)obj;
		GuideProcessLeft.value = value;
		GuideProcessRight.value = value;
	}

	/// <summary>
	/// Called by iTween when the walk-in ends: the hero is set to idle, hero actions are re-enabled
	/// and the first tutorial dialog opens.
	/// </summary>
	public void MoveComplete()
	{
		Hero hero = OperateManager.GetSingleton().GetHero();
		hero.SetDefaultAnimation(hero.mAnimation.DefaultIdle);
		DisableHeroAction = false;
		PlayerGuideManager.GetSingleton().ShowGuideDialog(Utility.GetString(TEXT_DEFINES.ID.IDC_tutorial_03), false);
	}

	/// <summary>
	/// Does all its work synchronously and then ends, so running it through StartCoroutine has the
	/// same effect as a direct call; it is polled to check whether kill thresholds have been met.
	/// </summary>
	public IEnumerator NextStep()
	{
		PlayerGuideManager instance = PlayerGuideManager.GetSingleton();
		switch(GuideStep)
		{
		case GUIDE_STEP.STEP_1:
			FMODAudioPlayer.SharedInstance().GuideSectionParameter.setValue(1.1f);
			FMODAudioPlayer.SharedInstance().PauseBackgroundMusic();
			PlayerGuideManager.GetSingleton().SetDialogTextDirectly(Utility.GetString(TEXT_DEFINES.ID.IDC_tutorial_02));
			StartCoroutine(PlayerGuideManager.GetSingleton().ShowDialog(Utility.GetString(TEXT_DEFINES.ID.IDC_tutorial_02), 0.5f, false));
			GuideStep = GUIDE_STEP.STEP_2;
			BattleController.GetSingleton().DisableOperate = true;
			break;
		case GUIDE_STEP.STEP_2:
			break;
		case GUIDE_STEP.STEP_3:
			// Waits until three NPC-counted kills; then it pauses the music, opens the next dialog
			// and shows the right mask panel for the next click.
			if(GuideKilledMonsterSuccessByNPC())
			{
				FMODAudioPlayer.SharedInstance().PauseBackgroundMusic();
				PlayerGuideManager.GetSingleton().SetDialogTextDirectly(Utility.GetString(TEXT_DEFINES.ID.IDC_tutorial_03));
				StartCoroutine(PlayerGuideManager.GetSingleton().ShowDialog(Utility.GetString(TEXT_DEFINES.ID.IDC_tutorial_03), 0.5f, false));
				HideFingerTip = true;
				KilledMonsterCountByNPC = 0;
				BattleController.GetSingleton().DisableOperate = false;
				MaskRightPanel1.SetActive(true);
				GameAnalyticsManager.GetSingleton().OnGuideCottage("Process", "Step3");
			}
			break;
		case GUIDE_STEP.STEP_4:
			// Ends the attack drill after three kills by clearing AttackGuideFlag and resetting
			// the counters; the step itself moves on only on the next dialog click.
			if(GuideKilledMonsterSuccess())
			{
				AttackGuideFlag = false;
				FMODAudioPlayer.SharedInstance().PauseBackgroundMusic();
				
				PlayerGuideManager.GetSingleton().SetDialogTextDirectly(Utility.GetString(TEXT_DEFINES.ID.IDC_tutorial_06));
				StartCoroutine(PlayerGuideManager.GetSingleton().ShowDialog(Utility.GetString(TEXT_DEFINES.ID.IDC_tutorial_06), 0.5f, false));
				ResetKilledMonster();
				GameAnalyticsManager.GetSingleton().OnGuideCottage("Process", "Step6");
			}
			break;
		// Advances to STEP_6 unconditionally and loads the next cottage beats.
		case GUIDE_STEP.STEP_5:
			BeatManager.GetSingleton().UpdateNextCottageBeats();			
			PlayerGuideManager.GetSingleton().SetDialogTextDirectly(Utility.GetString(TEXT_DEFINES.ID.IDC_tutorial_06));
			GuideStep = GUIDE_STEP.STEP_6;
			break;
		case GUIDE_STEP.STEP_6:
			if(GuideKilledMonsterSuccessByNPC())
			{
				FMODAudioPlayer.SharedInstance().PauseBackgroundMusic();				
				BattleController.GetSingleton().DisableOperate = false;				
				PlayerGuideManager.GetSingleton().SetDialogTextDirectly(Utility.GetString(TEXT_DEFINES.ID.IDC_tutorial_06));
				StartCoroutine(PlayerGuideManager.GetSingleton().ShowDialog(Utility.GetString(TEXT_DEFINES.ID.IDC_tutorial_06), 0.5f, false));
				MaskLeftPanel1.SetActive(true);
				ResetKilledMonster();
				GameAnalyticsManager.GetSingleton().OnGuideCottage("Process", "Step8");
			}
			break;
		case GUIDE_STEP.STEP_7:
			if(GuideKilledMonsterSuccess())
			{
				FMODAudioPlayer.SharedInstance().PauseBackgroundMusic();
				PlayerGuideManager.GetSingleton().SetDialogTextDirectly(Utility.GetString(TEXT_DEFINES.ID.IDC_tutorial_08));
				StartCoroutine(PlayerGuideManager.GetSingleton().ShowDialog(Utility.GetString(TEXT_DEFINES.ID.IDC_tutorial_08), 0.5f, false));
				ResetKilledMonster();
				GameAnalyticsManager.GetSingleton().OnGuideCottage("Process", "Step11");
			}
			break;
		}
		yield break;
	}

	/// <summary>
	/// True once STEP_7's dialog click has set STEP_8, or for any later enum value.
	/// </summary>
	public bool GuideEnd()
	{
		return GuideStep >= GUIDE_STEP.STEP_8;
	}

	public bool IsAttackGuide()
	{
		return AttackGuideFlag;
	}

	public bool IsDefenceGuide()
	{
		return DefenceGuideFlag;
	}

	public void AttackGuide()
	{
		BattleController.GetSingleton().DoAttack();
	}

	public void DefenceGuide()
	{
		BattleController.GetSingleton().DoDefence();
	}

	/// <summary>
	/// Stops this panel's pending coroutines so that delayed hides and shows do not touch destroyed
	/// objects, and removes the SimpleEffectController component.
	/// </summary>
	void OnDestroy()
	{
		StopAllCoroutines();
		Destroy(gameObject.GetComponent<SimpleEffectController>());
	}
}
