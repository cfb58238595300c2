/*
 * Holds one fighter's attributes, hit points, mana and animation state for a two-sided fight, and
 * turns skills into damage arrays, hits and floating numbers. Awake snapshots the inspector
 * attributes, AdjustByLevel scales them from that snapshot, and the total* getters add equipment
 * bonuses and, once SetCombatRound has supplied a round, buffs from its ActiveBuffBimbo. Those
 * totals feed maximum HP, mana and damage. An attacker's DealDamage builds a three-slot array
 * {physical, magic, true-damage flag} that the target's TakeDamage, TakeBuffDamage or
 * TakeAbsoluteDamage subtracts from HPNow, with a delayed floating number. Immunity is read from
 * the buff arrays of the round's two fighter slots, so round must be set before damage is taken.
 */
#region Using Directives

using System;
using System.Collections;
using UnityEngine;

#endregion

/// <summary>
/// The type tests against Player, Monster and Boss in this class choose the HP multiplier, the HP
/// bonus and which side of the screen floaters appear on.
/// </summary>
public class Combatant : MonoBehaviour
{
    /// <summary>
    /// Chooses which of three Resources skill assets GetMyAutohit returns.
    /// </summary>
    public enum Autohit_Type
    {
        melee,
        ranged,
        magic
    };

    /// <summary>
    /// Gates the verbose Debug.Log tracing throughout the class; a few logs, such as those in
    /// HPNow, resetIdle and Heal, print regardless.
    /// </summary>
    public bool mScreamForDebug2;
    /// <summary>
    /// This public field hides the inherited Object.name, so every log message in this class prints
    /// the inspector value of this field, not the GameObject's name.
    /// </summary>
    public string name;
    public int level;
    /// <summary>
    /// Maximum HP, zero until UpdateHitPointsRelative computes it from endurance; GetMaxHP and
    /// totalHitPoints both return it unchanged.
    /// </summary>
    protected int hitPoints;
    /// <summary>
    /// Base values that AdjustByLevel scales from; RayksBestFriend overwrites the first six with
    /// the inspector attributes in Awake, so the default of 10 matters only if AdjustByLevel runs
    /// before Awake.
    /// </summary>
    private int mStartStrength = 10;
    private int mStartEndurance = 10;
    private int mStartIntelligence = 10;
    private int mStartDefense = 10;
    private int mStartResistance = 10;
    private int mStartInitiative = 10;
    private int mStartWisdom = 10;
    public float size = 2.0f;

    /// <summary>
    /// Static, so one GameManager reference is shared by every combatant; it is looked up lazily in
    /// Awake and again in GetLevelFactor if still null.
    /// </summary>
    public static GameManager manager;

    /// <summary>
    /// Read and written through HPNow; nothing in this field or its property clamps it, so
    /// TakeDamage can drive it below zero.
    /// </summary>
    [SerializeField] protected int currentHP = 0;

    /// <summary>
    /// Maximum mana, recomputed by UpdateTotalManaPoints; currentMana below is the current pool,
    /// exposed as ManaNow.
    /// </summary>
    [SerializeField] protected int manaPoints;

    [SerializeField] protected int currentMana;

    /// <summary>
    /// Level-scaled base attributes; equipment and buff bonuses are added on every read by the
    /// total* methods and are never stored here.
    /// </summary>
    public int strength;
    public int endurance;
    public int intelligence;
    public int defense;
    public int resistance;
    public int initiative;

    /// <summary>
    /// Filled from the same GameObject in CombatantAwake; the total* getters and both damage
    /// builders read it directly, so the GameObject needs an Equipment component.
    /// </summary>
    public Equipment equipment = null;

    public SkillMin[] SkillSet;

    /// <summary>
    /// The clip played after attacks and hits; Attack may swap in a skill's mReplaceIdle clip and
    /// resetIdle restores the clip named "Idle".
    /// </summary>
    public AnimationClip idleNow;

    public int manaUsed = 0;

    private Animation animation = null;
    private FXCombatant fx = null;
    /// <summary>
    /// Set through SetOpponent; DealDamage, ForceReaction, FireCounterParticle and the magic and
    /// special effects read it, so it must be set before such an attack.
    /// </summary>
    private Combatant opponent = null;

    /// <summary>
    /// While null, the total* getters skip buffs and ReactToDamage plays nothing; IsImmune reads it
    /// without a check.
    /// </summary>
    public CombatRound round;

    /// <summary>
    /// Attachment points for effects; GetHead reads eHead directly, while the other getters return
    /// the fixed point (100, 100, 100) when their transform is unassigned.
    /// </summary>
    public Transform eHead;
    public Transform eFoot;
    public Transform eMiddle;
    public Transform eFloor;
    public Transform eLaunch;
    public Transform eWeapon;

    public SkillList.SkillType lastOuch;

    /// <summary>
    /// CombatantAwake pauses the editor with Debug.Break when this is null.
    /// </summary>
    public SkillMin autoHit;

    /// <summary>
    /// Written by ReactToDamage each time this combatant is hit, and replayed by
    /// FireCounterProjectile and FireCounterParticle.
    /// </summary>
    private Projectile mLastProjectile;
    private ParticleSystem mLastParticle;

    public Autohit_Type autohit_Type = Autohit_Type.melee;

	public Projectile LastProjectile
	{
		set { mLastProjectile = value; }
		get { return mLastProjectile; }
	}
	
	public ParticleSystem LastParticle
	{
		set { mLastParticle = value; }
		get { return mLastParticle; }
	}
	
    /// <summary>
    /// Looks up PlayerGlobalInfo on the object named "GameManager" on every call and asks it for
    /// the reward of this combatant's level.
    /// </summary>
    public int XpForVictory()
    {
        PlayerGlobalInfo lPlayerGlobal =
             GameObject.Find("GameManager").GetComponent<PlayerGlobalInfo>();
        return lPlayerGlobal.GetXpForVictory(level);
    }

    /// <summary>
    /// The setter logs every write; HP clamping happens in the callers, UpdateHitPointsRelative and
    /// Heal.
    /// </summary>
    public int HPNow
    {
        set
        {
            Debug.Log("Setting HP to: " + value);
            currentHP = value;
        }
        get { return currentHP; }
    }

    public int ManaNow
    {
        set { currentMana = value; }
        get { return currentMana; }
    }


    /// <summary>
    /// The shared manager is resolved first, then components are cached and attributes snapshotted,
    /// and finally a CombatantLoca is added by type name for the localized floaters.
    /// </summary>
    private void Awake()
    {
        if (manager == null)
        {
            manager = FindObjectOfType(typeof (GameManager)) as GameManager;
        }
        CombatantAwake();
        gameObject.AddComponent("CombatantLoca");
    }

