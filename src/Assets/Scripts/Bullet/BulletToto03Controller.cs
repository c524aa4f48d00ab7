/*
 * Moves a poison bullet slowly along +x, using id 15 and its range from friend entry 11, with Type
 * choosing one of six sprite sizes. LateUpdate advances it at 0.5 units per second. It strikes
 * when it reaches a target that is active and for which attackAvailable() is true; otherwise it
 * keeps flying until attackRange is used up, polling checkNpc for a new target in the meantime. A
 * strike plays sound 37, calls setHurtPoison, and ends the bullet through setState.
 */
using UnityEngine;

public class BulletToto03Controller : BulletHeroController
{
    const string className = "BulletToto03Controller";
    private tk2dSprite bulletSprite;
    private Vector3 moveDistance;
    /// <summary>
    /// Type scales the sprite linearly with the value: type 3, for example, gives 0.3 + 3 × 0.05 =
    /// 0.45. Values outside 0 to 5 change nothing.
    /// </summary>
    public override int Type {
        get {
            return type;
        }
        set {
            type = value;
            // The sprite reference is filled on first use.
            getSprite();
            switch (type) {
                case 0:
                    bulletSprite.scale=new Vector3(0.3f,0.3f,0.3f);
                    break;
                case 1:
                    bulletSprite.scale=new Vector3(0.35f,0.35f,0.35f);
                    break;
                case 2:
                    bulletSprite.scale=new Vector3(0.4f,0.4f,0.4f);
                    break;
                case 3:
                    bulletSprite.scale=new Vector3(0.45f,0.45f,0.45f);
                    break;
                case 4:
                    bulletSprite.scale=new Vector3(0.5f,0.5f,0.5f);
                    break;
                case 5:
                    bulletSprite.scale=new Vector3(0.55f,0.55f,0.55f);
                    break;
                default:
                    break;
            }
        }
    }

    private void getSprite()
    {
        if (bulletSprite ==null) {
            bulletSprite=gameObject.GetComponent<tk2dSprite> ();
        }
    }

    // Use this for initialization
    void Start () {
        bulletID = 15;
        // Friend entry 11 supplies the range; the polling interval stays at whatever the base
        // class holds.
        attackRange = GameDataManager.getFriendInfo(11).AttackRange;
        moveSpeed = new Vector3(0.5f, 0, 0);

        StartBullet();
    }

    // Update is called once per frame
    void Update () {
    }

    void LateUpdate()
    {
        switch (state) {
            case 1:								//star
                break;
            case 2:		//attack
                moveDistance = moveSpeed * Time.deltaTime;
                trans.position += moveDistance;
                // The strike path needs every check to hold; if the npc is not attackable yet, the
                // bullet keeps flying and counting range.
                if(targetObject!=null && targetObject.active && npcController !=null && npcController.attackAvailable())
                {
                    if(trans.position.x >= targetObject.transform.position.x)
                    {
                        if(npcController!=null)
                        {
                            soundManager.playEffect(37);
                            // Poisoning happens just before STATE_END, so each bullet affects at
                            // most one npc.
                            npcController.setHurtPoison(true,attackerLevel,attackPower);
                        }
                        setState(STATE_END);
                    }
                }
                else
                {
                    moveRange+=moveDistance.x;
                    // Range is measured as x travelled from startposit, not as time spent.
                    if(trans.position.x-startposit.x >= attackRange)
                    {
                        setState(STATE_END);
                    }
                    else
                    {
                        checkNpc();
                    }
                }
                break;
            case 3:	break;
            case 4:						//remove
                break;
        }
    }

    public override void checkNpc ()
    {
        if(checkTime>=checkTimeMax)
        {
            checkTime = 0;
            // The search covers only the range left. For example, a range of 3 with 0.5 flown
            // searches 2.5 ahead; a null result clears targetObject.
            float moveRange=trans.position.x-startposit.x;
            targetObject=enemyManager.getTargetNpc(trans.position.x,attackRange-moveRange);
            if(targetObject!=null)
                npcController = targetObject.GetComponent<CharNpcController>();
        }
        else
        {
            checkTime += Time.deltaTime;
        }
    }
    //----------------------------------------------------------------------
    //
    //
    //		s e t S t a t e
    //
    //
    //---------------------------------------------------------------------
    public override void setState(int indexState) {

        switch (indexState) {
            case 0:
                break;
            case 4:
                break;

        }

        // The override adds no per-state behaviour, and the base class handles every state.
        base.setState(indexState);
    }
}
