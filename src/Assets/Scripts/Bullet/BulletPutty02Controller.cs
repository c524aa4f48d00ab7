/*
 * A homing hero projectile with id 17 whose visible child is scaled by Type, from 5 at type 0 to
 * 7.5 at type 5. In state 2, while the target is active and its npcController allows attacks, it
 * moves toward the target in x and y at 1.5 units per second, spinning the child. On reaching the
 * target's x, it snaps onto it, plays sound 50, applies setHurt and ends. If the target stops
 * qualifying, it ends with no hit. setState creates a launch particle on state 1 and a PUTTY02
 * hurt particle on state 4, then calls the base.
 */
using UnityEngine;

public class BulletPutty02Controller : BulletHeroController {
    #region const
    private const string className = "BulletPutty02Controller";
    #endregion

    public GameObject bulletObj;


    private Vector3 moveDistance;
    private float speedX;
    private Vector3 rotateSpeed = new Vector3(0f, 0f, -720f);
    private Vector3 direction;

    /// <summary>
    /// The setter rescales bulletObj, so that reference must be set before Type is assigned. Types
    /// other than 0 to 5 are stored without changing the scale.
    /// </summary>
    public override int Type {
        get {
            return type;
        }
        set {
            type = value;
            switch (type) {
            case 0:
                bulletObj.transform.localScale = new Vector3(5f, 5f, 5f);
                break;
            case 1:
                bulletObj.transform.localScale = new Vector3(5.5f, 5.5f, 5.5f);
                break;
            case 2:
                bulletObj.transform.localScale = new Vector3(6f, 6f, 6f);
                break;
            case 3:
                bulletObj.transform.localScale = new Vector3(6.5f, 6.5f, 6.5f);
                break;
            case 4:
                bulletObj.transform.localScale = new Vector3(7f, 7f, 7f);
                break;
            case 5:
                bulletObj.transform.localScale = new Vector3(7.5f, 7.5f, 7.5f);
                break;
            }
        }
    }

    #region default

    // Use this for initialization
    void Start () {
        bulletID = 17;
        attackRange = GameDataManager.getFriendInfo(10).AttackRange;
        moveSpeed = new Vector3(1.5f, 0f, 0f);
        StartBullet();
    }

    override public void setInfo(int typeValue, Vector3 startPosit, GameObject targetObjectValue, int attackerLevelV, float attackPowerValue, float front, float back) {
        base.setInfo(typeValue, startPosit, targetObjectValue, attackerLevelV, attackPowerValue, front, back);
        // speedX is what the homing step uses; the moveSpeed assigned in Start is not read here.
        speedX = 1.5f;
    }

    // Update is called once per frame
    void Update () {
    }

    void LateUpdate () {
        switch (state) {
        case 1:
            break;
        case 2:
            if (targetObject != null && targetObject.active && npcController != null && npcController.attackAvailable()) {
                // Using this bullet's own z in the target point keeps the bullet on its layer. The
                // normalized direction makes each step speedX × deltaTime long, for example 1.5 ×
                // 0.02 = 0.03.
                direction = (new Vector3(targetObject.transform.position.x, targetObject.transform.position.y, trans.position.z) - trans.position).normalized;
                moveDistance = direction * speedX * Time.deltaTime;
                trans.position += moveDistance;
                bulletObj.transform.Rotate(rotateSpeed * Time.deltaTime);

                // The hit test checks x alone, so being level with or past the target in x is a
                // hit regardless of y.
                if (targetObject.transform.position.x - trans.position.x <= 0f) { //부딪침.
                    trans.position = targetObject.transform.position;
                    if (npcController != null) {
                        soundManager.playEffect(50);
                        npcController.setHurt(attackerLevel, attackPower, 1f);
                    }
                    setState(STATE_END);	
                }
            } else {
                // Any failed condition ends the bullet immediately, without sound or damage.
                setState(STATE_END);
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
            break;
        case 1:
            particleManager.createParticle(GameDataManager.PARTICLE_PUTTY_SHOT, gameObject);
            break;
        case 4:
            if (targetObject != null) {
                // type goes to the particle call, and the particle's anchor is the target when one
                // is still referenced, otherwise this bullet.
                particleManager.createParticle(GameDataManager.PARTICLE_PUTTY02_HURT, targetObject, type);
            } else {
                particleManager.createParticle(GameDataManager.PARTICLE_PUTTY02_HURT, gameObject, type);
            }
            break;
        }

        base.setState(indexState);
    }
    #endregion

}
