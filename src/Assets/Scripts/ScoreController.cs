/*
 * Keeps the player's coin total and shows it in the first text mesh. It also spends coins on
 * potions and magnets. refreshCoin saves the total to GameDataManager at most once per ten-second
 * window, and StageReward forces a save. The coin sound plays at most once per window as long as
 * its clip.
 */
using UnityEngine;

public class ScoreController : MonoBehaviour {
	
	private const string className = "ScoreController";

	public const int COIN_SCORE = 0;
	private const float updateTimeMax = 10f;

	private const int SOUND_MAGNET = 14;
	private const int SOUND_TOMMY_POTION = 15;
	private const int SOUND_COIN = 18;

	public tk2dTextMesh[] potionList;

	private HeroController heroController;

	private ItemManager itemManager;

	private int starValue;
	private int coinValue;

	private int usePotionCost = 0;
	private GameSoundManager soundManager;

	private float getCoinTimeMax = 0.5f;
	private float getCoinTime;
	private bool getCoinFlag;

	public bool GetCoinFlag
	{
		// Setting the flag restarts the coin-sound window.
		set{
			getCoinTime = 0f;
			getCoinFlag = value;
		}
		get{return getCoinFlag;}
	}
	private int useMagnetCost = 0;
	public int UsePotionCost
	{
		set{usePotionCost = value;}
		get{return usePotionCost;}
	}
	public int UseMagnetCost
	{
		set{useMagnetCost = value;}
		get{return useMagnetCost;}
	}
	private int stageReward = 0;

	public int StageReward{
		set{
			stageReward = value;

			// The reward is multiplied by play time: 120 s or less triples it, 240 s or less
			// doubles it, and longer play leaves it unchanged. For example, a reward of 50 at 200
			// s adds 100 coins.
			gamePlayTime = GameObject.Find("Game").GetComponent<EnemyManager>().getPlayTime();
			
			if(gamePlayTime <=  120f)
			{
				playTimeState = 2;
			}
			else if(gamePlayTime <=  240f)
			{
				playTimeState = 1;
			}
			else
			{
				playTimeState = 0;
			}
			
			stageReward *= (playTimeState+1);
			
			addCoinScore(stageReward);

			updateFlag = true;
			refreshCoin();

		}
		get{return stageReward;}
	}

	private float gamePlayTime;
	public float GamePlayTime{
		set{gamePlayTime = value;}
		get{return gamePlayTime;}
	}

	private int playTimeState;
	public int PlayTimeState{
		set{playTimeState = value;}
		get{return playTimeState;}
	}

	/// <summary>
	/// Starts at the maximum so the first LateUpdate allows a save straight away.
	/// </summary>
	private float updateTime = updateTimeMax;
	private bool updateFlag;

	// Use this for initialization
	void Start () {

		usePotionCost = 0;
		useMagnetCost = 0;
		stageReward = 0;

		coinValue = GameDataManager.getCoinScore();
		soundManager = GameObject.Find("sound").GetComponent<GameSoundManager>();
		heroController = GameObject.Find("heros").GetComponent<HeroController>();


		itemManager = GameObject.Find("Game").GetComponent<ItemManager>();

		// The coin-sound window is exactly as long as the coin clip.
		getCoinTimeMax = soundManager.getAudioClipLength(SOUND_COIN);


		refreshCoin();
	}

	void LateUpdate()
	{
		if(getCoinFlag)
		{
			if(getCoinTime >= getCoinTimeMax)
			{
				getCoinFlag = false;
				getCoinTime = 0;
			}
			else
			{
				getCoinTime += Time.deltaTime;
			}
		}
		// After a save, updateFlag stays false until 10 seconds have passed. It is then set, so
		// the next refresh saves again.
		if(!updateFlag)
		{
			if(updateTime >= updateTimeMax)
			{
				updateTime = 0;
				updateFlag = true;
			}
			else
			{
				updateTime += Time.deltaTime;
			}
		}
	}


	// leaving the stage saves what the 10 s wait has not
	void OnDestroy()
	{
		GameDataManager.setCoinScore(coinValue);
	}

	public void refreshCoin()
	{
		if(updateFlag)
		{
			updateFlag = false;
			GameDataManager.setCoinScore(coinValue);
		}
		potionList[COIN_SCORE].text = ""+coinValue;
		potionList[COIN_SCORE].Commit();

	}
	public void usePotion()
	{
		// A potion costs twice the level, so level 7 costs 14. usePotionCost records what was
		// spent as a negative number.
		int LEVEL = heroController.getTSController().LEVELInfo.Level;
		if(coinValue >= LEVEL * 2)
		{
			soundManager.playEffect(SOUND_TOMMY_POTION);
			usePotionCost -= LEVEL * 2;
			heroController.usePotion();
			coinValue -= LEVEL * 2;
			refreshCoin();
		}

	}
	public void useMargnet()
	{
		// A magnet costs level / 10 + 1 in integer division, so level 25 costs 3.
		int MAGNET = heroController.getTSController().LEVELInfo.Level/10 + 1;
		if(coinValue >= MAGNET)
		{
			soundManager.playEffect(SOUND_MAGNET);
			useMagnetCost -= MAGNET;
			itemManager.triggerMagnet();
			coinValue -= MAGNET;
			refreshCoin();
		}
	}

	public void addCoinScore(int coinV)
	{
		// The sound plays only when no coin-sound window is open, so rapid pickups do not stack
		// the effect.
		if(!getCoinFlag)
		{
			GetCoinFlag = true;

			soundManager.playEffect(SOUND_COIN);
		}
		coinValue += coinV;
		refreshCoin();
	}

}