    public void SetCombatRound(CombatRound pRound)
    {
        round = pRound;
    }

    /// <summary>
    /// Protected so subclasses can run the same setup; the Animation component must exist, because
    /// its "Idle" clip is read immediately.
    /// </summary>
    protected void CombatantAwake()
    {
        this.equipment = GetComponent<Equipment>();
        this.animation = GetComponent<Animation>();
        this.idleNow = this.animation.GetClip("Idle");
        this.fx = GetComponentInChildren<FXCombatant>();
        if (autoHit == null)
        {
            if (mScreamForDebug2)
            {
                Debug.Log("Error!" + name + " has no autohit!");
            }
            // The message depends on mScreamForDebug2, but the editor pause happens whenever
            // autoHit is null.
            Debug.Break();
        }
        // Runs last so the snapshot holds the inspector attribute values as they stand when the
        // component wakes.
        RayksBestFriend();
    }

    /// <summary>
    /// Copies the six current attributes into the mStart fields so that AdjustByLevel scales from
    /// these values instead of compounding on its own results.
    /// </summary>
    private void RayksBestFriend()
    {
        mStartStrength = strength;
        mStartEndurance = endurance;
        mStartIntelligence = intelligence;
        mStartDefense = defense;
        mStartResistance = resistance;
        mStartInitiative = initiative;
    }

	public Combatant GetOpponent() {return this.opponent;}

    /// <summary>
    /// Maps a GuiList.Attrib value to the matching total getter, for example Ausdauer to
    /// totalEndurance; any value without a case returns 0.
    /// </summary>
    public int totalAttribute(GuiList.Attrib pAttrib)
    {
        int lValue = 0;

        switch (pAttrib)
        {
            case GuiList.Attrib.Ausdauer:
                lValue = totalEndurance();
                break;
            case GuiList.Attrib.Staerke:
                lValue = totalStrength();
                break;
            case GuiList.Attrib.Intelligenz:
                lValue = totalIntelligence();
                break;
            case GuiList.Attrib.Initiative:
                lValue = totalInitiative();
                break;
            case GuiList.Attrib.Ruestung:
                lValue = totalDefense();
                break;
            case GuiList.Attrib.Resistenz:
                lValue = totalResistance();
                break;
            default:
                break;
        }

        return lValue;
    }
	
	/// <summary>
	/// True for Boss and for any subclass of it.
	/// </summary>
	public bool IsThisBoss()
	{
		return this is Boss;
	}
	
    /// <summary>
    /// Returns 1 when the manager's lastDungeon is cave or tower and 0 for anything else;
    /// UpdateHitPointsRelative adds it to the non-player HP multiplier.
    /// </summary>
    public int GetLevelFactor()
    {
        int lResult = 0;
        if (manager == null)
        {
            manager = FindObjectOfType(typeof (GameManager)) as GameManager;
        }
        switch (manager.lastDungeon)
        {
            case GuiList.Dungeon.cave:
                lResult = 1;
                break;
            case GuiList.Dungeon.tower:
                lResult = 1;
                break;
            default:
                lResult = 0;
                break;
        }
        return lResult;
    }

    /// <summary>
    /// Recomputes maximum HP from total endurance and keeps the current HP at the same fraction.
    /// Example: a Player with 40 of 80 HP has ratio 0.5; with total endurance 20 the new maximum is
    /// 20 × 5 + 30 = 130, and HPNow becomes RoundToInt(65) = 65.
    /// </summary>
    public void UpdateHitPointsRelative()
    {
        int tCurrentHP = HPNow;
        int tOldTotalHP = hitPoints;
        // The ratio is taken before hitPoints is overwritten, since both the old current value and
        // the old maximum are needed.
        float tRatio = (float) HPNow/hitPoints;
        int tScaleValue = 1;

        if (this is Player)
        {
            tScaleValue = 5;
        }
        else
        {
            // Boss uses Boss.HPFACTOR plus the level factor; a Monster uses 1, or 2 when elite,
            // plus the level factor. For example, an elite monster in the cave gets 3 × endurance.
            // Any other type keeps a multiplier of 1.
            int tLevelFactor = GetLevelFactor();
            if (this is Boss)
            {
                tScaleValue = Boss.HPFACTOR + tLevelFactor;
            }
            else if (this is Monster)
            {
                tScaleValue = 1 + tLevelFactor;
                if (((Monster) this).elite)
                {
                    tScaleValue = 2 + tLevelFactor;
                }
            }
        }

        hitPoints = totalEndurance()*tScaleValue;

        if (this is Player)
        {
            // Only players get this flat bonus, which is added after the multiplier.
            hitPoints += 30;
        }

        // Rounding can land at 0 for a tiny ratio; results below 1 are set to 0, and results above
        // the new maximum are clamped to it.
        HPNow = Mathf.RoundToInt(hitPoints*tRatio);
        if (HPNow < 1)
        {
            HPNow = 0;
        }
        if (HPNow > hitPoints)
        {
            HPNow = hitPoints;
        }
    }

    /// <summary>
    /// Keeps current mana at the same fraction of a new maximum, or fills it when reset is true.
    /// Example: 10 of 40 gives ratio 0.25; a new maximum of 60 gives (int)15.0 = 15. With an old
    /// maximum of 0 the ratio stays 1, so the pool starts full.
    /// </summary>
    public void UpdateTotalManaPoints(bool reset = false)
    {
        int tCurrentMana = ManaNow;
        int tOldManaTotal = manaPoints;
        float tRatio = 1;

        if (tOldManaTotal > 0)
        {
            tRatio = (float) tCurrentMana/tOldManaTotal;
        }

        manaPoints = totalManaPoints();

        if (reset)
        {
            ManaNow = manaPoints;
        }
        else
        {
            // The cast truncates rather than rounds, and the clamp keeps the result within 0 and
            // the new maximum.
            int tCorrectMana = (int) (manaPoints*tRatio);
            ManaNow = Mathf.Clamp(tCorrectMana, 0, manaPoints);
        }
    }

    public int totalHitPoints()
    {
        int tUnitHP = hitPoints;
        return tUnitHP;
    }

    /// <summary>
    /// Mana comes from total initiative, not intelligence: initiative 12 gives 60 points.
    /// </summary>
    public int totalManaPoints()
    {
        return 5*totalAttribute(GuiList.Attrib.Initiative);
    }

    /// <summary>
    /// Each total getter adds three parts: the base attribute, the equipment adjustment, and, when
    /// a round exists, the buff adjustment. AttributeBuffCheck receives this combatant and the base
    /// value without the equipment bonus.
    /// </summary>
    public int totalStrength()
    {
        int tUnitValue = strength + equipment.AttribAdjustment(GuiList.Attrib.Staerke);
        if (round != null)
        {
            tUnitValue += round.GetComponent<ActiveBuffBimbo>().AttributeBuffCheck(this, GuiList.Attrib.Staerke, strength);
        }
        return tUnitValue;
    }

