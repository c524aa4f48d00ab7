/*
 * Drives a mosquito enemy that flies left along its lane, picks a hero to latch onto and drains
 * that hero's HP when it fires. Each check, checkHero either picks a new target through
 * catchTartgetHero or re-checks the current one, with checkTargetTree able to switch to the tree.
 * The shared fields targetHero and inTargetFlag decide whether updateMoveLeft keeps moving and
 * whether fireBullet hits. LateUpdate shrinks a marker sprite onto the target's hurt point and
 * then defers to LateUpdateHero. enableNpc resets the marker and target so a pooled mosquito can
 * be reused.
 */
using System;
using UnityEngine;

public class CharMosquitoController : CharNpcController
{
		private const string className = "CharMosquitoController";
		public tk2dSprite targetSprite;
		/// <summary>
		/// The marker starts at scale 1 and shrinks by 0.5 per second; for a base scale of 0.6 the
		/// shrink lasts (1 − 0.6) / 0.5 = 0.8 s.
		/// </summary>
		private Vector3 startScale = new Vector3(1,1,1);
		private Vector3 speedScale = new Vector3(0.5f,0.5f,0.5f);
		private Vector3 baseSpriteScale;
		[NonSerialized]
		private bool FirstTargetFlag = true;
		[NonSerialized]
		private bool inTargetFlag;
		/// <summary>
		/// Compared with Random.Range(0, 100), which yields 0..99, so at 100 the Tommy roll in
		/// catchTartgetHero always succeeds.
		/// </summary>
		private int attackPercent = 100;
		/// <summary>
		/// Anchors for the front object, indexed by typeID − 1, so typeID 1 uses element 0.
		/// </summary>
		public GameObject[] frontSizePosit;
		
		public override int TypeID {
				get {
						return this.typeID;
				}
				
				set {
						base.TypeID = value;
						// Reads the typeID field after the base setter runs, so the anchor matches
						// whatever the base stored.
						front.transform.position = frontSizePosit [typeID - 1].transform.position;
				}
		}
	
		void Awake ()
		{
				// The base scale is captured before enableNpc can overwrite the marker's scale
				// with startScale, since LateUpdate shrinks back to this value.
				baseSpriteScale = this.targetSprite.scale;
				targetSprite.gameObject.SetActiveRecursively(false);
				this.targetHero = -1;
				
				this.InitNpc ();
				this.npcID = GameDataManager.NPC_MOSQUITO;
				this.charInfo = GameDataManager.getNpcInfo(GameDataManager.NPC_MOSQUITO);
		}

		// Use this for initialization
		void Start ()
		{
				this.StartHero ();
				this.setState (NPCSTATE.MOVE);
		}
 
		public override void enableNpc ()
		{
				base.enableNpc ();
				// Restarts the shrink animation and clears the target so a reused mosquito begins
				// untargeted and moving.
				this.targetSprite.scale = startScale;
				targetSprite.gameObject.SetActiveRecursively(false);
				this.targetHero = -1;
				this.FirstTargetFlag = true;
				this.setState (NPCSTATE.MOVE);
		}
		
		public override void disableNpc ()
		{
				base.disableNpc ();
		}
		
		// Update is called once per frame
		private void Update ()
		{
		}
	
		void LateUpdate ()
		{
				if (targetHero >= 0) {
						// Target Sprite Action
						if (FirstTargetFlag) {
								// Once the x scale reaches the base value, the scale snaps to the
								// base exactly, which avoids undershooting from a large frame
								// time.
								if (this.targetSprite.scale.x <= baseSpriteScale.x) {
										this.targetSprite.scale = baseSpriteScale;
										FirstTargetFlag = false;
								} else {
										this.targetSprite.scale -= speedScale * Time.deltaTime;
								}
						}
						// The marker tracks the target's hurt point every frame, even after
						// shrinking ends; the fixed z of -2.01 sets its draw depth.
						this.targetSprite.transform.position = new Vector3 (heroList [targetHero].hurtPositObj.transform.position.x, heroList [targetHero].hurtPositObj.transform.position.y, -2.01f);
				}
				
				this.LateUpdateHero ();
		}

