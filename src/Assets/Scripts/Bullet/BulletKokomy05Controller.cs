/*
 * A hero bullet that plays two side animations from its start point and waits 0.3 s. For another
 * 0.3 s it slides the left one left and the right one right, each stopping once it is
 * attackAreaFront away from the bullet's x. On state 4 it deletes itself and spawns bullet 24 at
 * its own position with its level, power and area. setInfo places both animators at the start
 * point, and setState resets playTime for each of the two timed phases.
 */
using UnityEngine;

public class BulletKokomy05Controller : BulletHeroController {
    #region const
    private const string className = "BulletKokomy05Controller";
    private const float playTimeMax = 0.3f;
    #endregion

    public tk2dSpriteAnimator anileft;
    public tk2dSpriteAnimator aniright;

    private Vector3 rotateSpeed = new Vector3(0f, 720f, 0f);

    private Vector3 targetPosit;

    private Vector3 moveAniSpeed = new Vector3(1f, 0f, 0f);

    private Vector3 moveDistance;

    private float playTime = 0;
    private float attackAreaFront = 0.3f;
    private float attackAreaBack = 0.3f;


    #region default

    // Use this for initialization
    void Start () {
        bulletID = 23;

        attackRange = GameDataManager.getFriendInfo(8).AttackRange;
        // One area value serves as both front and back, and both are handed on to the follow-up
        // bullet.
        attackAreaFront = GameDataManager.getFriendInfo(8).AttackArea;
        attackAreaBack = attackAreaFront;
        StartBullet();
    }

    public override void setInfo(int typeValue, Vector3 startPosit, GameObject targetObjectValue, int attackerLevelV, float attackPowerValue, float front, float back) {
        base.setInfo(typeValue, startPosit, targetObjectValue, attackerLevelV, attackPowerValue, front, back);

        // This reads targetObject.transform, so this bullet needs a non-null target when setInfo
        // runs.
        targetPosit = targetObject.transform.position;

        anileft.transform.position = startPosit;
        aniright.transform.position = startPosit;
    }

    // Update is called once per frame
    void Update () {
    }

    void LateUpdate () {
        switch (state) {
        case 1:
            if (playTime >= playTimeMax) {
                setState(STATE_ON);
            } else {
                playTime += Time.deltaTime;
            }

            break;
        case 2:
            if (playTime >= playTimeMax) {
                setState(STATE_END);
            } else {
                playTime += Time.deltaTime;
                // Each side moves 1 unit per second and stops once it passes its limit. Starting
                // at the bullet's x with attackAreaFront 0.3, the 0.3 s phase moves each side
                // about 0.3, reaching the edge near its end.
                if (anileft.transform.position.x > trans.position.x - attackAreaFront) {
                    anileft.transform.position -= moveAniSpeed * Time.deltaTime;
                }
                if (aniright.transform.position.x < trans.position.x + attackAreaFront) {
                    aniright.transform.position += moveAniSpeed * Time.deltaTime;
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

    public override void setState(int indexState) {
        state = indexState;
        switch (state) {
        case 1:
            // Both animators start together, and the 0.3 s wait is counted from this call.
            anileft.Play();
            aniright.Play();

            playTime = 0f;
            break;
        case 2:
            playTime = 0f;
            break;
        case 4:
            bulletManager.deleteBulletHero(bulletID, trans);
            // Delete and create run in the same call. The new bullet gets this bullet's position,
            // attackerLevel, attackPower and the area read in Start as its front and back range.
            bulletManager.createBulletHero(24, 0, attackerLevel, attackPower, trans.position, gameObject, attackAreaFront, attackAreaBack);
            break;
        }
    }
}