    public int totalEndurance()
    {
        int tUnitValue = endurance + equipment.AttribAdjustment(GuiList.Attrib.Ausdauer);
		if(round != null)
        {
            tUnitValue += round.GetComponent<ActiveBuffBimbo>().AttributeBuffCheck(this, GuiList.Attrib.Ausdauer, endurance);
        }
		return tUnitValue;
	}

    public int totalIntelligence()
    {
        int tUnitValue = intelligence + equipment.AttribAdjustment(GuiList.Attrib.Intelligenz);
        if (round != null)
        {
            tUnitValue += round.GetComponent<ActiveBuffBimbo>().AttributeBuffCheck(this, GuiList.Attrib.Intelligenz, intelligence);
        }
		return tUnitValue;
	}

    public int totalDefense()
    {
        int tUnitValue = defense + equipment.AttribAdjustment(GuiList.Attrib.Ruestung);
        if (round != null)
        {
            tUnitValue += round.GetComponent<ActiveBuffBimbo>().AttributeBuffCheck(this, GuiList.Attrib.Ruestung, defense);
        }
		return tUnitValue;
	}

    /// <summary>
    /// Like totalDefense but without buffs: base plus equipment only.
    /// </summary>
    public int minDefense()
    {
        int tUnitValue = defense + equipment.AttribAdjustment(GuiList.Attrib.Ruestung);
        return tUnitValue;
    }

    public int totalResistance()
    {
        int tUnitValue = resistance + equipment.AttribAdjustment(GuiList.Attrib.Resistenz);
		if (round != null)
        {
            tUnitValue += round.GetComponent<ActiveBuffBimbo>().AttributeBuffCheck(this, GuiList.Attrib.Resistenz, resistance);
        }
		return tUnitValue;
	}

    /// <summary>
    /// Like totalResistance but without buffs: base plus equipment only.
    /// </summary>
    public int minResistance()
    {
        int tUnitValue = resistance + equipment.AttribAdjustment(GuiList.Attrib.Resistenz);
        return tUnitValue;
    }

    public int totalInitiative()
    {
        int tUnitValue = initiative + equipment.AttribAdjustment(GuiList.Attrib.Initiative);
        if (round != null)
        {
            tUnitValue += round.GetComponent<ActiveBuffBimbo>().AttributeBuffCheck(this, GuiList.Attrib.Initiative, initiative);
        }
		return tUnitValue;
	}

    public void SetOpponent(Combatant pOtherGuy)
    {
        this.opponent = pOtherGuy;
    }

    public FXCombatant GetFX()
    {
        return this.fx;
    }

    /// <summary>
    /// Has no fallback, unlike the other point getters, so eHead must be assigned;
    /// FireCounterProjectile and FireCounterParticle rely on it.
    /// </summary>
    public Vector3 GetHead()
    {
        return eHead.position;
    }

    public Vector3 GetFoot()
    {
        if (eFoot != null)
        {
            return eFoot.position;
        }
        else
        {
            // The fixed fallback returned when the attachment transform is not assigned.
            return new Vector3(100, 100, 100);
        }
    }

    public Vector3 GetMiddle()
    {
        if (eMiddle != null)
        {
            return eMiddle.position;
        }
        else
        {
            return new Vector3(100, 100, 100);
        }
    }

    public Vector3 GetFloor()
    {
        if (eFloor != null)
        {
            return eFloor.position;
        }
        else
        {
            return new Vector3(100, 100, 100);
        }
    }

    public Vector3 GetLauncher()
    {
        if (eLaunch != null)
        {
            return eLaunch.position;
        }
        else
        {
            return new Vector3(100, 100, 100);
        }
    }

    public Vector3 GetWeapon()
    {
        if (eWeapon != null)
        {
            return eWeapon.position;
        }
        else
        {
            return new Vector3(100, 100, 100);
        }
    }

    public int GetMaxHP()
    {
        return this.hitPoints;
    }

    /// <summary>
    /// Meant to be called repeatedly. The skill clip and effects start only when neither the skill
    /// clip nor the current idle clip is playing, and idle is queued behind the skill clip. The
    /// call returns true, and reports the strike to the round, once the idle clip is playing. If
    /// idle is already playing at the first call, nothing new starts and it returns true at once.
    /// </summary>
    public bool Attack(SkillMin skill)
    {
        string animationName = skill.mAnimation.ToString();

        if (!this.animation.IsPlaying(animationName) && !this.animation.IsPlaying(this.idleNow.name))
        {
            // The idle clip is chosen before playing so that the PlayQueued call at the end queues
            // the right clip.
            if (skill.mReplaceIdle != null)
                this.idleNow = skill.mReplaceIdle;
            else
                this.idleNow = this.animation.GetClip("Idle");

            if (mScreamForDebug2)
                Debug.Log(name+ " is doing "+ animationName + " animation");
            // If playing the named clip throws, "Hit1" is played instead so the attack still shows
            // motion.
            try
            {
                this.animation.Play(animationName);
            }
            catch
            {
                if (mScreamForDebug2)
                    Debug.Log(name+ " fails to do " + animationName + " animation because it does not exist!");
                this.animation.Play("Hit1");
            }
            DoAttackFX(skill);
            DoSpecialSkillFX(skill);

            // The skill name floats up only for skills whose animation is not the plain "Attack"
            // and whose mOmittName is not set.
            if (skill.mAnimation != "Attack" && !skill.mOmittName)
            {
                DoASkillFloater(skill.mSkillName);
            }

            if (mScreamForDebug2)
                Debug.Log(name+ " is queueing idle in Attack() -> " + this.idleNow.name);
            // CompleteOthers starts idle only after the attack clip finishes, which is what later
            // flips the return value to true.
            this.animation.PlayQueued(this.idleNow.name, QueueMode.CompleteOthers);
        }
        if (this.animation.IsPlaying(this.idleNow.name))
        {
            round.SetFighterStruck(this);
            return true;
        }
        else
        {
            return false;
        }
    }

    public void resetIdle()
    {
        Debug.Log("Resetting Idle of "+this);
        idleNow = animation.GetClip("Idle");
        animation.Play(idleNow.name);
    }

    public void StopMoving()
    {
        animation.Stop();
    }