		public override void updateMoveLeft ()
		{
				// The flag is consumed on each check, so a hero search runs only when it is raised
				// again; attacking starts only if attackFlag also allows it.
				if (findHeroFlag) {
						findHeroFlag = false;
						if (checkHero ()) {
								if (attackFlag)
										this.setState (NPCSTATE.ATTACK);

								return;
						}
				}
				
				// While targeted, the mosquito stops once in range; otherwise it advances no
				// farther than limitedPosit and is not removed there. hurtBottomFlag slows it to
				// 75% speed.
				if (targetHero >= 0) {// 유도
						if (!inTargetFlag) {
								if (trans.position.x > limitedPosit.x && !movePauseFlag) {
										if (hurtBottomFlag) {
												trans.position -= (charInfo.MoveSpeed * Time.deltaTime) * 0.75f;
										} else {
												trans.position -= this.charInfo.MoveSpeed * Time.deltaTime;
										}
								}
						}
				} else {
						// An untargeted mosquito that has passed limitedPosit is clamped to it and
						// handed back to enemyManager for deletion.
						if (trans.position.x < limitedPosit.x) {
								trans.position = limitedPosit;
								enemyManager.deleteNpc (lineID, trans);
						} else if (trans.position.x > limitedPosit.x && !movePauseFlag) {
								if (hurtBottomFlag) {
										trans.position -= (charInfo.MoveSpeed * Time.deltaTime) * 0.75f;
								} else {
										trans.position -= this.charInfo.MoveSpeed * Time.deltaTime;
								}
						}
				}
		}
		public override bool checkHero ()
		{
				bool catchFlag = false;
				float currentPositX = this.trans.position.x;
				float distance = 0;

				// distance is the mosquito's x minus the hero's x, so a hit needs the hero ahead
				// to the left and within range. For example, mosquito at 5, hero at 3, range 2.5
				// gives distance 2, so it catches; the marker shows mosquito02 when in range and
				// mosquito03 when only targeted.
				if (targetHero == NPCGUID.UnTarget) {
								if (catchTartgetHero()) {
										this.targetSprite.gameObject.SetActiveRecursively(true);
										distance = currentPositX - this.heroList [targetHero].gameObject.transform.position.x;
										if (this.heroList [targetHero].attackAvailable () && (distance > 0) && distance <= charinfo.AttackRange) {
												catchFlag = true;
												inTargetFlag = true;
												this.targetSprite.SetSprite ("particle_mosquito02");
										} else {
												inTargetFlag = false;
												this.targetSprite.SetSprite ("particle_mosquito03");
										}
								} else {
										this.targetSprite.gameObject.SetActiveRecursively(false);
								}                   
				} else {//this.targetHero != NPCGUID.UnTarget
						// A current non-tree target can be replaced by the tree whenever the tree
						// is attackable and in range.
						if (this.targetHero != NPCGUID.TREE) {
								catchFlag = checkTargetTree ();
						}
	
						if (catchFlag == false) {
								distance = currentPositX - this.heroList [targetHero].gameObject.transform.position.x;
								if (this.heroList [targetHero].attackAvailable () && (distance > 0) && distance <= charinfo.AttackRange) {
										catchFlag = true;
										inTargetFlag = true;
										targetSprite.SetSprite ("particle_mosquito02");
								} else if (!this.heroList [targetHero].attackAvailable ()) {
										targetHero = NPCGUID.UnTarget;
										inTargetFlag = false;
										targetSprite.gameObject.SetActiveRecursively(false);
								} else {
										inTargetFlag = false;
										targetSprite.SetSprite ("particle_mosquito03");  
								}
						}
				}
				return catchFlag;
		}

