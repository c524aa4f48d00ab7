/*
 * Base for bullets that target heroes. Awake caches the transform and finds the bullet, particle
 * and hero managers by scene object name. StartBullet fetches the sound manager and enters
 * STATE_START. setInfo stores the attack values and caches the target's CharHeroController.
 * enableBullet and disableBullet show or hide the whole object and reset the state, and state 4
 * hands the bullet to deleteBulletNpc.
 */
using UnityEngine;

public class BulletNpcController : BulletController {
    protected CharHeroController charHeroController;
    protected HeroController heroController;
    protected GameSoundManager soundManager = null;

    private void Awake() {
        trans = transform;
        // Objects named Game and heros must exist when Awake runs, since GetComponent is called
        // directly on the Find results.
        bulletManager = GameObject.Find("Game").GetComponent<BulletManager>();
        particleManager = GameObject.Find("Game").GetComponent<ParticleManager>();
        heroController = GameObject.Find("heros").GetComponent<HeroController>();
    }

    public void StartBullet() {
        getSoundManager();
        setState(STATE_START);
    }

    public void getSoundManager() {
        // The lookup runs at most once; later calls keep the cached manager.
        if (soundManager == null) {
            soundManager = GameObject.Find("sound").GetComponent<GameSoundManager>();
        }
    }

    #region public
    override public void enableBullet() {
        // moveRange is cleared so a re-enabled bullet counts its travel from zero.
        moveRange = 0f;
        if (!gameObject.active) {
            gameObject.SetActiveRecursively(true);
        }
        setState(STATE_START);
    }

    override public void disableBullet() {
        // References are dropped so a disabled bullet holds no target or hero controller.
        targetObject = null;
        charHeroController = null;
        gameObject.SetActiveRecursively(false);
        setState(STATE_INIT);
    }

    override public void setInfo(int typeValue, Vector3 startPosit, GameObject targetObjectValue, int attackerLevelV, float attackPowerValue) {
        Type = typeValue;
        trans.position = startPosit;
        targetObject = targetObjectValue;
        attackPower = attackPowerValue;
        attackerLevel = attackerLevelV;
        moveRange = 0f;
        // With a null target, charHeroController keeps its previous value, which disableBullet
        // sets to null.
        if (targetObject != null) {
            charHeroController = targetObject.GetComponent<CharHeroController>();
        }
    }

    override public void setInfo(int typeValue, Vector3 startPosit, GameObject targetObjectValue, int attackerLevelV, float attackPowerValue, float arangeFront, float arangeBack) {
        // The two range arguments are ignored; this overload only forwards to the five-argument
        // setInfo.
        setInfo(typeValue, startPosit, targetObjectValue, attackerLevelV, attackPowerValue);
    }

    public void LateUpdateBullet() {
        switch (state) {
        case 1:
            break;
        case 2:
            break;
        case 3:
            break;
        case 4:
            break;
        }
    }

    override public int getState() {
        return state;
    }

    override public void setState(int indexState) {
        state = indexState;
        switch (state) {
        case 0:
            break;
        case 1:
            // Entering state 1 continues straight to STATE_ON within the same call.
            setState(STATE_ON);
            break;
        case 2:
            break;
        case 3:
            break;
        case 4: //delete
            bulletManager.deleteBulletNpc(bulletID, trans);
            break;
        }
    }
    #endregion
}