    /// <summary>
    /// Returns {physical, magic, flag}, where the flag is 1 for true damage and 0 otherwise.
    /// Strength and intelligence each get the full weapon damage before the skill transforms them.
    /// Example: strength 12, intelligence 8 and weapon 5 pass [17, 13] to GetSkillDamage. Only
    /// skills without a projectile schedule the opponent's hit reaction here.
    /// </summary>
    public int[] DealDamage(SkillMin skill)
    {
        int[] tcurrentUsedAttributes = new int[2];
        int[] tdamage = new int[3];

        tcurrentUsedAttributes[0] = totalStrength();
        tcurrentUsedAttributes[1] = totalIntelligence();
        if (mScreamForDebug2)
            Debug.Log(name+ "'s " + skill.mSkillName + " damage gets weapon boost and is = " + tcurrentUsedAttributes[0] +
                      " normal and " + tcurrentUsedAttributes[1] + " magic now");

        if(skill.mTrueDamage)
            tdamage[2] = 1;
        else
            tdamage[2] = 0;

        if (equipment.WeaponSlot != null)
        {
            tcurrentUsedAttributes[0] += equipment.WeaponSlot.Damage();
            tcurrentUsedAttributes[1] += equipment.WeaponSlot.Damage();
            if (mScreamForDebug2)
                Debug.Log(name + "'s " + skill.mSkillName + " damage gets weapon boost and is = " + tcurrentUsedAttributes[0] + " normal and " + tcurrentUsedAttributes[1] + " magic now");
        }

        tcurrentUsedAttributes = skill.GetSkillDamage(tcurrentUsedAttributes);
        tdamage[0] = tcurrentUsedAttributes[0];
        tdamage[1] = tcurrentUsedAttributes[1];
        if (mScreamForDebug2)
            Debug.Log(name+ "'s " + skill.mSkillName + " finally tries to deal " + tdamage[0] + " normal and " +
                      tdamage[1] + " magic damage");

        if (skill.mProjectile == null)
        {
            // No reaction is scheduled when the skill deals nothing. The hit animation is
            // suppressed when the opponent is immune to exactly the damage kinds that are nonzero.
            if ((tdamage[0] + tdamage[1]) > 0)
            {
                bool lShowAnimation = false;
                if (!opponent.IsImmune(((tdamage[0]>0)), (tdamage[1]>0)))
                {
                    lShowAnimation = true;
                }
                this.StartCoroutine(ForceReaction(skill, lShowAnimation));
            }
        }
        return tdamage;
    }

    /// <summary>
    /// Computes the same array as DealDamage, with the same weapon and skill steps, but without
    /// logging and without scheduling a reaction.
    /// </summary>
    public int[] DealDiscreetDamage(SkillMin skill)
    {
        int[] tcurrentUsedAttributes = new int[2];
        int[] tdamage = new int[3];

        tcurrentUsedAttributes[0] = totalStrength();
        tcurrentUsedAttributes[1] = totalIntelligence();

        if(skill.mTrueDamage)
            tdamage[2] = 1;
        else
            tdamage[2] = 0;

        if (equipment.WeaponSlot != null)
        {
            tcurrentUsedAttributes[0] += equipment.WeaponSlot.Damage();
            tcurrentUsedAttributes[1] += equipment.WeaponSlot.Damage();
        }

        tcurrentUsedAttributes = skill.GetSkillDamage(tcurrentUsedAttributes);
        tdamage[0] = tcurrentUsedAttributes[0];
        tdamage[1] = tcurrentUsedAttributes[1];

        return tdamage;
    }

    /// <summary>
    /// The floater's number is evaluated at call time, so it shows the HP that was left before
    /// HPNow is zeroed.
    /// </summary>
    public void CommitSuicide()
    {
        StartCoroutine(DoADamageFloater(HPNow, 0.4f));
        HPNow = 0;
    }

    /// <summary>
    /// Flag 0 subtracts half of total defense and half of total resistance, truncated toward zero;
    /// flag 1 applies both parts unchanged; any other flag leaves both parts at 0 before the
    /// minimum step. Example: [20, 6, 0] with defense 10 and resistance 16 gives 15 and -2, which
    /// becomes 0, then 1, for 16 in total. Always returns true.
    /// </summary>
    public bool TakeDamage(int[] incoming, float pSkillDelay)
    {
        int[] tfinalDamage = new int[3];
        if (incoming[2] == 0)
        {
            tfinalDamage[0] = (int) (incoming[0] - totalDefense()*0.5f);
            tfinalDamage[1] = (int) (incoming[1] - totalResistance()*0.5f);
        }
        else if (incoming[2] == 1)
        {
            tfinalDamage[0] = incoming[0];
            tfinalDamage[1] = incoming[1];
        }

        if (tfinalDamage[0] < 0)
        {
            tfinalDamage[0] = 0;
        }
        if (tfinalDamage[1] < 0)
        {
            tfinalDamage[1] = 0;
        }

        //DAMAGE EXCEPTION
        bool tFlag = false;
        // Each part is raised to at least 1, so a physical-only hit such as [10, 0, 0] still deals
        // 1 magic damage unless the target is immune to magic.
        if (tfinalDamage[0] < 1)
        {
            tfinalDamage[0] = 1;
            tFlag = true;
        }
        if (tfinalDamage[1] < 1)
        {
            tfinalDamage[1] = 1;
        }

        // Immunity is applied after the minimum, so it zeroes even the 1-point floor of a blocked
        // kind.
        if (IsImmune(0))
        {
            tfinalDamage[0] = 0;
        }
        if (IsImmune(1))
        {
            tfinalDamage[1] = 0;
        }

        if (mScreamForDebug2)
            Debug.Log(name+ " takes normal attack damage = " + incoming[0] + "-" + totalDefense() + "(defense) = " +
                      tfinalDamage[0] + " -> trueDmg=" + incoming[2]);
        if (mScreamForDebug2)
            Debug.Log(name+ " takes magic attack damage = " + incoming[1] + "-" + totalResistance() + "(resistance) = " +
                      tfinalDamage[1] + " -> trueDmg=" + incoming[2]);

        int tValue = tfinalDamage[0] + tfinalDamage[1];
        // The total is 0 only when both kinds are blocked; then no floater appears, although the
        // GUI refresh inside the floater is skipped too.
        if (tValue != 0)
        {
            StartCoroutine(DoADamageFloater(tValue, pSkillDelay));
        }
        HPNow -= tValue;

        return true;
    }