		public bool checkTargetTree ()
		{
				bool catchFlag = false;
				float guideRange = this.charinfo.AttackRange;
				float currentPositX = this.trans.position.x;
				float distance = 0;

				distance = currentPositX - this.heroList [NPCGUID.TREE].gameObject.transform.position.x;

				// On success this also retargets to the tree and sets inTargetFlag.
				if (this.heroList [NPCGUID.TREE].attackAvailable () && (distance > 0) && distance <= guideRange) {
						catchFlag = true;
						inTargetFlag = true;
						targetSprite.SetSprite ("particle_mosquito02");
						targetHero = NPCGUID.TREE;
				}    
		
				return catchFlag;
		}

		public bool catchTartgetHero ()
		{
				bool catchFlag = false;
				float guideRange = charinfo.AttackRange;
				float currentPositX = trans.position.x;
				float distance = 0;
		
				// Targeting starts only if at least one attackable hero is ahead within range.
				for (int i = 0; i < heroList.Length; i++) {
						distance = currentPositX - heroList [i].gameObject.transform.position.x;

						if (heroList [i].attackAvailable () && (distance > 0) && distance <= guideRange) {
								catchFlag = true;
								break;
						}
				}
		
				if (catchFlag) {
						// Tommy is tried first when selected and in range, then the tree, and then
						// any other attackable hero.
						if (selectTommy == 1) {
								distance = currentPositX - this.heroList [NPCGUID.TOMMY].gameObject.transform.position.x;
								if (heroList [NPCGUID.TOMMY].attackAvailable () && (distance > 0) && distance <= guideRange) {
										int per = UnityEngine.Random.Range (0, 100);
										if (this.attackPercent > per) {
												catchFlag = true;
												this.targetHero = NPCGUID.TOMMY;

												return catchFlag;
										}
								}
						}

						distance = currentPositX - this.heroList [NPCGUID.TREE].gameObject.transform.position.x;
						if (heroList [NPCGUID.TREE].attackAvailable () && (distance > 0) && distance <= guideRange) {
								catchFlag = true;
								this.targetHero = NPCGUID.TREE;
						} else {
								// The scan starts at a random index and wraps; with 4 heroes and a
								// start of 2 the order is 2, 3, 0, 1. This step does not check
								// range, so checkHero decides whether the target is in reach.
								int randomStartHero = UnityEngine.Random.Range (0, heroList.Length);
								for (int i = 0; i < heroList.Length; i++) {
										if (heroList [(i + randomStartHero) % heroList.Length].attackAvailable() && ((i + randomStartHero) % heroList.Length != NPCGUID.TREE)) {
												catchFlag = true;
												this.targetHero = (i + randomStartHero) % heroList.Length;
												break;
										}
								}
						}
				}
		
				return catchFlag;
		}
				
		public override void setState(int indexState)
		{base.setState(indexState);}
		
		public override void setFeedUpHp (float feedPower)
		{
				Util.print(className, "setFeedUpHp::::"+feedPower);
				if (state == NPCSTATE.DIE) return;
                  
				this.particleManager.createParticle (GameDataManager.PARTICLE_NUMBER, topObj, (int)feedPower);
        
				this.hp += feedPower;
				// HP can rise to five times hpMax; with hpMax 100, hp 480 and a feed of 50, hp
				// becomes 500.
				if (this.hp >= this.hpMax * 5) {
						this.hp = this.hpMax * 5;
				}

				refreshHpBar ();
		}

		override public void fireBullet ()
		{
		Util.print(className, "fireBullet::::");
		// Drains HP only while a target is held and in range.
		if (targetHero >= 0 && inTargetFlag) {
			
			soundManager.playEffect (41);
			heroList[this.targetHero].setHpSuck(this.levelInfo.Level, attackPower, 1, this.gameObject);
		}
		}
}
