/*
 * Runs one enemy NPC as a small state machine (walk left, attack, hurt, die) that LateUpdateHero
 * advances each frame while the game is in STATE_PLAY. Each frame checkAll first advances
 * knockback, the two damage-over-time effects and the attack and hero-scan timers, and then the
 * current state acts. Walking scans for the closest hero ahead every 0.2 s and attacks once the
 * cooldown allows; the hurt state drifts the NPC right before it resumes walking or dies.
 * completeAni coroutines react to the end of each animation, and death drops rewards, grants
 * experience and hands the NPC back to EnemyManager. Setup order matters: InitNpc, then StartHero,
 * then Level, then TypeID.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class CharNpcController:CharController
{
    private const string className = "CharNpcController";

    // SET STATE
    public const int STATE_MOVE_LEFT = 0;
    /// <summary>
    /// The STATE_NPC_* names below are aliases with these same values, so a switch on either set
    /// treats them as the same state.
    /// </summary>
    public const int STATE_ATTACK = 1;
    public const int STATE_HURT = 2;
    public const int STATE_DIE = 3;
    public const int STATE_NPC_IDLE = STATE_MOVE_LEFT;
    public const int STATE_NPC_ATTACKING = STATE_ATTACK;
    public const int STATE_NPC_HURT = STATE_HURT;
    public const int STATE_NPC_DYING = STATE_DIE;
    // SET STATE ANI
    public const int ANI_WALK = 0;
    /// <summary>
    /// These indices are positions in aniList, which InitNpc builds from the Animation component's
    /// clip order. ANI_HURT shares the fall-down clip, so hurt and death play the same animation.
    /// </summary>
    public const int ANI_ATTACK = 1;
    public const int ANI_FALLDOWN = 2;
    public const int ANI_IDLE = ANI_WALK;
    public const int ANI_HURT = ANI_FALLDOWN;

    // hurt state
    public const int HURT_NONE = 0;
    /// <summary>
    /// HURT_END never persists, because setStateHurt restores the colours and drops straight back
    /// to HURT_NONE.
    /// </summary>
    public const int HURT_START = 1;
    public const int HURT_END = 2;
    protected int stateHurt = 0;
    /// <summary>
    /// Knockback speed in units per second along x. checkHurt caps the total push at
    /// hurtDistanceMax, which setStateHurt overwrites on each HURT_START.
    /// </summary>
    protected Vector3 hurtSpeed = new Vector3(1.0f, 0.0f, 0.0f);
    protected float hurtDistance = 0.0f;
    protected float hurtDistanceMax = 0.02f;
    protected Vector3 hurtDistanceCurrent = new Vector3();

    //color
    private SkinnedMeshRenderer[] skinnedMeshRenderer;
    /// <summary>
    /// Original material colours, captured in StartHero, so that the red hurt tint can be undone
    /// renderer by renderer.
    /// </summary>
    private Color[] skinColor = null;
    protected Color hurtColor = Color.red;

    protected GameObject hpbar;
    public GameObject topObj;
    public GameObject front;
    protected GameObject back;

    protected int npcID;
    protected Vector3 baseScale;
    protected int typeID;
    protected int lineID;

    /// <summary>
    /// Despawn line, 0.5 units left of the object named leftPositHero. An NPC that walks past it is
    /// moved onto it and deleted.
    /// </summary>
    protected Vector3 limitedPosit;

    protected EnemyManager enemyManager = null;
    protected CharHeroController[] heroList = null;
    /// <summary>
    /// Index into heroList of the hero chosen by checkHero, or -1 when none is in range.
    /// </summary>
    protected int targetHero = -1;
    protected BulletManager bulletManager;
    protected ItemManager itemManager;
    protected ParticleManager particleManager;
    protected GameSoundManager soundManager;

    protected float attackTime = 0.0f;
    /// <summary>
    /// attackFlag becomes true once attackTime reaches charinfo.AttackSpeed, and only
    /// setState(STATE_MOVE_LEFT) clears it again.
    /// </summary>
    protected bool attackFlag = false;

    protected float findHeroTime = 0.0f;
    /// <summary>
    /// Hero scans are throttled: checkFindHeroTime raises findHeroFlag every findHeroTimeMax
    /// seconds, and updateMoveLeft consumes the flag.
    /// </summary>
    protected float findHeroTimeMax = 0.2f;
    protected bool findHeroFlag = false;

    protected float hurtMoveTime = 0.0f;
    /// <summary>
    /// In STATE_HURT the NPC drifts right at 0.4 units per second for at most hurtMoveTimeMax
    /// seconds, but only while hurtMoveFlag is set. completeAni clears that flag when the fall-down
    /// animation ends.
    /// </summary>
    protected Vector3 hurtMoveSpeed = new Vector3(0.4f, 0, 0);
    protected float hurtMoveTimeMax = 1.0f;
    protected bool hurtMoveFlag = false;

    protected tk2dTextMesh hpText;
    protected tk2dTextMesh damageText;
    /// <summary>
    /// The hp and damage text meshes are created and updated only when this is true; nothing in
    /// this class sets it.
    /// </summary>
    protected bool visibleHpText = false;

    protected int level;

    protected bool movePauseFlag = false;

    // hurt bottom
    protected bool hurtBottomFlag = false;
    /// <summary>
    /// The bottom effect deals its damage in up to three ticks about a second apart, each a third
    /// of hurtBottomValue, and it slows walking to 75%.
    /// </summary>
    protected int hurtBottomNum = 0;
    protected float hurtBottomTime = 0.0f;
    protected const float hurtBottomTimeMax = 3f;
    protected float hurtBottomValue = 0.0f;
    protected BulletHeroController bulletBottom = null;

    // hurt poison
    protected bool hurtPoisonFlag = false;
    /// <summary>
    /// Poison ticks the same way as the bottom effect, and the toto poison particle is shown while
    /// it is active.
    /// </summary>
    protected int hurtPoisonNum = 0;
    protected float hurtPoisonTime = 0.0f;
    protected float hurtPoisonTimeMax = 3f;
    protected float hurtPoisonValue = 0.0f;
    protected GameObject particle_toto_poison;
    
    // get controller 
    protected HeroController heroController;
    protected GameController gameController;

    // attacker hero level
    protected int attackerLevel;

    protected int selectTommy;
    public bool FindHeroFlag
    {
        get { return findHeroFlag; }
        set { findHeroFlag = value; }
    }

    public int Level
    {
        get { return level; }
        // Assigning a level rebuilds levelInfo from the level table and refills hp, which discards
        // any scaling TypeID applied earlier.
        set
        {
            level = value;
            Util.print(className, "Level:" + level);
            refreshLevelInfo(true);
        }
    }

    public GameObject Front
    {
        get { return front; }
        set { front = value; }
    }
    public GameObject Back
    {
        get { return back; }
        set { back = value; }
    }
    public int NpcID
    {
        get { return npcID; }
        set { npcID = value; }
    }

    public virtual int TypeID
    {
        get { return typeID; }
        // TypeID multiplies the current levelInfo in place. It must therefore be set after Level,
        // and setting it again compounds the scaling.
        set
        {
            typeID = value;

            // for BERG
            if (npcID==GameDataManager.NPC_COCKROACH)
            {
                // Cockroach types index the size tables from 0, and type 0 also halves attack.
                // Every other NPC's types start at 1, hence typeID - 1; for example, typeID 2 on a
                // non-cockroach reads NPC_SIZE[npcID][1].
                aniObj.transform.localScale = baseScale * GameDataManager.NPC_SIZE[npcID][typeID];
                levelInfo.Hp *= GameDataManager.NPC_SIZE_HP[npcID][typeID];

                if (typeID == 0)
                    levelInfo.Ap *= 0.5f;

                levelInfo.Rw_exp = (int)(levelInfo.Rw_exp * GameDataManager.NPC_SIZE_EXP[npcID][typeID]);
            }
            else
            {
                aniObj.transform.localScale = baseScale * GameDataManager.NPC_SIZE[npcID][typeID - 1];
                levelInfo.Hp *= GameDataManager.NPC_SIZE_HP[npcID][typeID - 1];

                levelInfo.Rw_exp = (int)(levelInfo.Rw_exp * GameDataManager.NPC_SIZE_EXP[npcID][typeID - 1]);
            }

            // hpMax and hp are refilled from the scaled Hp, so a type change always leaves the NPC
            // at full health.
            hpMax = levelInfo.Hp;
            hp = hpMax;

            Util.print(className, "TypeID:" + typeID + ":levelInfo.HP:" + levelInfo.Hp);

            if (hpbar == null)
            {
                genHpbar();
            }
            else
            {
                // Resizing the model moves topObj, so an existing bar is moved back to the same
                // -0.1 x offset used in genHpbar.
                hpbar.transform.position = topObj.transform.position + new Vector3(-0.1f, 0.0f, 0.0f);
            }
            refreshHpBar();
        }
    }

    public int LineID
    {
        get { return lineID; }
        set { lineID = value; }
    }

    //=========================================
    // init
    //=========================================
    public void InitNpc()
    {
        // Get skill info
        selectTommy = GameDataManager.getTommySelect();
        // InitNpc must run before TypeID is set, because baseScale captured here is the unscaled
        // size that every TypeID multiplier is applied to. npc_back is optional; back is left
        // unchanged when no such child exists.
        baseScale = aniObj.transform.localScale;

        Transform backTemp = transform.FindChild("npc_back");

        if (backTemp != null)
        {
            back = backTemp.gameObject;
        }

        // load animation.
        int clipCount = aniObj.animation.GetClipCount();
        // Clip names are stored in the order the Animation component enumerates them, which is the
        // order the ANI_* indices rely on.
        aniList = new string[clipCount];
        int count = 0;
        foreach (AnimationState state in aniObj.animation)
        {
            aniList[count] = state.name;
            count++;
        }
    }

    public virtual void enableNpc()
    {
        // Activating recursively also wakes the child poison particle, so poison is cleared
        // straight after to hide the particle and reset its timers.
        gameObject.SetActiveRecursively(true);
        setHurtPoison(false);
    }

    public virtual void disableNpc()
    {
        gameObject.SetActiveRecursively(false);
    }

    public void StartHero()
    {
        // Each manager is found by scene object name, so those objects must exist. StartHero must
        // also run before any update, because the update methods use these references without
        // checking them.
        heroController = GameObject.Find("heros").GetComponent<HeroController>();
        if (heroController != null)
        {
            heroList = heroController.getHerosListAll();
        }
        soundManager = GameObject.Find("sound").GetComponent<GameSoundManager>();
        gameController = GameObject.Find("Game").GetComponent<GameController>();
        bulletManager = GameObject.Find("Game").GetComponent<BulletManager>();
        enemyManager = GameObject.Find("Game").GetComponent<EnemyManager>();
        particleManager = GameObject.Find("Game").GetComponent<ParticleManager>();
        itemManager = GameObject.Find("Game").GetComponent<ItemManager>();
        limitedPosit = GameObject.Find("leftPositHero").transform.position - new Vector3(0.5f, 0.0f, 0.0f);

        trans = transform;

        Util.print(className, "init startPosit:" + trans.position.ToString());

        // Colours are cached only when at least one renderer is found; setStateHurt makes the same
        // length check before it tints or restores them.
        skinnedMeshRenderer = aniObj.GetComponentsInChildren<SkinnedMeshRenderer>();

        if (skinnedMeshRenderer != null)
        {
            if (skinnedMeshRenderer.Length > 0)
            {
                skinColor = new Color[skinnedMeshRenderer.Length];
                for (int i = 0; i < skinColor.Length; i++)
                {
                    skinColor[i] = skinnedMeshRenderer[i].material.color;
                }
            }
        }

        // set particle
        getParticleTotoPoison();

        if (hpbar == null)
        {
            genHpbar();
        }
    }

    private void getParticleTotoPoison()
    {
        // The particle is created once, parented to the NPC so it follows it, and left inactive
        // until setHurtPoison turns it on.
        if (particle_toto_poison == null)
        {
            GameObject effectObj = (GameObject)Resources.Load("particle_list/particle_toto_poison");
            particle_toto_poison = (GameObject)Instantiate(effectObj, transform.position + new Vector3(0.0f, 0.5f, -0.3f), effectObj.transform.rotation);

            particle_toto_poison.transform.parent = transform;
            particle_toto_poison.SetActiveRecursively(false);
        }
    }

    public virtual void genHpbar()
    {
        GameObject hpBarObject = (GameObject)Resources.Load("hpbar_enemy");
        // The bar sits 0.1 units left of topObj and is parented to the NPC; refreshHpBar scales
        // its x to show the remaining hp.
        hpbar = (GameObject)Instantiate(hpBarObject, topObj.transform.position + new Vector3(-0.1f, 0.0f, 0.0f), hpBarObject.transform.rotation);
        hpbar.transform.parent = transform;

        if (visibleHpText)
        {
            GameObject textObject = (GameObject)Resources.Load("text");
            hpText = ((GameObject)Instantiate(textObject, hpbar.transform.position, textObject.transform.rotation)).GetComponent<tk2dTextMesh>();
            hpText.transform.parent = transform;

            damageText = ((GameObject)Instantiate(textObject, hpbar.transform.position + new Vector3(0.0f, 0.06f, 0.0f), textObject.transform.rotation)).GetComponent<tk2dTextMesh>();
            damageText.transform.parent = transform;
            damageText.text = "0";
            damageText.Commit();
        }
    }

    public virtual void refreshLevelInfo(bool hpResetFlag)
    {
        LevelInfo tmpInfo = GameDataManager.getLevelInfoList(level);
        // The multipliers below work on a new LevelInfo built from the table values, not on the
        // object the table returned. For example, a table Hp of 100 with AbilityHP 1.5 gives hpMax
        // 150.
        levelInfo = new LevelInfo(tmpInfo.ID, tmpInfo.Level, tmpInfo.Ap, tmpInfo.Dp, tmpInfo.Hp, tmpInfo.Jwp, tmpInfo.Exp, tmpInfo.Rw_exp);

        levelInfo.Ap *= charinfo.AbilityAP;
        levelInfo.Dp *= charinfo.AbilityDP;
        levelInfo.Hp *= charinfo.AbilityHP;

        // The subclass hooks run after the ability multipliers and before hpMax is taken, so any
        // change they make to Hp shows up in hpMax.
        addLevelInfo(levelInfo);

        addChageLevel(levelInfo);
        hpMax = levelInfo.Hp;

        // With false, hp keeps its current value, which may now exceed hpMax; refreshHpBar then
        // shows the bar as full.
        if (hpResetFlag)
        {
            hp = hpMax;
        }

        Util.print(className, "refreshLevelInfo:hpMax:" + hpMax);

        attackPower = levelInfo.Ap;
        defensePower = levelInfo.Dp;

        refreshHpBar();
    }

    public virtual void addLevelInfo(LevelInfo info)
    {
    }

    public virtual void addChageLevel(LevelInfo info)
    {
    }

    public void checkAll()
    {
        // Timers and knockback are advanced here, before the state switch, so they keep running in
        // every state, including attack and die.
        checkHurt();
        checkHurtBottom();
        checkHurtPoison();
        checkAttackTime();
        checkFindHeroTime();
    }

    public void LateUpdateHero()
    {
        if (gameController.getState()!=GameController.STATE_PLAY )
        {
			return ;
        }

        checkAll();
        switch (state)
        {
			case STATE_MOVE_LEFT:
                // move left
                updateMoveLeft();
                break;

			case STATE_ATTACK:
                break;

			case STATE_HURT:
                updateMoveHurt();
                break;

			case STATE_DIE:
                break;
        }
    }

    //===================================
    // move left
    //===================================
    public virtual void updateMoveLeft()
    {
        // A scan runs only on frames where the throttle flag is up. When a hero is in range the
        // NPC stops for that frame and attacks if the cooldown has finished. While targetHero is
        // set, the NPC stays put until a later scan finds nobody.
        if (findHeroFlag)
        {
            findHeroFlag = false;

            if (checkHero())
            {
                if (attackFlag)
                {
					setState(STATE_ATTACK);
                }

                return;
                
            }
        }

        if (targetHero >= 0)
        {
            return;
        }

        if (trans.position.x < limitedPosit.x)
        {
            // npc delete
            trans.position = limitedPosit;

            enemyManager.deleteNpc(lineID, trans);
        }
        else if (trans.position.x > limitedPosit.x && !movePauseFlag)
        {
            // While the bottom effect is active, walking speed drops to 75% of charInfo.MoveSpeed.
            if (hurtBottomFlag)
            {
                trans.position -= charInfo.MoveSpeed * Time.deltaTime * 0.75f;
            }
            else
            {
                trans.position -= charInfo.MoveSpeed * Time.deltaTime;
            }
        }
    }

    public virtual void updateMoveHurt()
    {
        // With hurtMoveTimeMax at 1.0 the NPC stays about one second in STATE_HURT. After that, an
        // NPC left at 0 hp dies here, because setHurt does not move a hurt NPC to STATE_DIE.
        if (hurtMoveTime < hurtMoveTimeMax)
        {
            hurtMoveTime += Time.deltaTime;

            if (hurtMoveFlag)
            {
                trans.position += hurtMoveSpeed * Time.deltaTime;
            }
        }
        else
        {
            hurtMoveTime = 0.0f;

            if (hp <= 0.0f)
            {
                dieprocess();
            }
            else
            {
                setState(STATE_MOVE_LEFT);
            }
        }
    }

    public override int getState()
    {
        return state;
    }

    public override void setState(int indexState)
    {
        state = indexState;

        switch (state)
        {
		case STATE_MOVE_LEFT:
                // Returning to walking restarts the attack cooldown from zero and turns the model
                // to face left (270 degrees about y).
                attackFlag = false;
                attackTime = 0.0f;

                aniObj.transform.eulerAngles = new Vector3(0.0f, 270.0f, 0.0f);
			setStateAni (ANI_WALK);
                break;

		case STATE_ATTACK:
			setStateAni (ANI_ATTACK);
                break;

		case STATE_HURT:
                // Hurt restarts the drift timer and turns the drift on; completeAni turns the
                // drift off when the fall-down clip ends.
                hurtMoveTime = 0.0f;
                hurtMoveFlag = true;

			setStateAni (ANI_FALLDOWN);
                break;

		case STATE_DIE:
                // Dying clears both damage-over-time effects, which hides the poison particle and
                // removes the bottom slowdown.
                setHurtPoison(false);
                setHurtBottom(false, null, 0, 0.0f);

			setStateAni (ANI_FALLDOWN);
                break;
        }
    }

    //==========================================
    // check하는 함수들
    //==========================================
    public virtual bool checkHero()
    {
        // Finds the nearest hero strictly to the left within charinfo.AttackRange. range shrinks
        // to each accepted gap, so a later hero must be closer to replace the current one.
        // Example: an NPC at x 5 with range 2 and heroes at 4 then 3.5; the first gives gap 1, the
        // second's gap of 1.5 exceeds 1, so targetHero is 0.
        bool findHero = false;
        targetHero = -1;
        float range = charinfo.AttackRange;
        float myX = trans.position.x;
        float gap = 0;

        for (int i = 0; i < heroList.Length; i++)
        {
            gap = myX - heroList[i].transform.position.x;

            if (heroList[i].attackAvailable() && gap > 0.0f && gap <= range)
            {
                findHero = true;
                range = gap;

                targetHero = i;
            }
        }

        return findHero;
    }

    // attack reset
    public void checkAttackTime()
    {
        // Once attackFlag is true the timer stops advancing, until setState(STATE_MOVE_LEFT)
        // clears the flag and resets attackTime.
        if (!attackFlag)
        {

            if (attackTime < charinfo.AttackSpeed)
            {
                attackTime += Time.deltaTime;
            }
            else
            {
                attackTime = 0.0f;
                attackFlag = true;
            }
        }
    }

    public void checkFindHeroTime()
    {
        if (!findHeroFlag)
        {
            if (findHeroTime < findHeroTimeMax)
            {
                findHeroTime += Time.deltaTime;
            }
            else
            {
                findHeroTime = 0.0f;
                findHeroFlag = true;
            }
        }
    }

    // bottom
    public void checkHurtBottom()
    {
        // A tick fires whenever hurtBottomNum has not passed the elapsed time and fewer than three
        // ticks have been dealt, so at about 0 s, 1 s and 2 s. Each tick calls setHurt with
        // division 3, so together the three ticks equal one undivided hit.
        if (hurtBottomFlag)
        {
            if (hurtBottomTime >= hurtBottomTimeMax)
            {
                setHurtBottom(false, null, 0, 0.0f);
                return;
            }

            hurtBottomTime += Time.deltaTime;

            if (hurtBottomNum <= hurtBottomTime && hurtBottomNum < hurtBottomTimeMax)
            {
                hurtBottomNum += 1;
                setHurt(attackerLevel, hurtBottomValue, hurtBottomTimeMax);
            }

            // The effect also ends early when the bullet leaves STATE_FIRE or when the NPC's x
            // lies strictly between the bullet's AttacRangeFront and AttacRangeBack.
            if (bulletBottom != null)
            {
                if (bulletBottom.getState() != BulletHeroController.STATE_FIRE ||
                    trans.position.x > bulletBottom.AttacRangeFront && trans.position.x < bulletBottom.AttacRangeBack)
                {
                    setHurtBottom(false, null, 0, 0.0f);
                }
            }
        }
    }

    public void checkHurtPoison()
    {
        if (hurtPoisonFlag)
        {
            if (hurtPoisonTime >= hurtPoisonTimeMax)
            {
                setHurtPoison(false);
                return;
            }

            // Elapsed time is clamped to the maximum. Ticks fire while hurtPoisonNum is below the
            // elapsed time, at about 0 s, 1 s and 2 s, and the following frame sees the maximum
            // reached and ends the effect.
            hurtPoisonTime += Time.deltaTime;

            if (hurtPoisonTime >= hurtPoisonTimeMax)
            {
                hurtPoisonTime = hurtPoisonTimeMax;
            }
            if (hurtPoisonNum < hurtPoisonTime)
            {
                hurtPoisonNum += 1;
                Util.print(className, "hurtPoisionNum:" + hurtPoisonNum);

                setHurt(attackerLevel, hurtPoisonValue, hurtPoisonTimeMax);
            }
        }
    }

    //==================
    // hurt move
    //==================
    public virtual void checkHurt()
    {
        // Pushes the NPC right until exactly hurtDistanceMax has been covered. Example: max 0.02,
        // speed 1 and 0.016 s frames; the first frame moves 0.016, the second would reach 0.032,
        // so it moves only the remaining 0.004 and ends the knockback.
        if (stateHurt == HURT_START)
        {
            hurtDistanceCurrent = hurtSpeed * Time.deltaTime;

            if (hurtDistanceCurrent.x >= hurtDistanceMax)
            {
                trans.position += new Vector3(hurtDistanceMax, 0.0f, 0.0f);
                setStateHurt(HURT_END);
            }
            else if (hurtDistance + hurtDistanceCurrent.x >= hurtDistanceMax)
            {
                trans.position += new Vector3(hurtDistanceMax - hurtDistance, 0.0f, 0.0f);
                setStateHurt(HURT_END);
            }
            else
            {
                trans.position += hurtDistanceCurrent;
                hurtDistance += hurtDistanceCurrent.x;

                if (hurtDistance >= hurtDistanceMax)
                {
                    setStateHurt(HURT_END);
                }
            }
        }
    }

    // active check
    public bool attackAvailable()
    {
        bool available = true;

        // An NPC counts as a valid target only while it is active and not dying; CharAbuController
        // checks this before it targets or fires at one.
        if (!gameObject.active || state == STATE_DIE)
        {
            available = false;
        }

        return available;
    }

    public override int getStateAni()
    {
        return stateAni;
    }

    public override void setStateAni(int indexStateAni)
    {
        setStateAni(indexStateAni, 1);
    }

    public override void setStateAni(int indexStateAni, float playTime)
    {
        // Inactive NPCs skip animation changes entirely, so no completion coroutine is started for
        // them.
        if (!gameObject.active)
        {
            return;
        }
        stateAni = indexStateAni;

        // playTime is the clip speed; the single-argument overload plays at normal speed.
        aniObj.animation[aniList[stateAni]].speed = playTime;

        switch (stateAni)
        {
            case ANI_WALK:
                aniObj.animation.wrapMode = WrapMode.Loop;
                aniObj.animation.CrossFade(aniList[stateAni]);

                break;

            case ANI_ATTACK:
                aniObj.animation.wrapMode = WrapMode.Once;
                aniObj.animation.CrossFade(aniList[stateAni]);

                // The coroutine captures the state at this moment, so if the state has changed by
                // the time the clip ends, completeAni does not send the NPC back to walking.
                StartCoroutine(completeAni(state, aniObj.animation[aniList[stateAni]].length));

                break;

            case ANI_FALLDOWN:
                soundManager.playEffect(58);

                aniObj.animation.wrapMode = WrapMode.Once;
                aniObj.animation.CrossFade(aniList[stateAni]);

                // In STATE_HURT the wait is 0.5 s longer than the clip, which keeps the drift
                // going briefly after the fall.
                StartCoroutine(completeAni(state,
                    aniObj.animation[aniList[stateAni]].length + ((state == STATE_HURT) ? 0.5f : 0.0f)));

                break;
        }
    }

    public virtual IEnumerator completeAni(int indexState, float aniTime)
    {
        yield return new WaitForSeconds(aniTime);

        switch (indexState)
        {
            case STATE_ATTACK:
                // Only an attack still in progress returns to walking, so a hurt or death that
                // interrupted it is not overridden.
                if (indexState == state)
                {
                    setState(STATE_MOVE_LEFT);
                }
                break;

            case STATE_HURT:
                hurtMoveFlag = false;
                break;
            case STATE_DIE:
                // A normal death reaches dieprocess here, after the fall-down clip; an NPC killed
                // while hurt reaches it through updateMoveHurt instead.
                dieprocess();
                break;
        }
    }

    public void dieprocess()
    {
        // Rewards come from the NPC's reward group. A star reward from cockroach type 0 drops a
        // single star, while other cockroach types spawn info.Count egg particles instead. Other
        // NPCs drop info.Count stars, with a sound only when the count is positive.
        RewardInfo info = GameDataManager.getReward(charinfo.Rw_group);
        int itemID = GameDataManager.getItemID(info.Item);

        switch (itemID)
        {
            case GameDataManager.ITEM_STAR:
                if (npcID==GameDataManager.NPC_COCKROACH)
                {
                    if (typeID == 0)
                    {
                        soundManager.playEffect(17);
                        itemManager.createItem(GameDataManager.ITEM_STAR, 1, trans.position);
                    }
                    else
                    {
                        for (int j = 0; j < info.Count; j++)
                        {
                            particleManager.createParticle(GameDataManager.PARTICLE_ROACH_EGG, gameObject);
                        }
                    }
                }
                else
                {
                    if (info.Count > 0)
                    {
                        soundManager.playEffect(17);
                    }
                    itemManager.createItem(GameDataManager.ITEM_STAR, info.Count, trans.position);
                }
                break;
            case GameDataManager.ITEM_COIN:
                itemManager.createItem(GameDataManager.ITEM_COIN, info.Count, trans.position);
                break;
        }

        // add exp
        heroController.addExpValue(levelInfo.Rw_exp);

        // Experience goes to the heroes before the NPC is handed back to EnemyManager along with
        // its line.
        enemyManager.deleteNpc(lineID, trans);
    }

    public bool getHurtBottom()
    {
        return hurtBottomFlag;
    }

    public bool setHurtBottom(bool flag, BulletHeroController bullet)
    {
        return setHurtBottom(flag, bullet, 0, 0.0f);
    }

    public bool setHurtBottom(bool flag, BulletHeroController bullet, int alevel, float hurtValue)
    {
        // Returns true only when a new effect starts. While one is active a second start is
        // ignored, so the timer and damage are not refreshed; clearing resets every field.
        bool flagValue = false;
        if (flag)
        {
            if (hurtBottomFlag)
            {
                flagValue = false;
            }
            else
            {
                flagValue = true;
                bulletBottom = bullet;
                hurtBottomNum = 0;
                hurtBottomTime = 0.0f;
                hurtBottomValue = hurtValue;
                attackerLevel = alevel;
                hurtBottomFlag = true;
            }
        }
        else
        {
            hurtBottomFlag = flag;
            hurtBottomTime = 0.0f;
            hurtBottomNum = 0;
            hurtBottomValue = 0.0f;
            attackerLevel = 0;
            bulletBottom = null;
        }
        return flagValue;
    }

	public virtual void setFeedUpHp(float feedPower)
	{
	}
	
	public virtual void setHurt(int alevel, float hurtValue, float division)
    {
        setHurt(alevel, hurtValue, division, 0.02f);
    }

    public virtual void setHurt(int alevel, float hurtValue, float division, float backOffDistance)
    {
        if (state == STATE_DIE)
        {
            // state is die.. disable attack
            return;
        }
        attackerLevel = alevel;

        // Damage is split by division, which the damage-over-time ticks set to 3. The number
        // particle shows at most the remaining hp, and only for damage of at least 1. Example:
        // damage 30 against hp 20 shows -20 and leaves hp at 0.
        float damage = Util.getDamage(attackerLevel, hurtValue, levelInfo.Dp, levelInfo.Hp) / division;

        if (damage >= 1.0f)
        {
            particleManager.createParticle(GameDataManager.PARTICLE_NUMBER, topObj, (damage > hp) ? -(int)hp : -(int)damage);
        }

        if (visibleHpText)
        {
            damageText.text = damage.ToString();
            damageText.Commit();
        }

        hp -= damage;

        if (hp <= 0)
        {
            hp = 0;
            // A hit that empties hp during STATE_HURT leaves the NPC hurt; updateMoveHurt then
            // calls dieprocess when the drift timer runs out.
            if (state == STATE_HURT)
            {
                refreshHpBar();
                return;
            }
            setState(STATE_DIE);
        }
        else if (stateHurt == HURT_NONE)
        {
            // Knockback starts only when none is running, with backOffDistance as its total
            // distance (0.02 from the three-argument overload).
            setStateHurt(HURT_START, backOffDistance);
        }

        refreshHpBar();
    }

    /// <summary>
    /// Same as the four-argument version, but without the division and without starting a
    /// knockback.
    /// </summary>
    public virtual void setHurt(int alevel, float hurtValue)
    {
        if (state == STATE_DIE)
        {
            // state is die.. disable attack
            return;
        }
        attackerLevel = alevel;

        float damage = Util.getDamage(attackerLevel, hurtValue, levelInfo.Dp, levelInfo.Hp);
        if (damage >= 1.0f)
        {
            particleManager.createParticle(GameDataManager.PARTICLE_NUMBER, topObj, (damage > hp) ? -(int)hp : -(int)damage);
        }

        if (visibleHpText)
        {
            damageText.text = damage.ToString();
            damageText.Commit();
        }

        hp -= damage;

        if (hp <= 0)
        {
            hp = 0;
            if (state == STATE_HURT)
            {
                refreshHpBar();
                return;
            }
            setState(STATE_DIE);
        }

        refreshHpBar();
    }

    public void setHurtPoison(bool flag, int alevel, float hurtValue)
    {
        // Each call restarts the poison, resetting its tick count and timer even when it is
        // already running. The attacker level and damage are stored after the flag is set.
        soundManager.playEffect(37);

        setHurtPoison(flag);

        attackerLevel = alevel;
        hurtPoisonValue = hurtValue;
    }

    protected void setHurtPoison(bool flag)
    {
        // Also used to clear poison. The counters reset either way, and the particle is shown or
        // hidden to match the flag.
        hurtPoisonFlag = flag;

        hurtPoisonNum = 0;
        hurtPoisonTime = 0.0f;
        getParticleTotoPoison();

        if (hurtPoisonFlag)
        {
            if (!particle_toto_poison.active)
            {
                particle_toto_poison.SetActiveRecursively(true);
            }
        }
        else
        {
            if (particle_toto_poison.active)
            {
                particle_toto_poison.SetActiveRecursively(false);
            }
        }
    }

    public virtual void refreshHpBar()
    {
        if (hpbar == null)
        {
            genHpbar();
        }

        // The bar width is hp / hpMax, capped at 1 when hp is above hpMax; for example, hp 30 of
        // 120 gives an x scale of 0.25.
        if(hp>hpMax)
        {
            hpbar.transform.localScale = new Vector3(1.0f, hpbar.transform.localScale.y, hpbar.transform.localScale.z);
        }
        else
        {
            hpbar.transform.localScale = new Vector3(hp / hpMax, hpbar.transform.localScale.y, hpbar.transform.localScale.z);
        }
            
        if (visibleHpText)
        {
            hpText.text = hp + "/" + hpMax + "/" + attackPower + "/" + defensePower;
            hpText.Commit();

            if (hpbar.transform.position != hpText.transform.position)
            {
                hpText.transform.position = hpbar.transform.position + new Vector3(0.0f, 0.06f, 0.0f);
            }
        }
    }

    public int getStateHurt()
    {
        return stateHurt;
    }

    public virtual void setStateHurt(int index)
    {
        setStateHurt(index, 0.04f);
    }

    public virtual void setStateHurt(int index, float maxDistance)
    {
        // HURT_START stores the knockback distance and tints every skinned renderer red. HURT_END
        // restores the colours cached in StartHero and returns straight to HURT_NONE, ignoring
        // maxDistance.
        stateHurt = index;

        switch (stateHurt)
        {
            case HURT_NONE:
                break;

            case HURT_START:
                hurtDistance = 0.0f;
                hurtDistanceMax = maxDistance;

                if (skinnedMeshRenderer != null)
                {
                    if (skinnedMeshRenderer.Length > 0)
                    {
                        for (int i = 0; i < skinnedMeshRenderer.Length; i++)
                        {
                            skinnedMeshRenderer[i].material.color = hurtColor;
                        }
                    }
                }

                break;

            case HURT_END:
                if (skinnedMeshRenderer != null)
                {
                    if (skinnedMeshRenderer.Length > 0)
                    {
                        for (int i = 0; i < skinnedMeshRenderer.Length; i++)
                        {
                            skinnedMeshRenderer[i].material.color = skinColor[i];
                        }
                    }
                }

                stateHurt = HURT_NONE;

                break;
        }
    }

    public virtual int getNpcLevel()
    {
        return levelInfo.Level;
    }
    
    public virtual void fireBullet()
    {
    }

    public virtual void fireBullet2()
    {
    }

    public virtual void moveStepLeft()
    {
    }

    public virtual void moveStepRight()
    {
    }

    public virtual void eventMovePause()
    {
        // Pausing stops only the leftward walk in updateMoveLeft; hero scans, attacks and
        // despawning at limitedPosit still happen.
        if (!movePauseFlag)
        {
            movePauseFlag = true;
        }
    }

    public virtual void eventMoveRestart()
    {
        if (movePauseFlag)
        {
            movePauseFlag = false;
        }
    }
}