    /// <summary>
    /// Method only used to calculate damage
    /// </summary>
    public int CalcDamage(int[] incoming)
    {
        int[] tfinalDamage = new int[3];
        if (incoming[2] == 0)
        {
            tfinalDamage[0] = (int) (incoming[0] - totalDefense()*0.5f);
            tfinalDamage[1] = (int) (incoming[1] - totalResistance()*0.5f);
        }
        else if (incoming[2] == 1)
        {
            tfinalDamage[0] = incoming[0];
            tfinalDamage[1] = incoming[1];
        }

        if (tfinalDamage[0] < 0)
        {
            tfinalDamage[0] = 0;
        }
        if (tfinalDamage[1] < 0)
        {
            tfinalDamage[1] = 0;
        }

        //DAMAGE EXCEPTION
        bool tFlag = false;
        if (tfinalDamage[0] < 1)
        {
            tfinalDamage[0] = 1;
            tFlag = true;
        }
        if (tfinalDamage[1] < 1)
        {
            tfinalDamage[1] = 1;
        }

        if (IsImmune(0))
        {
            tfinalDamage[0] = 0;
        }
        if (IsImmune(1))
        {
            tfinalDamage[1] = 0;
        }

        int tValue = tfinalDamage[0] + tfinalDamage[1];

        return tValue;
    }

    /// <summary>
    /// Differs from TakeDamage in two ways: the total is forced to at least 1 even when both kinds
    /// are blocked, and the floater is always spawned. Because the per-part floor of 1 also covers
    /// negatives, there is no separate clamp to 0.
    /// </summary>
    public bool TakeBuffDamage(int[] incoming, float pSkillDelay)
    {
        int[] tfinalDamage = new int[3];
        if (incoming[2] == 0)
        {
            tfinalDamage[0] = (int) (incoming[0] - totalDefense() * 0.5f);
            tfinalDamage[1] = (int) (incoming[1] - totalResistance() * 0.5f);
        }
        else if (incoming[2] == 1)
        {
            tfinalDamage[0] = incoming[0];
            tfinalDamage[1] = incoming[1];
        }

        //DAMAGE EXCEPTION
        bool tFlag = false;
        if (tfinalDamage[0] < 1)
        {
            tfinalDamage[0] = 1;
            tFlag = true;
        }
        if (tfinalDamage[1] < 1)
        {
            tfinalDamage[1] = 1;
        }

        if (IsImmune(0))
        {
            tfinalDamage[0] = 0;
        }
        if (IsImmune(1))
        {
            tfinalDamage[1] = 0;
        }

        if(mScreamForDebug2) Debug.Log(name+ " takes normal buff damage = " + incoming[0] + "-" + totalDefense() + "(defense) = " + tfinalDamage[0] + " -> trueDmg=" + incoming[2]);
        if(mScreamForDebug2) Debug.Log(name+ " takes magic buff damage = " + incoming[1] + "-" + totalResistance() + "(resistance) = " + tfinalDamage[1] + " -> trueDmg=" + incoming[2]);

        int tValue = tfinalDamage[0] + tfinalDamage[1];
        if (tValue <= 0)
        {
            tValue = 1;
        }
        StartCoroutine(DoADamageFloater(tValue, pSkillDelay));
        HPNow -= tValue;

        return true;
    }
	
	/// <summary>
	/// Mirrors TakeBuffDamage without side effects, including the minimum total of 1.
	/// </summary>
	public int CalcBuffDamage(int[] incoming)
    {
        int[] tfinalDamage = new int[3];
        if (incoming[2] == 0)
        {
            tfinalDamage[0] = (int) (incoming[0] - totalDefense() * 0.5f);
            tfinalDamage[1] = (int) (incoming[1] - totalResistance() * 0.5f);
        }
        else if (incoming[2] == 1)
        {
            tfinalDamage[0] = incoming[0];
            tfinalDamage[1] = incoming[1];
        }

        //DAMAGE EXCEPTION
        bool tFlag = false;
        if (tfinalDamage[0] < 1)
        {
            tfinalDamage[0] = 1;
            tFlag = true;
        }
        if (tfinalDamage[1] < 1)
        {
            tfinalDamage[1] = 1;
        }

        if (IsImmune(0))
        {
            tfinalDamage[0] = 0;
        }
        if (IsImmune(1))
        {
            tfinalDamage[1] = 0;
        }

        int tValue = tfinalDamage[0] + tfinalDamage[1];
        if (tValue <= 0)
        {
            tValue = 1;
        }
		
		return tValue;
	}

    /// <summary>
    /// Skips defense, the per-part minimum, immunity and the flag: the raw sum is subtracted. A
    /// negative sum raises HPNow and shows a green floater.
    /// </summary>
    public void TakeAbsoluteDamage(int[] incoming, float delay)
    {
        int tValue = incoming[0] + incoming[1];

        StartCoroutine(DoADamageFloater(tValue, delay));
        HPNow -= tValue;
    }

    /// <summary>
    /// After the delay, spawns a FloatingNumber near the combatant at a fixed height. Positive
    /// numbers show plainly, negative ones show their absolute value in green (heals), and zero
    /// shows an empty string. The fight GUI is refreshed only after the delay, although HPNow
    /// changed when the caller ran.
    /// </summary>
    private IEnumerator DoADamageFloater(int number, float delay)
    {
        yield return new WaitForSeconds(delay);

        Vector3 newPos;
        newPos.x = transform.position.x - 0.4f;
        newPos.y = 0.8f;
        newPos.z = transform.position.z + 0.2f;

        FloatingNumber floater =
             (FloatingNumber) Instantiate(Resources.Load("FloatingNumber", typeof(FloatingNumber)), newPos,
                                          Quaternion.identity);
        if (number > 0)
        {
            floater.SetValue(number);
        }
        else if (number < 0)
        {
            floater.SetValue(-number);
            floater.SetColor(Color.green);
        }
        else
        {
            floater.SetValue(string.Empty);
        }
        // Checked after the sign branches, so values of 100 or more turn red; heals are negative
        // and never reach this colour.
        if (number >= 100)
        {
            floater.SetColor(Color.red);
        }

        GameManager lGameManager =
            GameObject.Find("GameManager").GetComponent<GameManager>();
        lGameManager.UpdateFightGui();
    }

    /// <summary>
    /// Floaters sit at x 1.5 for a combatant with a Player component and at -1.5 for others,
    /// independent of the transform's x; only z follows the combatant.
    /// </summary>
    private void DoASkillFloater(string skillName)
    {
        Vector3 newPos;
        if (GetComponent<Player>())
        {
            newPos.x = 1.5f;
        }
        else
        {
            newPos.x = -1.5f;
        }
        newPos.y = 1.2f;
        newPos.z = transform.position.z + 0.2f;

        FloatingNumber floater =
             (FloatingNumber) Instantiate(Resources.Load("FloatingNumber", typeof(FloatingNumber)), newPos,
                                          Quaternion.identity);
        floater.SetValue(skillName);
        floater.SetColor(Color.green);
    }

