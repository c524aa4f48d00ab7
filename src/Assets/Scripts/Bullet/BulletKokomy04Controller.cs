/*
 * A hero bullet that reveals a ground effect and then damages enemies near its x position. In
 * state 1 it grows a clipped sprite's height while fading an overlay. In state 2 it hits enemies
 * around its x every 0.2 seconds for up to 3 seconds, then moves to STATE_COMPLETE. In state 3 it
 * shrinks the clip back and moves to STATE_END, and state 4 asks the bullet manager to delete it.
 * setState does the one-time setup for each state, and LateUpdate runs the per-frame animation and
 * timers, moving on by calling setState.
 */
using UnityEngine;

public class BulletKokomy04Controller : BulletHeroController {
    #region const
    private const string className = "BulletKokomy04Controller";
    private const float attackTimeMax = 3.0f;
    #endregion

    private float attackTime = 0;
    private float attackCheckTime = 0;

    public tk2dClippedSprite sprite;
    public tk2dClippedSprite spriteUp;
    private Vector3 moveDistance;

    private Color32 baseColor = (Color32) Color.white;

    #region default

    // Use this for initialization
    void Start () {
        // The overlay's scene colour is saved so that each entry into state 1 can restore full
        // opacity after an earlier fade.
        baseColor = spriteUp.color;
        // bulletID is the id this bullet passes to deleteBulletHero when it deletes itself in
        // state 4.
        bulletID = 22;

        attackRange = GameDataManager.getFriendInfo(7).AttackRange;
        attackArea = GameDataManager.getFriendInfo(7).AttackArea;
        moveSpeed = new Vector3(1.5f, 0f, 0f);
        StartBullet();
    }

    public override void setInfo(int typeValue, Vector3 startPosit, GameObject targetObjectValue, int attackerLevelV, float attackPowerValue, float front, float back) {
        // Only the caller's x is kept: the bullet is pinned to y 0 and z -1.9, and the front and
        // back values pass to the base unchanged.
        base.setInfo(typeValue, new Vector3(startPosit.x, 0f, -1.9f), targetObjectValue, attackerLevelV, attackPowerValue, front, back);
    }

    // Update is called once per frame
    void Update () {
    }

    void LateUpdate () {
        switch (state) {
        case 0:
            break;
        case 1:
            if (spriteUp.color.a > 0f) {
                spriteUp.color -= new Color(0f, 0f, 0f, 2f * Time.deltaTime);
            }
            // The clip height grows by 2 per second from 0, so the full reveal takes about half a
            // second (0.5 s × 2 = 1). Once it passes 1, it is clamped to the full rect.
            if (sprite.ClipRect.height > 1f) {
                sprite.ClipRect = new Rect(0f, 0f, 1f, 1f);
                setState(STATE_ON);
            } else {
                sprite.ClipRect = new Rect(0f, 0f, 1f, sprite.ClipRect.height + 2f * Time.deltaTime);
            }
            break;
        case 2:
            if (spriteUp.color.a > 0f) {
                spriteUp.color -= new Color(0f, 0f, 0f, 2f * Time.deltaTime);
            }
            // attackCheckTime trails attackTime in 0.2 s steps, and a long frame fires at most one
            // check. For example, attackTime 0.45 with attackCheckTime 0.4 hits once and moves the
            // next check to 0.6.
            if (attackTime >= attackTimeMax) {
                setState(STATE_COMPLETE);
            } else {
                attackTime += Time.deltaTime;
                if (attackCheckTime <= attackTime) {
                    attackCheckTime += 0.2f;
                    checkNpcBottom();
                }
            }
            break;
        case 3:
            if (sprite.ClipRect.height <= 0f) {
                sprite.ClipRect = new Rect(0f, 0f, 1f, 0f);
                setState(STATE_END);
            } else {
                sprite.ClipRect = new Rect(0f, 0f, 1f, sprite.ClipRect.height - 2f * Time.deltaTime);
            }
            break;
        case 4:
            break;
        }
    }
    #endregion

    public void checkNpcBottom() {
        // Enemies are looked up around this bullet's x, with attackArea used as both extents.
        GameObject[] npcList = enemyManager.getTargetNpcList (trans.position.x, attackArea, attackArea);
        if (npcList != null && npcList.Length > 0) {
            CharNpcController npc;
            for (int i=0; i<npcList.Length; i++) {
                npc = npcList [i].GetComponent<CharNpcController> ();
                // Enemies already marked by getHurtBottom are skipped, so the repeated checks do
                // not re-apply the effect while the mark is still set.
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
            spriteUp.color = baseColor;
            // Collapsing the clip to zero height makes the reveal in LateUpdate start from
            // nothing.
            sprite.ClipRect = new Rect(0f, 0f, 1f, 0f);
            break;
        case 2:
            attackTime = 0f;
            attackCheckTime = 0f;
            break;
        case 3:
            // The shrink always starts from a full-height clip, whatever height the reveal
            // reached.
            sprite.ClipRect = new Rect(0f, 0f, 1f, 1f);
            break;
        case 4: //delete
            bulletManager.deleteBulletHero(bulletID, trans);
            break;
        }
    }
}
