/*
 * Controls the stationary gate enemy that ends a stage. On its first LateUpdate it places itself
 * 0.31 left of the rightPositHero marker, records that as its rest position and loads HP, defence
 * and reward data for the current chapter and stage. setHurt converts hits into damage, and each
 * hit nudges the gate right with a hurt tint. checkHurt then moves it until setStateHurt snaps it
 * back to the rest position. HP changes are shown on its own bar and sent to the battle board. At
 * zero HP, setState(DIE) either spawns a chapter boss on stage 30 and later, or plays a coin
 * effect and clears the stage.
 */
using UnityEngine;
using System.Collections;

public class GateNpcController : CharNpcController
{
		private const string className = "GateNpcController";
		public GameObject particle_coin;
		public tk2dSprite[] gateList;
	
		private GateInfo gateInfo;
		private Color normalColor = Color.white;
	
		/// <summary>
		/// Indices into gateList; only BODY, LEFT and RIGHT are animated, while every entry is
		/// tinted.
		/// </summary>
		public const int GATE_LEFT = 0;
		public const int GATE_BODY = 1;
		public const int GATE_TOP = 2;
		public const int GATE_BACK = 3;
		public const int GATE_RIGHT = 4;
		private int chapter;
		private int stageNum;
		private float aniSpeed;
	
		/// <summary>
		/// Rest position that every hurt cycle returns to.
		/// </summary>
		private Vector3 basePosit;
		
		private BattleBoardController battleBoardController;

		void Awake ()
		{
				this.npcID = GameDataManager.GATE_TRASH_CAN;
				// front is needed later to place the coin effect on death.
				this.front = this.transform.FindChild ("npc_front").gameObject;
		}

		// Use this for initialization
		void Start ()
		{
				this.aniSpeed = 1f;
				this.trans = this.transform;
				this.setColorGate (false);
				
				// The managers are looked up here, and Unity runs Start before the first
				// LateUpdate, so battleBoardController exists before refreshHpBar uses it there.
				this.particleManager = GameObject.Find ("Game").GetComponent<ParticleManager> ();
				this.enemyManager = GameObject.Find ("Game").GetComponent<EnemyManager> ();
				this.gameController = GameObject.Find ("Game").GetComponent<GameController> ();
				this.soundManager = GameObject.Find ("sound").GetComponent<GameSoundManager> ();
				this.battleBoardController = GameObject.Find("battleboard").GetComponent<BattleBoardController>();
				
				this.battleBoardController.changeTreeSprite();
				
				GameObject objHpbar = (GameObject)Resources.Load ("particle_list/particle_toto_poison");
				// A poison effect is created 0.5 above the gate, parented to it and hidden until
				// needed.
				this.particle_toto_poison = (GameObject)MonoBehaviour.Instantiate (objHpbar, this.transform.position + new Vector3 (0, 0.5f, -0.3f), objHpbar.transform.rotation);
				this.particle_toto_poison.transform.parent = this.transform;
				this.particle_toto_poison.SetActiveRecursively(false);

				this.enemyManager.addGateNpc (this.gameObject);
				this.setState (NPCSTATE.MOVE);
		}
 
		override public void enableNpc ()
		{
				base.enableNpc ();
				this.setState (NPCSTATE.MOVE);
		}
		
		override public void disableNpc ()
		{
				base.disableNpc ();
		}
		
		override public void genHpbar ()
		{
				// The bar sits at offset (-1, 0.8, -0.3); refreshHpBar scales its x by the HP
				// fraction.
				GameObject objHpbar = (GameObject)Resources.Load ("hpbar_gate");//HP바 이펙트
				this.hpbar = (GameObject)MonoBehaviour.Instantiate (objHpbar, this.transform.position + new Vector3 (-1, 0.8f, -0.3f), objHpbar.transform.rotation);
				this.hpbar.transform.parent = this.transform;
		
				if (this.visibleHpText) {
						GameObject objText = (GameObject)Resources.Load ("text");
						this.hpText = ((GameObject)MonoBehaviour.Instantiate (objText, this.hpbar.transform.position, objText.transform.rotation)).GetComponent <tk2dTextMesh> ();
						this.hpText.transform.parent = this.transform;
                 
						// The damage text sits 0.06 above the bar and starts at "0".
						this.damageText = ((GameObject)MonoBehaviour.Instantiate (objText, this.hpbar.transform.position + new Vector3 (0, 0.06f, 0), objText.transform.rotation)).GetComponent <tk2dTextMesh> ();
						this.damageText.transform.parent = this.transform;
						this.damageText.text = "0";
						this.damageText.Commit ();
				}
		}
	
		private bool firstFlag = true;
	
