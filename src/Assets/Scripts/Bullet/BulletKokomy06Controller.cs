/*
 * A ground hero bullet pinned at its start x. On state 1 it plays its animation and moves straight
 * on to STATE_ON. It then damages enemies around its x every 0.2 seconds for 3 seconds before
 * moving to STATE_END. State 4 hands it to the bullet manager for deletion. Unlike
 * BulletKokomy04Controller it has no reveal or shrink phase, but it uses the same timed checks and
 * getHurtBottom guard.
 */
using UnityEngine;

public class BulletKokomy06Controller : BulletHeroController {
    #region const
    private const string className = "BulletKokomy06Controller";
    private const float attackTimeMax = 3f;
    #endregion

    public tk2dSpriteAnimator ani;

    private float attackTime = 0;
    private float attackCheckTime = 0;
    private Vector3 moveDistance;


    #region default

    // Use this for initialization
    void Start () {
        bulletID = 24;

        attackRange = GameDataManager.getFriendInfo(8).AttackRange;
        attackArea = GameDataManager.getFriendInfo(8).AttackArea;
        moveSpeed = new Vector3(1.5f, 0f, 0f);
        StartBullet();
    }

    public override void setInfo(int typeValue, Vector3 startPosit, GameObject targetObjectValue, int attackerLevelV, float attackPowerValue, float front, float back) {
        // Only x is kept: y becomes 0 and z -2.01, and the front and back arguments are passed to
        // the base unchanged.
        base.setInfo(typeValue, new Vector3(startPosit.x, 0f, -2.01f), targetObjectValue, attackerLevelV, attackPowerValue, front, back);
    }

    // Update is called once per frame
    void Update () {
    }

    void LateUpdate () {
        switch (state) {
        case 0:
            break;
        case 2:
            // attackCheckTime starts at 0, so the first check runs on the first frame of state 2
            // and then about every 0.2 s, giving roughly 15 checks over 3 s.
            if (attackTime >= attackTimeMax) {
                setState(STATE_END);
            } else {
                attackTime += Time.deltaTime;
                if (attackCheckTime <= attackTime) {
                    attackCheckTime += 0.2f;
                    checkNpcBottom();
                }
            }
            break;
        case 4:
            break;
        }
    }
    #endregion

    public void checkNpcBottom() {
        GameObject[] npcList = enemyManager.getTargetNpcList (trans.position.x, attackArea, attackArea);
        if (npcList != null && npcList.Length > 0) {
            CharNpcController npc;
            for (int i=0; i<npcList.Length; i++) {
                npc = npcList [i].GetComponent<CharNpcController> ();
                // Enemies already marked by getHurtBottom are skipped, so a check marks only those
                // not yet marked.
                if (!npc.getHurtBottom ()) {
                    npc.setHurtBottom (true, this, attackerLevel, attackPower);
                }
            }
        }

    }

    public override void setState(int indexState) {
        state = indexState;
        switch (indexState) {
        case 0:
            break;
        case 1:
            ani.Play();
            // State 1 immediately re-enters setState with STATE_ON, so the state written above is
            // overwritten within this same call.
            setState(STATE_ON);
            break;
        case 2:
            attackTime = 0f;
            // Both timers reset here, so every entry into the attack phase gets the full 3 s and a
            // check on its first frame.
            attackCheckTime = 0f;
            break;
        case 4: //delete
            bulletManager.deleteBulletHero(bulletID, trans);
            break;
        }
    }
}
