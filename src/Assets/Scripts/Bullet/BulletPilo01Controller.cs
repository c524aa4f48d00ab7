/*
 * A hero projectile that moves right at 1.5 units per second. While its target exists and is
 * active, it ends on reaching the target's x, first putting npcController into STATE_HURT. Without
 * such a target, it ends after travelling attackRange along x. setState adds a shot particle on
 * state 0 and a hit particle on state 4 before the base setState runs.
 */
using UnityEngine;

public class BulletPilo01Controller : BulletHeroController {
    #region const
    private const string className = "BulletPilo01Controller";
    #endregion

    private Vector3 moveDistance;

    #region default

    // Use this for initialization
    void Start () {
        bulletID = 2;
        attackRange = GameDataManager.getFriendInfo(0).AttackRange;
        moveSpeed = new Vector3(1.5f, 0f, 0f);
        StartBullet();
    }
            
    // Update is called once per frame
    void Update () {
    }

    void LateUpdate () {
        switch (state) {
        case 1:
            break;
        case 2:
            moveDistance = moveSpeed * Time.deltaTime;
            trans.position += moveDistance;

            if (targetObject != null && targetObject.active) {
                if (trans.position.x >= targetObject.transform.position.x) {
                    if (npcController != null) {
                        npcController.setState (CharNpcController.STATE_HURT);
                    }
                    setState (STATE_END);
                }
            } else {
                // moveRange grows only in the no-target branch. For example, attackRange 3 at 1.5
                // units per second ends after about 2 seconds.
                moveRange += moveDistance.x;
                if (moveRange >= attackRange) {
                    setState (STATE_END);
                }
            }
            break;
        case 3:
            break;
        case 4:
            break;
        }
    }
    #endregion

    #region public   
    override public void setState(int indexState) {
        switch (indexState) {
        case 0:
            particleManager.createParticle(GameDataManager.PARTICLE_TOMMY_STAR_SHOT, gameObject);
            break;
        case 4:
            // The hit particle goes on the target if one is still referenced, and otherwise on the
            // bullet.
            if (targetObject != null) {
                particleManager.createParticle(GameDataManager.PARTICLE_TOTO_01, targetObject);
            } else {
                particleManager.createParticle(GameDataManager.PARTICLE_TOTO_01, gameObject);
            }
            break;
        }
        base.setState(indexState);
    }
    #endregion
}