		void LateUpdate ()
		{
				if (this.firstFlag) {
						this.firstFlag = false;
						// Positioning and data loading wait for the first frame; the stage number
						// is 1-based, hence stageNum − 1 for the gate data lookup.
						this.trans.position = GameObject.Find("rightPositHero").transform.position - new Vector3(0.31f, 0, 0);

						this.basePosit = this.trans.position;
                  
						this.stageNum = GameDataManager.getStage();
						this.chapter = GameDataManager.getChapter();
						this.gateInfo = GameDataManager.getGateInfo (this.chapter, this.stageNum - 1);
						this.hp = this.gateInfo.HP;

						if (this.hpbar == null) {
								this.genHpbar ();
								this.refreshHpBar ();
						}
				}
                  
				checkHurt ();
				checkHurtBottom ();
				checkHurtPoison ();
		
				switch (state) {
				case NPCSTATE.MOVE:
						break;
				}
		}
	
		public override void setState (int indexState)
		{
				state = indexState;
            
				switch (state) {
				case NPCSTATE.MOVE:
						setStateAni (NPCANISTATE.ANISTATE_IDLE, 1);
						break;
				case NPCSTATE.HURT:
						// HURT never persists: the state goes straight back to MOVE and any hurt
						// motion is stopped.
						setState (NPCSTATE.MOVE);
						setStateHurt (NPCHURTSTATE.HURTSTATE_STOP, 0.02f);
						break;
				case NPCSTATE.DIE:
						GameObject.Find("infodeskright").GetComponent<ScoreController>().StageReward = gateInfo.Reward;

						// On stage 30 and later, the chapter picks the boss call's fourth argument
						// (30, 60 or 90); any other chapter spawns no boss. Either way the gate is
						// unregistered, but only earlier stages set the game to clear.
						if(stageNum >= 30) {
							int chapter = GameDataManager.getChapter();
							
							switch(chapter) {
								case 1:
									enemyManager.createNpc (6, GameDataManager.NPC_BOSS, 1, 30, true);
									break;
								case 2:
									enemyManager.createNpc (6, GameDataManager.NPC_BOSS, 1, 60, true);
									break;
								case 3:
									enemyManager.createNpc (6, GameDataManager.NPC_BOSS, 1, 90, true);
									break;
							}

							enemyManager.removeGateNpc(this.gameObject);
						} else {
							Object.Destroy (Instantiate (this.particle_coin, this.front.transform.position + new Vector3 (0, 0, -0.5f), this.particle_coin.transform.rotation), 1.5f);
							enemyManager.removeGateNpc(this.gameObject);
							gameController.setState (GameController.STATE_CLEAR);
						}
						break;
				}
		}
        
		public void setColorGate (bool redFlag)
		{
				if (redFlag) {
						for (int i = 0; i < this.gateList.Length; i++) {  
								this.gateList [i].color = this.hurtColor;
						}
				} else {
						for (int i = 0; i < this.gateList.Length; i++) {  
								this.gateList [i].color = this.normalColor;
						}
				}
		}
		
		// Pilo's stun hits with the 2-argument form: the gate has no levelInfo for the base one
		public override void setHurt (int alevel, float hurtValue)
		{
				// Treated as a full hit with no division and no knock-back distance.
				this.setHurt (alevel, hurtValue, 1, 0);
		}
		
		public override void setHurt (int alevel, float hurtValue, float division, float backOffDistance)
		{
		if (state == NPCSTATE.DIE) {
			return;
		}

		this.attackerLevel = alevel;      
        
				// Damage is based on the gate's own DP and HP, not on levelInfo, then divided by
				// division.
				float gap = Util.getDamage (this.attackerLevel, hurtValue,this.gateInfo.DP, this.gateInfo.HP)/division;

				// The floating number never shows more than the remaining HP; with 40 HP left and
				// a 100 hit it shows -40.
				this.particleManager.createParticle (GameDataManager.PARTICLE_NUMBER, this.topObj, gap > this.hp ? (int)-this.hp : (int)-gap);
                  
				if (visibleHpText) {
						this.damageText.text = gap.ToString ();
						this.damageText.Commit ();
				}

				this.hp -= gap;
				if (hp <= 0) {
						this.hp = 0;
						// At zero HP, a gate already in HURT is deleted directly; otherwise it
						// goes through DIE for reward and stage handling.
						if (state == NPCSTATE.HURT) {
								enemyManager.deleteNpc (lineID, trans);
								return;
						} else {
								this.setState (NPCSTATE.DIE);
						}
				} else {
						if(this.stateHurt == NPCHURTSTATE.HURTSTATE_NONE) {
							// At half HP or below, the idle animation speeds up to 3 once; for
							// example, HP 1000 and hp 600 taking 150 leaves 450, a ratio of 0.45,
							// which triggers it.
							if((this.hp/this.gateInfo.HP) <= 0.5f && this.aniSpeed < 3) {
							this.aniSpeed = 3;
							this.setStateAni(NPCANISTATE.ANISTATE_IDLE, this.aniSpeed);
							}
						
							// A new knock-back starts only when no hurt motion is running, so
							// rapid hits don't restart it.
							this.setStateHurt (NPCHURTSTATE.HURTSTATE_BACK);
						}
				}
				
				this.refreshHpBar ();
		}
		