    public void DoInterruptedFloater()
    {
        Debug.Log("Interrupted Floater is being instantiated");
        Vector3 newPos;
        if (GetComponent<Player>())
        {
            newPos.x = 1.5f;
        }
        else
        {
            newPos.x = -1.5f;
        }
        newPos.y = 1.8f;
        newPos.z = transform.position.z + 0.2f;

        FloatingNumber floater =
             (FloatingNumber) Instantiate(Resources.Load("FloatingNumber", typeof(FloatingNumber)), newPos,
                                          Quaternion.identity);
        // The component is added if missing, so the localized lookup below has an instance to
        // call.
        if (!GetComponent<CombatantLoca>())
        {
            this.gameObject.AddComponent<CombatantLoca>();
        }
        floater.SetValue(GetComponent<CombatantLoca>().Loca("Unterbrochen"));
    }

    /// <summary>
    /// Same placement as the interrupted floater, but it waits for the delay first and shows the
    /// "Immun" localization entry.
    /// </summary>
    private IEnumerator DoImmuneFloater(float delay)
    {
        yield return new WaitForSeconds(delay);
        Vector3 newPos;
        if (GetComponent<Player>())
        {
            newPos.x = 1.5f;
        }
        else
        {
            newPos.x = -1.5f;
        }
        newPos.y = 1.8f;
        newPos.z = transform.position.z + 0.2f;

        FloatingNumber floater =
             (FloatingNumber) Instantiate(Resources.Load("FloatingNumber", typeof(FloatingNumber)), newPos,
                                          Quaternion.identity);
        if (!GetComponent<CombatantLoca>())
        {
            this.gameObject.AddComponent<CombatantLoca>();
        }
        floater.SetValue(GetComponent<CombatantLoca>().Loca("Immun"));
    }

    /// <summary>
    /// Capped at totalHitPoints, which equals hitPoints. The floater still shows the full amount:
    /// with 90 of 100 HP, healing 25 gives 100 HP and a green 25.
    /// </summary>
    public void Heal(int healAmount)
    {
        Debug.Log("Healing " + name + " for " + healAmount);
        HPNow = HPNow + healAmount > totalHitPoints() ? totalHitPoints() : HPNow + healAmount;
        StartCoroutine(DoADamageFloater(-healAmount, 0.0f));
    }

    /// <summary>
    /// Capped at a freshly computed totalManaPoints, not at the stored manaPoints, so current buffs
    /// to initiative affect the cap.
    /// </summary>
    public void RestoreMana(int healAmount)
    {
        ManaNow = ManaNow + healAmount > totalManaPoints() ? totalManaPoints() : ManaNow + healAmount;
    }

    /// <summary>
    /// Sets each attribute to start × 1.05^(level − 1), truncated. Level 5 with a start of 10 gives
    /// 12.155, so 12; level 1 leaves 10. hitPoints and manaPoints are not recomputed here; they
    /// change only when UpdateHitPointsRelative and UpdateTotalManaPoints run.
    /// </summary>
    public void AdjustByLevel()
    {
        if (equipment == null)
        {
            equipment = GetComponent<Equipment>();
        }

        strength = (int) (mStartStrength*Mathf.Pow(1.05f, (level - 1)));
        endurance = (int) (mStartEndurance*Mathf.Pow(1.05f, (level - 1)));
        intelligence = (int) (mStartIntelligence*Mathf.Pow(1.05f, (level - 1)));
        defense = (int) (mStartDefense*Mathf.Pow(1.05f, (level - 1)));
        resistance = (int) (mStartResistance*Mathf.Pow(1.05f, (level - 1)));
        initiative = (int) (mStartInitiative*Mathf.Pow(1.05f, (level - 1)));
    }

