/*
 * Flies a spinning star bullet along +x at 1.8 units per second and works on a poll-and-hit
 * scheme. With no target, checkNpc asks the enemy manager every 0.05 s for an npc within the
 * remaining range. Once a target is held, the bullet hurts it when its x reaches the npc's Front,
 * plays sound 49, and ends. A target whose getState() is 3 is released, and the bullet ends by
 * itself after travelling attackRange. setState adds shot and impact particles, then forwards to
 * the base class.
 */
using UnityEngine;

public class BulletTommyStarController : BulletHeroController
{
    const string className = "BulletTommyStarController";
    public tk2dSprite starSprite;
    public tk2dSpriteAnimator ani;
    private Vector3 rotateSpeed= new Vector3(0f, 0f, 720);
    private Vector3 moveDistance;

    // Use this for initialization
    void Start () {
        // A shorter polling interval than the robot bullet's 0.1 s, so targets are found sooner.
        checkTimeMax=0.05f;
        bulletID = 0;
        attackRange = GameDataManager.getTommyInfo(0).AttackRange;
        Util.print(className,"attackRange:::"+attackRange);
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
            // The negated speed spins the sprite 720 degrees per second in the opposite sense to
            // rotateSpeed.
            starSprite.transform.Rotate (-rotateSpeed *Time.deltaTime);
            if(targetObject!=null && targetObject.active)
            {
                // Releasing the target here lets the range branch take over next frame, so the
                // star keeps flying and can pick a new target.
                if(npcController!=null && npcController.getState()!=3)
                {			//고양이가 살아있을때만 데미지를 준다..
                    // Contact is the bullet's x reaching the npc's Front x; y is not compared.
                    if(trans.position.x >= npcController.Front.transform.position.x)
                    {
                        if(npcController!=null)
                        {
                            soundManager.playEffect(49);
                            npcController.setHurt(attackerLevel,attackPower,1f);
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
                // Distance flown is recomputed from startposit rather than read from the
                // accumulated moveRange.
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
        // Inherited per-frame processing runs after every state, including the idle ones.
        LateUpdateBullet();
    }

    public override void checkNpc ()
    {
        // checkTime collects frame time until it reaches 0.05 s; only then does a query run and
        // the counter reset to zero.
        if(checkTime>=checkTimeMax)
        {
            checkTime = 0;
            // This local moveRange is the distance from startposit and hides the inherited field
            // of the same name. Its value shrinks the search: for example, a range of 4 with 1.5
            // flown searches 2.5 ahead.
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
            case 1:
                particleManager.createParticle (GameDataManager.PARTICLE_TOMMY_STAR_SHOT, gameObject); 
                break;
            case 4:
                // The impact particle goes to the npc's Front when both target fields are set,
                // otherwise to the bullet's own position.
                if(targetObject!=null && npcController!=null)
                {
                    particleManager.createParticle (GameDataManager.PARTICLE_TOMMY_STAR, npcController.Front); 
                }
                else
                {
                    particleManager.createParticle (GameDataManager.PARTICLE_TOMMY_STAR, gameObject); 
                }
                break;
        }
        base.setState(indexState);
    }
}
