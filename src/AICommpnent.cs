/*
 * Drives a monster actor's skill actions and counts down its active buffs. SearchSkill starts the
 * DoSkillAction coroutine, which records the skill in mCurrentSkill so that DoRun and DoTired can
 * read its beat and switch the parent, cast to Monster, into a new state. AddBuffer puts buffs
 * into mBuffs. Each Update takes Time.deltaTime off every buff unless AIStop is set, and removes a
 * buff once its time reaches zero. BufferWork scales gold or point amounts by the first live buff
 * of the matching type.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UNetPkg;

public class AICommpnent : MonoBehaviour {

    public Actor mParent;

    public List<SkillInfor> mSkillInfors;
    public List<BuffInfor> mBuffs;
    public bool AIStop = false;

    private SkillInfor mCurrentSkill;

	// Use this for initialization
	void Start () {
        // Start replaces the list with a new empty one, so any buffs added before Start are
        // dropped.
        mBuffs = new List<BuffInfor>();
	}

    public void Reset()
    {
        // Clears only the skill list; active buffs stay in mBuffs.
        mSkillInfors.Clear();
    }

    public void InitSkill()
    {

    }

    public void InitTalent()
    {
    }

    public void SearchSkill(int skillId)
    {
        // Every entry with the matching id starts its own coroutine, and an unknown id starts
        // none.
        for (int i = 0; i < mSkillInfors.Count; ++i)
        {
            if (mSkillInfors[i].mSkillId == skillId)
            {
                StartCoroutine(DoSkillAction(mSkillInfors[i]));
            }
        }
    }

    public IEnumerator DoSkillAction(SkillInfor skill)
    {
        mCurrentSkill = skill;
        switch (skill.mSkillType)
        {
            case SkillType.Run:
                DoRun();
                break;
            case SkillType.Buff:
                yield return new WaitForSeconds(0.5f);
                break;
            case SkillType.Summon:
                break;
            case SkillType.Tired:
                yield return new WaitForSeconds(0.5f);
                // Set again after the wait because another DoSkillAction started in the meantime
                // may have replaced mCurrentSkill, and DoTired reads the beat from it.
                mCurrentSkill = skill;
                DoTired();
                break;
            case SkillType.Dark:
                DoDark();
                break;
            case SkillType.StageChange:
                break;
        }
    }

    protected void DoRun()
    {
        // The cast throws InvalidCastException when mParent is not a Monster.
        Monster mon = (Monster)mParent;
        mon.BeatType = mCurrentSkill.mSkillBeat;
        mon.SetState(EnumActorState.Idle, EnumActorSubState.None, false); 
      
    }

    protected void DoTired()
    {
        Monster mon = (Monster)mParent;
        mon.BeatType = mCurrentSkill.mSkillBeat;
        mon.SetState(EnumActorState.Weak, EnumActorSubState.None, false); 

    }

    protected void DoDark()
    {

    }
	
	// Update is called once per frame
	void Update () {
        if (AIStop)
        {
            return;
        }
        for (int i = 0; i < mBuffs.Count; ++i)
        {
            // Example: a buff with 0.5 s left runs out after about 30 frames at 60 frames per
            // second.
            mBuffs[i].mBuffTime -= Time.deltaTime;
            if (mBuffs[i].mBuffTime <= 0)
            {
                BufferRecover(mBuffs[i]);
                // Removal shifts the next buff into slot i, so stepping back makes the loop visit
                // it in this same frame.
                --i;
            }
        }
	}

    private void BufferRecover(BuffInfor infor)
    {
        if (mBuffs.Contains(infor))
        {
            mBuffs.Remove(infor);
        }
    }

    public void AddBuffer(int buffId, bool resetHave, float buffeffect = 0)
    {
        // At most one buff is kept per id. An existing one is reset only when resetHave is true
        // and is otherwise left as it is.
        BuffInfor infor = mBuffs.Find(x => x.mBuffId == buffId);

        BuffTemplate temp = ProxyManager.buffDataProxy.GetTemplateById(buffId);
        if (infor != null)
        {
            if (resetHave)
            {
                infor.Reset(temp, buffeffect);
            }
            
            return;
        }
        infor = new BuffInfor(temp,buffeffect);
        mBuffs.Add(infor);
    }

    /// <summary>
    /// 0 gold,1 point,2 hp
    /// </summary>
    public int BufferWork(Buffer_Type type, int source)
    {
        // Only the first buff of the requested type counts; with none, source comes back
        // unchanged.
        BuffInfor infor = mBuffs.Find(x => x.mBuffType == type);
        if (infor == null)
        {
            return source;
        }

        switch (type)
        {
            case Buffer_Type.GOLD_ADD:
            case Buffer_Type.POINT_ADD:
                // The product is truncated toward zero: source 15 with mBuffValue 1.5 gives 22.
                return (int)(source * infor.mBuffValue);
            case Buffer_Type.HP_ADD:
                //hp add buffer not been used
                return 0;
            case Buffer_Type.GOOD2PERFECT:
                return 0;
            default:
                return source;
        }
    }
}
