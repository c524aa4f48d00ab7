/*
 * A hero bullet that flies toward the Front object of its npcController at 5 units per second.
 * Once within 0.2 units of it in x, it snaps onto it, calls setFeedUpHp with attackPower and ends.
 * On state 4 it creates a particle on its target, or on itself if there is none, before the base
 * setState runs.
 */
using UnityEngine;

public class BulletSuckController : BulletHeroController {
    #region const
    private const string className = "BulletSuckController";
    #endregion

    public tk2dSprite starSprite;

    private Vector3 moveDistance;
    private Vector3 rotateSpeed = new Vector3(0f, 0f, 720f);
    private float speedX = 5f;

    #region default

    // Use this for initialization
    void Start () {
        bulletID = 16;
        // moveSpeed is assigned, but the movement in LateUpdate uses speedX.
        moveSpeed = new Vector3(1.8f, 0f, 0f);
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
            // npcController and its Front must be set, since they are dereferenced here. The
            // normalized direction keeps each step at speedX × deltaTime, for example 5 × 0.016 =
            // 0.08.
            moveDistance = (npcController.Front.transform.position - trans.position).normalized * speedX * Time.deltaTime;
            trans.position += moveDistance;
            // The 0.2 tolerance is wider than one step at about 60 frames per second (0.08), so
            // the bullet snaps within reach rather than stepping past its x.
            if (Mathf.Abs(npcController.Front.transform.position.x - trans.position.x) <= 0.2f) {
                trans.position = npcController.Front.transform.position;
                if (npcController != null) {
                    npcController.setFeedUpHp(attackPower);
                }

                setState(STATE_END);
            }
            break;
        case 3:
            break;
        case 4:
            break;
        }
    }

    public void updateMagnet() {
    }
    #endregion

    #region public
    override public void setState(int indexState) {
        switch (indexState) {
        case 0:
            break;
        case 1:
            break;
        case 4:
            if (targetObject != null) {
                // The particle is anchored to the target while one is referenced, otherwise to
                // this bullet.
                particleManager.createParticle(GameDataManager.PARTICLE_MOSQUITO_HURT, targetObject);
            } else {
                particleManager.createParticle(GameDataManager.PARTICLE_MOSQUITO_HURT, gameObject);
            }
            break;
        }
        base.setState(indexState);
    }
    #endregion
}
