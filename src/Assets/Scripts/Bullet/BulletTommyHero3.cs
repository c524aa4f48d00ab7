/*
 * Runs the same stationary spinning attack as the controller above: one burst of damage on state
 * 1, then masks open while bullet01Obj spins for attackTimeMax seconds, then close. Here the id is
 * 9 and setHurt gets a third argument of 5 instead of 1.6f. LateUpdate moves the masks each frame
 * and calls setState to advance. setState positions the pieces for states 1 and 3 and then always
 * forwards to the base class.
 */
using UnityEngine;

public class BulletTommyHero3 : BulletHeroController
{
    private const string className = "BulletTommyHero3";
    /// <summary>
    /// Opening gap per mask in world units, and also the third argument of getTargetNpcList.
    /// </summary>
    private const float maskDistance = 0.3f;
    /// <summary>
    /// Length in seconds of the spinning phase measured by attackTime.
    /// </summary>
    private const float attackTimeMax = 0.8f;

    private Vector3 rotateSpeed= new Vector3(0f, 0f, 720);
    /// <summary>
    /// Masks move at 1 unit/s, so fully opening the 0.3 gap takes roughly 0.3 s.
    /// </summary>
    private Vector3 maskMoveSpeed = new Vector3(0, 1, 0);
    private Vector3 moveDistance;

    public	GameObject			bulletObj;
    public	GameObject			bullet01Obj;

    public	GameObject			maskUp;
    public	GameObject			maskDown;

    private	Vector3				basePosit;
    private	float				attackTime;
    private	Vector3				baseBulletObj;
    // Use this for initialization
    void Start () {
        baseBulletObj = bulletObj.transform.position;
        basePosit = trans.position;
        bulletID = 9;
        getRange();
        moveSpeed = new Vector3(1.8f, 0, 0);
        StartBullet();
    }

    void getRange()
    {
        // Reads the values only while attackRange is zero or negative; a positive range already on
        // the bullet is left alone.
        if (attackRange <= 0)
        {
            attackRange = GameDataManager.getTommyInfo(5).AttackRange;
            attackArea = GameDataManager.getFriendInfo(5).AttackArea;
            Util.print(className, "getRange:::" + attackRange);
        }
    }
    
    // Update is called once per frame
    void Update () {
    }

    void LateUpdate()
    {
        switch (state) {
        case 1:								//star
            break;
        case 2:
            // Opening: each mask keeps moving away from bulletObj until the gap reaches
            // maskDistance, which allows up to one frame of overshoot.
            if(maskUp.transform.position.y-bulletObj.transform.position.y<maskDistance)
            {
                maskUp.transform.position+=(maskMoveSpeed*Time.deltaTime);
            }
            if(bulletObj.transform.position.y-maskDown.transform.position.y<maskDistance)
            {
                maskDown.transform.position-=(maskMoveSpeed*Time.deltaTime);
            }
            // Once attackTime reaches 0.8 s the spin stops and the state becomes STATE_COMPLETE;
            // until then each frame adds time and rotation.
            if(attackTime>=attackTimeMax)
            {
                setState(STATE_COMPLETE);
            }
            else
            {
                attackTime+=Time.deltaTime;
                bullet01Obj.transform.Rotate(rotateSpeed*Time.deltaTime);
            }
            break;
        case 3:
            // Closing: once the upper mask is level with bulletObj or below it, both masks snap
            // onto bulletObj, and only this branch calls STATE_END.
            if(maskUp.transform.position.y-bulletObj.transform.position.y>0)
            {
                maskUp.transform.position-=(maskMoveSpeed*Time.deltaTime);
            }
            else
            {
                maskUp.transform.position=bulletObj.transform.position;
                setState(STATE_END);
            }

            if(bulletObj.transform.position.y-maskDown.transform.position.y>0)
            {
                maskDown.transform.position+=(maskMoveSpeed*Time.deltaTime);
            }
            else
            {
                maskDown.transform.position=bulletObj.transform.position;
            }
            break;
        case 4:						//remove
            break;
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
                attackTime=0;
                bulletObj.transform.position=trans.position;
                // Subtracting (-0.3,0,0) moves each mask 0.3 units right of trans at the same
                // height.
                maskUp.transform.position=trans.position-(new Vector3(-0.3f,0,0));
                maskDown.transform.position=trans.position-(new Vector3(-0.3f,0,0));
                getRange();
                // Every npc in the returned list is hurt once, immediately; a null or empty result
                // deals no damage.
                GameObject[] npcList=enemyManager.getTargetNpcList(trans.position.x,attackRange,maskDistance);
                if(npcList!=null && npcList.Length>0)
                {
                    Util.print(className,"npcList cont:::"+npcList.Length);
                    CharNpcController npcController;
                    for(int i=0;i<npcList.Length;i++)
                    {
                        npcController=npcList[i].GetComponent<CharNpcController>();
                        if(npcController!=null)
                        {
                            // The third setHurt argument is 5 for this bullet.
                            npcController.setHurt(attackerLevel,attackPower,5);
                            particleManager.createParticle(GameDataManager.PARTICLE_HERO_HURT,npcController.Front);
                        }
                    }
                }

                break;
            case 3:
                // The masks are placed 0.1 above and below bulletObj and 0.3 left of it, giving a
                // short close of about 0.1 s.
                maskUp.transform.position=bulletObj.transform.position+(new Vector3(-0.3f,0.1f,0));
                maskDown.transform.position=bulletObj.transform.position+(new Vector3(-0.3f,-0.1f,0));
                break;
            case 4:
                break;
        }

        // Runs for every state, after the local positioning and damage.
        base.setState(indexState);
    }
}
