/*
 * Flies a straight bullet along +x, carrying its target in the inherited targetObject and
 * npcController fields. While the bullet has no usable target, checkNpc polls the enemy manager
 * every checkTimeMax seconds, searching only the distance still left in attackRange. With a
 * target, the bullet hurts it as soon as its x reaches the npc's Front and then ends. With no
 * target, it ends on its own after travelling attackRange. setState adds the play and shot effects
 * on start and the hit effect on removal, then forwards to the base class.
 */
using UnityEngine;

public class BulletTommyRobotController : BulletHeroController
{
    public tk2dSpriteAnimator aniSprite;
    private const string className = "BulletTommyRobotController";
    private Vector3 rotateSpeed= new Vector3(0f, 0f, 720);
    private Vector3 moveDistance;

    // Use this for initialization
    void Start () {
        // Target queries run at most every 0.1 s rather than every frame.
        checkTimeMax=0.1f;
        bulletID = 10;
        attackRange = GameDataManager.getTommyInfo(4).AttackRange;
        Util.print(className,"attackRange:::"+attackRange);
        // 1.8 units per second along x; multiplied by Time.deltaTime in LateUpdate.
        moveSpeed = new Vector3(1.8f, 0, 0);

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
            if(targetObject!=null && targetObject.active)
            {
                // An npc whose getState() is 3 is dropped; clearing both fields below sends the
                // next frame back to range tracking and retargeting.
                if(npcController!=null && npcController.getState()!=3)
                {			//고양이가 살아있을때만 데미지를 준다..
                    // The hit is tested against the npc's Front object rather than its root, so
                    // damage lands when the bullet reaches that point.
                    if(trans.position.x >= npcController.Front.transform.position.x)
                    {
                        if(npcController!=null)
                        {
                            npcController.setHurt(attackerLevel,attackPower,1f,0.01f);
                        }
                        setState(STATE_END);
                    }
                }
                else
                {
                    targetObject=null;
                    npcController=null;
                }
            }
            else
            {
                moveRange+=moveDistance.x;
                // Travel is measured from startposit. For example, with an attackRange of 3 the
                // bullet ends once it is 3 units right of where it started.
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
        // Runs every frame after the state switch, whatever the state.
        LateUpdateBullet();
    }

    public override void checkNpc ()
    {
        if(checkTime>=checkTimeMax)
        {
            checkTime = 0;
            // The search length is the range still left. For example, a range of 3 with 1.2 units
            // already flown searches 1.8 ahead. A null result leaves npcController unchanged but
            // targetObject null.
            targetObject=enemyManager.getTargetNpc(trans.position.x,attackRange-(trans.position.x-startposit.x));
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
            case 1:
                aniSprite.Play();
                particleManager.createParticle(GameDataManager.PARTICLE_ROBOT_SHOT, aniSprite.gameObject);
                break;
            case 4:
                // The hit effect appears on the npc's Front when a target is held, otherwise at
                // the bullet itself.
                if (targetObject != null && npcController != null) {
                    particleManager.createParticle(GameDataManager.PARTICLE_ROBOT_HURT, npcController.Front);
                } else {
                    particleManager.createParticle(GameDataManager.PARTICLE_ROBOT_HURT, gameObject);
                }
                break;
        }

        base.setState(indexState);
    }
}