		public override void checkHurt ()
		{
				if (this.stateHurt == NPCHURTSTATE.HURTSTATE_BACK) {                  
						// hurtDistanceCurrent is this frame's step vector, and only its x part
						// counts toward the limit.
						hurtDistanceCurrent = hurtSpeed * Time.deltaTime;
                        
						if (this.hurtDistanceCurrent.x >= hurtDistanceMax) {
								trans.position = this.trans.position + new Vector3 (this.hurtDistanceMax, 0, 0);
								this.setStateHurt (NPCHURTSTATE.HURTSTATE_STOP);
						} else if (this.hurtDistance + this.hurtDistanceCurrent.x >= this.hurtDistanceMax) {
								trans.position = this.trans.position + new Vector3 (Mathf.Abs (this.hurtDistanceMax - this.hurtDistance), 0, 0);
								this.setStateHurt (NPCHURTSTATE.HURTSTATE_STOP);
						} else {
								trans.position = trans.position + this.hurtDistanceCurrent;
								this.hurtDistance += this.hurtDistanceCurrent.x;
								if (hurtDistance >= this.hurtDistanceMax) {
										this.setStateHurt (NPCHURTSTATE.HURTSTATE_STOP);
								}
						}
				}
		}
		
		public override void refreshHpBar ()
		{//힛 바
				if (this.hpbar == null) {
						this.genHpbar ();
				}

				// Bar x scale is hp / gateInfo.HP, so 250 of 1000 gives 0.25.
				this.hpbar.transform.localScale = new Vector3 (hp / this.gateInfo.HP, this.hpbar.transform.localScale.y, this.hpbar.transform.localScale.z);

				if (visibleHpText) {
						this.hpText.text = this.hp + "/" + this.gateInfo.HP;//몹의 힛 값을 ui바에 표시해
						this.hpText.Commit ();
						if (hpbar.transform.position != this.hpText.transform.position) {
								this.hpText.transform.position = this.hpbar.transform.position + new Vector3 (0, 0.06f, 0);
						}
				}

				this.battleBoardController.refreshEnemyHp (hp / this.gateInfo.HP);
		}

		public override void setStateHurt (int index, float maxDistance)
		{
				this.stateHurt = index;
        
				switch (stateHurt) {
				case NPCHURTSTATE.HURTSTATE_NONE:
						break;
				case NPCHURTSTATE.HURTSTATE_BACK:
						this.hurtDistance = 0;
						// BACK always uses 0.02, whatever maxDistance is passed.
						this.hurtDistanceMax = 0.02f;
						this.setColorGate (true);
						break;
				case NPCHURTSTATE.HURTSTATE_STOP:
						// Stopping snaps back to the rest position and clears the tint, so
						// knock-back never shifts the gate for good.
						this.trans.position = this.basePosit;
						this.setColorGate (false);
						stateHurt = NPCHURTSTATE.HURTSTATE_NONE;
						break;
				}
		}
		
		public override int getNpcLevel ()
		{
				return this.gateInfo.Lv;
		}
		
		public override void setStateAni (int indexStateAni)
		{
				this.setStateAni (indexStateAni, 1);
		}
		
		public override void setStateAni (int indexStateAni, float playTime)
		{
				// Animations aren't touched on an inactive object.
				if (!this.gameObject.active)
						return;

				this.stateAni = indexStateAni;

				switch (this.stateAni) {
				case NPCANISTATE.ANISTATE_IDLE:
						// Ping-pong makes the idle loop swing back and forth; playTime is used as
						// playback speed, not duration.
						this.gateList [GateNpcController.GATE_BODY].animation.wrapMode = WrapMode.PingPong;
						this.gateList [GateNpcController.GATE_LEFT].animation.wrapMode = WrapMode.PingPong;
						this.gateList [GateNpcController.GATE_RIGHT].animation.wrapMode = WrapMode.PingPong;
												
						this.gateList [GateNpcController.GATE_BODY].animation ["gate@idle"].speed = playTime;
						this.gateList [GateNpcController.GATE_LEFT].animation ["gateleft@idle"].speed = playTime;
						this.gateList [GateNpcController.GATE_RIGHT].animation ["gateright@idle"].speed = playTime;
						
						this.gateList [GateNpcController.GATE_BODY].animation.CrossFade ("gate@idle");
						this.gateList [GateNpcController.GATE_LEFT].animation.CrossFade ("gateleft@idle");
						this.gateList [GateNpcController.GATE_RIGHT].animation.CrossFade ("gateright@idle");
						break;
				}
		}
		
		public override IEnumerator completeAni (int indexState, float aniTime)
		{
				// Waits aniTime seconds; the IDLE case then does nothing.
				yield return new WaitForSeconds(aniTime);
       
				switch (indexState) {
				case NPCANISTATE.ANISTATE_IDLE:
						break;
				}
		}
}