    public void ReactToDamage(bool deathTwitch, AudioSource bang, Projectile pProjectile, bool pShowAnimation,
                              ParticleSystem pParticle)
    {
        if (mScreamForDebug2)
        {
            Debug.Log(name + " is reacting to damage! (showAnimation=" + pShowAnimation + ")");
        }

        // The hit sound takes the stored effect volume if one exists and full volume otherwise.
        if (bang != null)
        {
            if (PlayerPrefs.HasKey("OptionEffectVolume"))
            {
                bang.volume = PlayerPrefs.GetFloat("OptionEffectVolume");
            }
            else
            {
                bang.volume = 1.0f;
            }
        }

        // Stored before the round check, so counters can replay them even when no round is set.
        mLastProjectile = pProjectile;
        mLastParticle = pParticle;

        if (round != null)
        {
            ActiveBuffBimbo tBuffbimbo = round.GetComponent<ActiveBuffBimbo>();

            bool tCounterBlocksHit = false;

            // When a counter buff reports that it blocks the hit, no animation or hit effect plays
            // at all.
            tCounterBlocksHit = tBuffbimbo.CheckForCounters(this);

            if (!tCounterBlocksHit)
            {
                if (pShowAnimation)
                {
                    if (this.animation["Hit1"])
                    {
                        // Layer 1 lets the hit clip override clips on the base layer without
                        // stopping them.
                        this.animation["Hit1"].layer = 1;
                        int newHit = 1;
                        bool newBang = false;

                        if (bang != null)
                        {
                            newBang = true;
                        }

                        if (mScreamForDebug2)
                        {
                            Debug.Log("SoundOverride = " + newBang);
                        }

                        if (this.animation["Hit2"])
                        {
                            this.animation["Hit2"].layer = 1;
                            // The integer Range excludes its upper bound, so newHit is 1 or 2 with
                            // equal chance; each value picks both the clip and the matching
                            // effect.
                            newHit = UnityEngine.Random.Range(1, 3);
                            if (newHit == 1)
                            {
                                this.animation.Play("Hit1");
                            }
                            if (newHit == 1)
                            {
                                // With a skill sound supplied, the silent hit effect plays and the
                                // skill's sound replaces the default hit sound.
                                if (newBang)
                                {
                                    fx.SilentHit().Play();
                                    bang.Play();
                                }
                                else
                                {
                                    fx.Hit().Play();
                                }
                            }
                            if (newHit == 2)
                            {
                                this.animation.Play("Hit2");
                            }
                            if (newHit == 2)
                            {
                                if (newBang)
                                {
                                    fx.SilentHit().Play();
                                    bang.Play();
                                }
                                else
                                {
                                    fx.Hit2().Play();
                                }
                            }
                            if (mScreamForDebug2)
                                Debug.Log(name+ " does a hit " + newHit + " animation");
                        }
                        else
                        {
                            this.animation.Play("Hit1");
                            if (newBang)
                            {
                                bang.Play();
                            }
                            else
                            {
                                fx.Hit().Play();
                            }
                        }
                        // Idle is queued only while HP is above 0, so a defeated combatant stays
                        // on the hit clip until Croak takes over.
                        if (HPNow > 0)
                        {
                            if (mScreamForDebug2)
                                Debug.Log(name+ " is queueing idle in ReactToDamage() -> " + this.idleNow.name);
                            this.animation.PlayQueued(this.idleNow.name, QueueMode.CompleteOthers);
                        }
                    }
                    else
                    {
                        if (mScreamForDebug2)
                            Debug.Log(name + " is trying to play a hit animation it does not have");
                    }
                }
                else
                {
                    // Without the hit animation, only the default hit effect plays before idle is
                    // re-queued.
                    this.fx.Hit().Play();
                    if (HPNow > 0)
                    {
                        if (mScreamForDebug2)
                            Debug.Log(name+ " is queueing idle in ReactToDamage() -> " + this.idleNow.name);
                        this.animation.PlayQueued(this.idleNow.name, QueueMode.CompleteOthers);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Scans the buffs of whichever round slot holds this combatant and notes whether any buff
    /// blocks physical and any blocks magic. Returns true only when those two flags equal the
    /// requested kinds exactly. Example: with a physical-only block, (true, false) gives true but
    /// (true, true) gives false.
    /// </summary>
    public bool IsImmune(bool pPhysical, bool pMagical)
    {
        // Slot 0 reads fighterOneBuffs and slot 1 reads fighterTwoBuffs; a combatant in neither
        // slot gets false.
        if (round.Fighters[0] == this)
        {
            bool tNeedPhys = false;
            bool tNeedMagi = false;
            for (int i = 0; i < round.GetBimbo().fighterOneBuffs.Length; i++)
            {
                if ((round.GetBimbo().fighterOneBuffs[i] != null) &&
                    (round.GetBimbo().fighterOneBuffs[i].mBuffOnRecDmg != null))
                {
                    if (round.GetBimbo().fighterOneBuffs[i].GetComponent<BuffOnRecDmg>().mBlockPhys)
                    {
                        tNeedPhys = true;
                    }
                    if (round.GetBimbo().fighterOneBuffs[i].GetComponent<BuffOnRecDmg>().mBlockMagic)
                    {
                        tNeedMagi = true;
                    }
                }
            }

            return ((tNeedPhys == pPhysical) && (tNeedMagi == pMagical));
        }

        else if (round.Fighters[1] == this)
        {
            bool tNeedPhys = false;
            bool tNeedMagi = false;
            for (int i = 0; i < round.GetBimbo().fighterTwoBuffs.Length; i++)
            {
                if ((round.GetBimbo().fighterTwoBuffs[i] != null) &&
                    (round.GetBimbo().fighterTwoBuffs[i].mBuffOnRecDmg != null))
                {
                    if (round.GetBimbo().fighterTwoBuffs[i].GetComponent<BuffOnRecDmg>().mBlockPhys)
                    {
                        tNeedPhys = true;
                    }
                    if (round.GetBimbo().fighterTwoBuffs[i].GetComponent<BuffOnRecDmg>().mBlockMagic)
                    {
                        tNeedMagi = true;
                    }
                }
            }

            return ((tNeedPhys == pPhysical) && (tNeedMagi == pMagical));
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Type 0 asks about physical damage, 1 about magic, and 2 about both at once; any other number
    /// returns false. A combatant in neither round slot is never immune.
    /// </summary>
    public bool IsImmune(int type)
    {
        bool tNeedPhys = false;
        bool tNeedMagi = false;
        if (round.Fighters[0] == this)
        {
            for (int i = 0; i < round.GetBimbo().fighterOneBuffs.Length; i++)
            {
                if ((round.GetBimbo().fighterOneBuffs[i] != null) &&
                    (round.GetBimbo().fighterOneBuffs[i].mBuffOnRecDmg != null))
                {
                    if (round.GetBimbo().fighterOneBuffs[i].GetComponent<BuffOnRecDmg>().mBlockPhys)
                    {
                        tNeedPhys = true;
                    }
                    if (round.GetBimbo().fighterOneBuffs[i].GetComponent<BuffOnRecDmg>().mBlockMagic)
                    {
                        tNeedMagi = true;
                    }
                }
            }
        }

        else if (round.Fighters[1] == this)
        {
            for (int i = 0; i < round.GetBimbo().fighterTwoBuffs.Length; i++)
            {
                if ((round.GetBimbo().fighterTwoBuffs[i] != null) &&
                    (round.GetBimbo().fighterTwoBuffs[i].mBuffOnRecDmg != null))
                {
                    if (round.GetBimbo().fighterTwoBuffs[i].GetComponent<BuffOnRecDmg>().mBlockPhys)
                    {
                        tNeedPhys = true;
                    }
                    if (round.GetBimbo().fighterTwoBuffs[i].GetComponent<BuffOnRecDmg>().mBlockMagic)
                    {
                        tNeedMagi = true;
                    }
                }
            }
        }
        if (type == 0)
        {
            return tNeedPhys;
        }
        if (type == 1)
        {
            return tNeedMagi;
        }
        if (type == 2)
        {
            return (tNeedPhys && tNeedMagi);
        }
        return false;
    }

    /// <summary>
    /// Waits the skill's effect delay so the reaction lines up with its visuals. It passes no
    /// projectile, which clears the opponent's stored projectile and leaves FireCounterProjectile
    /// with nothing to fire.
    /// </summary>
    private IEnumerator ForceReaction(SkillMin skill, bool showAnimation)
    {
        yield return new WaitForSeconds(skill.mFXDelay);
        opponent.ReactToDamage(false, skill.HitSound, null, showAnimation, skill.mParticle);
    }

    /// <summary>
    /// A skill's mSpecial prefab replaces the built-in effects entirely. Otherwise charge plays the
    /// charge effect, and special or any other type plays one of two variants chosen at random.
    /// </summary>
    private void DoAttackFX(SkillMin skill)
    {
        SkillList.FXType attackFX = skill.mFXType;

        if (skill.mSpecial != null)
        {
            Instantiate(skill.mSpecial);
        }
        else
        {
            int newHit = UnityEngine.Random.Range(1, 3);
            switch (attackFX)
            {
                case SkillList.FXType.charge:
                    Debug.Log("Charging FX by " + this);
                    this.fx.Charge().Play();
                    break;
                case SkillList.FXType.special:
                    if (newHit == 1)
                    {
                        this.fx.Special1().Play();
                    }
                    if (newHit == 2)
                    {
                        this.fx.Special2().Play();
                    }
                    break;
                default:
                    if (newHit == 1)
                    {
                        this.fx.Attack1().Play();
                    }
                    if (newHit == 2)
                    {
                        this.fx.Attack2().Play();
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Spawns a copy of the last projectile that hit this combatant at its own head and sets this
    /// combatant as the target; nothing happens if no projectile was recorded.
    /// </summary>
    public void FireCounterProjectile()
    {
        if (mLastProjectile != null)
        {
            if (mScreamForDebug2)
            {
                Debug.Log("Firing counter projectile");
            }
            Projectile tempProjectile =
                Instantiate(mLastProjectile, GetHead(), Quaternion.identity) as Projectile;
            tempProjectile.SetTarget(this);
        }
    }

    public void FireCounterParticle()
    {
        if (mLastParticle != null)
        {
            if (mScreamForDebug2)
                Debug.Log("Firing counter particle");
            // Spawned at the opponent's head and parented to the opponent's middle point so that
            // it moves with the opponent.
            ParticleSystem tempParticle = Instantiate(mLastParticle, opponent.GetHead(),
                                                                 Quaternion.identity) as ParticleSystem;
            tempParticle.transform.parent = opponent.eMiddle;
        }
    }

    /// <summary>
    /// Only the first matching branch runs, and only the first entry of mSkillType is tested.
    /// Ranged attacks fire their projectile, charges play at this combatant's position, melee
    /// attacks play at the head, and magic attacks or special skills play at the opponent after
    /// mFXDelay, with a projectile when one is set. Other combinations add nothing here.
    /// </summary>
    private void DoSpecialSkillFX(SkillMin pSkill)
    {
        if (pSkill.mSkillType[0] == SkillList.SkillType.ranged && pSkill.mFXType == SkillList.FXType.attack
            && pSkill.mProjectile != null)
        {
            this.StartCoroutine(pSkill.FireProjectile(pSkill.mFXDelay));
        }
        else if (pSkill.mFXType == SkillList.FXType.charge && (pSkill.mParticle != null || pSkill.mFX != null))
        {
            pSkill.DoChargeParticle(this.transform.position);
            if (pSkill.mProjectile != null)
            {
                this.StartCoroutine(pSkill.FireProjectile(pSkill.mFXDelay));
            }
        }
        else if (pSkill.mSkillType[0] == SkillList.SkillType.attack && pSkill.mFXType == SkillList.FXType.attack &&
                 (pSkill.mParticle != null || pSkill.mFX != null))
        {
            pSkill.DoMeleeParticle(this.eHead);
        }
        else if (pSkill.mSkillType[0] == SkillList.SkillType.magic && pSkill.mFXType == SkillList.FXType.attack &&
                 (pSkill.mParticle != null || pSkill.mFX != null))
        {
            this.StartCoroutine(pSkill.DoMagicAttackParticle(pSkill.mFXDelay, this.opponent));
            if (pSkill.mProjectile != null)
            {
                this.StartCoroutine(pSkill.FireProjectile(pSkill.mFXDelay));
            }
        }
        else
        {
            if (pSkill.mSkillType[0] == SkillList.SkillType.ranged && pSkill.mFXType == SkillList.FXType.special &&
                (pSkill.mParticle != null || pSkill.mFX != null))
            {
                this.StartCoroutine(pSkill.DoRangedSpecialParticle(pSkill.mFXDelay, this.opponent));
                if (pSkill.mProjectile != null)
                {
                    this.StartCoroutine(pSkill.FireProjectile(pSkill.mFXDelay));
                }
            }
            else if (pSkill.mSkillType[0] == SkillList.SkillType.attack && pSkill.mFXType == SkillList.FXType.special &&
                     (pSkill.mParticle != null || pSkill.mFX != null))
            {
                this.StartCoroutine(pSkill.DoMagicAttackParticle(pSkill.mFXDelay, this.opponent));
                if (pSkill.mProjectile != null)
                {
                    this.StartCoroutine(pSkill.FireProjectile(pSkill.mFXDelay));
                }
            }
        }
    }

    public SkillMin GetMyAutohit()
    {
        // All three assets are loaded on every call, though only one is returned.
        SkillMin meleeBasis = (SkillMin) Resources.Load("Attack_Melee", typeof (SkillMin));
        SkillMin rangeBasis = (SkillMin) Resources.Load("Attack_Ranged", typeof (SkillMin));
        SkillMin magicBasis = (SkillMin) Resources.Load("Attack_Magic", typeof (SkillMin));

        switch (autohit_Type)
        {
            case Autohit_Type.melee:
                return meleeBasis;
            case Autohit_Type.magic:
                return magicBasis;
            case Autohit_Type.ranged:
                return rangeBasis;
            default:
                if (mScreamForDebug2)
                    Debug.Log(name+ " is trying to return an invalid autohit. Going with melee");
                return meleeBasis;
        }
    }

	/// <summary>
	/// The Die clip is put on layer 2, above the hit layer, and queued to follow "Hit1". If setting
	/// the layer throws, which happens when the component has no Die clip, the animation part is
	/// skipped. The die sound is started only if it is not already playing, and StayDead is added
	/// after the animation part either way.
	/// </summary>
	public void Croak()
	{
        try
        {
            animation["Die"].layer = 2;
            animation.Play("Hit1");
            if (!animation.IsPlaying("Die"))
            {
                animation.PlayQueued("Die", QueueMode.CompleteOthers);
                if (mScreamForDebug2)
                    Debug.Log(name + " is doing die animation");
            }
        }
        catch
        {
            if(mScreamForDebug2)
                Debug.Log(name + " has no Die animation!");
        }
        Debug.Log("I will play the die sound, too!");
        if(!GetFX().Die().IsPlaying())GetFX().Die().Play();
        gameObject.AddComponent<StayDead>();
    }

    public void ForceIdle()
    {
        if (mScreamForDebug2)
            Debug.Log("Doing idle in ForceIdle()");
        // StopAll halts every other clip first, so idle plays at once instead of being queued.
        animation.Play(idleNow.name, PlayMode.StopAll);
    }

    /// <summary>
    /// Sets ActualRound to 0 on every SkillBuff found on this object and its children.
    /// </summary>
    public void ResetBuffCounters()
    {
        SkillBuff[] buffers = GetComponentsInChildren<SkillBuff>();
        if (buffers.Length > 0)
        {
            foreach (SkillBuff reset in buffers)
            {
                reset.ActualRound = 0;
            }
        }
    }

    /// <summary>
    /// Both effect helpers spawn a prefab from Resources at the combatant's position, unparented,
    /// so it does not follow later movement.
    /// </summary>
    public void DoSilenced()
    {
        Instantiate(Resources.Load("Stille", typeof (GameObject)), transform.position, Quaternion.identity);
    }

    public void DoStunned()
    {
        Instantiate(Resources.Load("Stunned_in", typeof (GameObject)), transform.position, Quaternion.identity);
    }
}
