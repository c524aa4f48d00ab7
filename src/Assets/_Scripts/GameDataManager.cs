/*
 * Holds the game's fixed ID constants and the name and scale tables indexed by them. It also loads
 * tab-separated info tables into static arrays on first use and wraps PlayerPrefs keys for saved
 * progress and settings. The level, word, tommy, npc, gate, friend and reward lookups each read
 * their table through Util.getInfoText once, split rows with getInfoList, keep the result in a
 * static field and only index into it afterwards; loadingDataInfo calls them once so those loads
 * happen up front. getStageWave is the exception and reads its per-stage file again on every call.
 * Each PlayerPrefs accessor pairs a key constant with get and set methods, and resetData clears
 * every key except the purchase flag.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;

public class GameDataManager 
{

	/// <summary>
	/// Tag passed to Util.print by getFriendInfo, getTommySelect and getTommyBuy.
	/// </summary>
	private const string className = "GameDataManager";

	/// <summary>
	/// Plain static ints rather than const, so any code can reassign them at run time; getRetryCost
	/// below computes its own value and does not read RETRY_COST.
	/// </summary>
	public static int RETRY_COST = 500;
	public static int STAGE2_COST = 10000;
	public static int STAGE3_COST = 50000;

	//---------------------------------
	public const int MULTIPLY_1 = 0;
	/// <summary>
	/// MULTIPLY_1 to MULTIPLY_3 are 0 to 2, and MULTIPLY_MAX is one past the last of them.
	/// </summary>
	public const int MULTIPLY_2 = 1;
	public const int MULTIPLY_3 = 2;
	public const int MULTIPLY_MAX = 3;

	//---------------------------------
	public const int HERO_ABU = 0;
	/// <summary>
	/// HERO_ values 0 to 8 are positions in HERO_NAME, FRIEND_MATERIAL, FRIEND_PREFEB_NAME, the
	/// rows of FRIEND_TEXTURE and the rows of the GROWUP tables, so the order must stay the same in
	/// all of them.
	/// </summary>
	public const int HERO_EL = 1;
	public const int HERO_KOKOMY = 2;
	public const int HERO_PILO = 3;
	public const int HERO_PIPI1 = 4;
	public const int HERO_PUTTY = 5;
	public const int HERO_TOTO = 6;
	public const int HERO_TS = 7;
	public const int HERO_TREE = 8;
	/// <summary>
	/// Alias of HERO_ABU, value 0.
	/// </summary>
	public const int ABU = HERO_ABU;
		
	//-------------------------
	public const int NPC_CAN = 0;
	/// <summary>
	/// NPC_ values are positions in NPC_NAME and NPC_ID_NAME; both arrays hold NPC_NUM (11)
	/// entries, and getNpcID returns these positions.
	/// </summary>
	public const int NPC_MOONGCHI = 1;
	public const int NPC_BOTTLE = 2;
	public const int NPC_ROTTEN_APPLE = 3;
	public const int NPC_ROTTEN_HAMBUGER = 4;
	public const int NPC_ROTTEN_CHICKEN = 5;
	public const int NPC_DUNG_FLY = 6;
	public const int NPC_MOSQUITO = 7;
	public const int NPC_COCKROACH = 8;
	/// <summary>
	/// Declared before NPC_BOSS but numbered 10, the last slot; NPC_ID_NAME[10] is "enemy_01_gate"
	/// while NPC_NAME[10] is an empty string.
	/// </summary>
	public const int GATE_TRASH_CAN = 10;
	public const int NPC_BOSS = 9;
	public const int NPC_NUM = 11;
	/// <summary>
	/// These are const copies with literal values, so they do not follow any later renumbering of
	/// the controller states named in the trailing comments.
	/// </summary>
	public const int STATE_NPC_MOVE = 0;	// CharNpcController.STATE_MOVE_LEFT
	public const int STATE_NPC_DIE = 3;		// CharNpcController.STATE_DIE
	public const int HERO_IDLE_ANI = 0;		// CharHeroController.STATE_IDLE
	public const int EFFECT_ID_ADVANCE_VICTORY = 8;

	//--------------------------
	public const int ITEM_NONE = -1;
	/// <summary>
	/// ITEM_STAR and ITEM_COIN index ITEM_NAME, and ITEM_NUM is its length; ITEM_NONE (-1) is what
	/// getItemID returns for an unrecognised name.
	/// </summary>
	public const int ITEM_STAR = 0;
	public const int ITEM_COIN = 1;
	public const int ITEM_NUM = 2;

	//--------------------------
	public const int TYPE_MINI	= 0;
	public const int TYPE_SMALL	= 1;
	public const int TYPE_MEDIUM = 2;
	public const int TYPE_LARGE	= 3;
	public const int TYPE_LARGE4	= 4;
	public const int TYPE_LARGE5	= 5;

	//--------------------------
	public const int CATEGORY_COLOR = 1;
	/// <summary>
	/// Categories start at 1, not 0.
	/// </summary>
	public const int CATEGORY_NUMBER = 2;
	public const int CATEGORY_SHAPE = 3;
	public const int CATEGORY_FRUIT = 4;
	public const int CATEGORY_VEGETABLE = 5;
	public const int CATEGORY_VEHICLE = 6;

	//---------------------
	public const int ID_TOMMY_001 = 0;
	/// <summary>
	/// Six tommy IDs 0 to 5, matching the six entries of TOMMY_NAME and TOMMY_PREFEB_NAME.
	/// </summary>
	public const int ID_TOMMY_002 = 1;
	public const int ID_TOMMY_003 = 2;
	public const int ID_TOMMY_004 = 3;
	public const int ID_TOMMY_005 = 4;
	public const int ID_TOMMY_006 = 5;
	
	//---------------------
	public const int ID_PILO_001 = 0;
	/// <summary>
	/// Each friend gets three consecutive IDs, one per growth step; getFriendID picks the _001 ID
	/// and adds 0, 1 or 2 by level. This numbering starts with PILO and does not follow the HERO_
	/// order.
	/// </summary>
	public const int ID_PILO_002 = 1;
	public const int ID_PILO_003 = 2;
	
	public const int ID_PIPI_001 = 3;
	public const int ID_PIPI_002 = 4;
	public const int ID_PIPI_003 = 5;
	
	public const int ID_KOKOMY_001 = 6;
	public const int ID_KOKOMY_002 = 7;
	public const int ID_KOKOMY_003 = 8;
	
	public const int ID_TOTO_001 = 9;
	public const int ID_TOTO_002 = 10;
	public const int ID_TOTO_003 = 11;
	
	public const int ID_PUTTY_001 = 12;
	public const int ID_PUTTY_002 = 13;
	public const int ID_PUTTY_003 = 14;
	
	public const int ID_ABU_001 = 15;
	public const int ID_ABU_002 = 16;
	public const int ID_ABU_003 = 17;
	/// <summary>
	/// Aliases of the three ABU IDs, 15 to 17.
	/// </summary>
	public const int ABU_LV_1 = ID_ABU_001;
	public const int ABU_LV_2 = ID_ABU_002;
	public const int ABU_LV_3 = ID_ABU_003;
	
	public const int ID_EL_001 = 18;
	public const int ID_EL_002 = 19;
	public const int ID_EL_003 = 20;
	
	public const int ID_TREE_001 = 21;
	public const int ID_TREE_002 = 22;
	public const int ID_TREE_003 = 23;

	//---------------------
	public static int ID_A = 0;
	/// <summary>
	/// Letter positions 0 to 25 in ALPHABET_BIG_NAME; they are static fields, not const, so callers
	/// can reassign them.
	/// </summary>
	public static int ID_B = 1;
	public static int ID_C = 2;
	public static int ID_D = 3;
	public static int ID_E = 4;
	public static int ID_F = 5;
	public static int ID_G = 6;
	public static int ID_H = 7;
	public static int ID_I = 8;
	public static int ID_J = 9;
	public static int ID_K = 10;
	public static int ID_L = 11;
	public static int ID_M = 12;
	public static int ID_N = 13;
	public static int ID_O = 14;
	public static int ID_P = 15;
	public static int ID_Q = 16;
	public static int ID_R = 17;
	public static int ID_S = 18;
	public static int ID_T = 19;
	public static int ID_U = 20;
	public static int ID_V = 21;
	public static int ID_W = 22;
	public static int ID_X = 23;
	public static int ID_Y = 24;
	public static int ID_Z = 25;
	
	/// <summary>
	/// Equals ALPHABET_BIG_NAME.Length, but getAlphabetID loops over the array's own length and
	/// does not read this field.
	/// </summary>
	public static int ALPHABET_NUM = 26;
	/// <summary>
	/// Upper-case letters only; getAlphabetID compares them with string.Equals, which is ordinal
	/// and case-sensitive, so "a" gives -1.
	/// </summary>
	public static string[] ALPHABET_BIG_NAME =
	{
		"A",
		"B",
		"C",
		"D",
		"E",
		"F",
		"G",
		"H",
		"I",
		"J",
		"K",
		"L",
		"M",
		"N",
		"O",
		"P",
		"Q",
		"R",
		"S",
		"T",
		"U",
		"V",
		"W",
		"X",
		"Y",
		"Z"
	};

	public static int HERO_MODE_1 = 0;
	public static int HERO_MODE_2 = 1;
	public static int HERO_MODE_3 = 2;
	/// <summary>
	/// These names also build PlayerPrefs keys in getHeroLevel and setHeroLevel: name plus
	/// "_LEVEL", so HERO_TS reads "TS_LEVEL". Renaming an entry leaves the saved level under the
	/// old key.
	/// </summary>
	public static string[] HERO_NAME =
	{
			"ABU",
			"EL",
			"KOKOMY",
			"PILO",
			"PIPI1",
			"PUTTY",
			"TOTO",
			"TS",
			"TREE"
	};

	//-----------------------------------------
	public static string[,] FRIEND_TEXTURE =
	{
		{"Abu256","Abu256_level2","Abu256_level3"},
		{"El_256","El_256_level2","El_256_level3"},
		{"kokomy_256","kokomy_256_level2","kokomy_256_level3"},
		{"Pilo_256","Pilo_256_level2","Pilo_256_level3"},
		{"Pipi_256","Pipi_256_level2","Pipi_256_level3"},
		{"putty_256","putty_256_level2","putty_256_level3"},
		{"toto_256","toto_256_level2","toto_256_level3"},
		{"Abu256","Abu256_level2","Abu256_level3"},
		{"tree_Small","tree_Middle","tree_big"}
	};

	/// <summary>
	/// One entry per HERO_ index, nine in all.
	/// </summary>
	public static string[] FRIEND_MATERIAL =
	{
			"Abu256",
			"El_256",
			"kokomy_256",
			"Pilo_256",
			"Pipi_256",
			"putty_256",
			"toto_256",
			"TS",
			"TREE"
		};

	/// <summary>
	/// Parallel to HERO_NAME; indexed by the HERO_ constants.
	/// </summary>
	public static string[] FRIEND_PREFEB_NAME =
	{
			"ui_character_abu",
			"ui_character_el",
			"ui_character_kokomy",
			"ui_character_pilo",
			"ui_character_pipi",
			"ui_character_putty",
			"ui_character_toto",
			"TS",
			"ui_character_tree"
		};

	/// <summary>
	/// Values 0 to 6 equal the first seven HERO_ constants and index CHARACTER_ICON_NAME; there is
	/// no entry here for TS or TREE.
	/// </summary>
	public static int CHARACTER_ID_ABU		= 0;
	public static int CHARACTER_ID_EL		= 1;
	public static int CHARACTER_ID_KOKOMY	= 2;
	public static int CHARACTER_ID_PILO	= 3;
	public static int CHARACTER_ID_PIPI	= 4;
	public static int CHARACTER_ID_PUTTY	= 5;
	public static int CHARACTER_ID_TOTO	= 6;

	/// <summary>
	/// Seven entries, so only indices 0 to 6 are valid; HERO_TS (7) or HERO_TREE (8) would be out
	/// of range.
	/// </summary>
	public static string[] CHARACTER_ICON_NAME =
	{
		"abu_icon",
		"el_icon",
		"kokomy_icon",
		"pilo_icon",
		"pipi_icon",
		"putty_icon",
		"toto_icon"
	};

	//-----------------------------------------
	public static string[] NPC_NAME =
	{
		"npc_can",
		"npc_moongchi",
		"npc_bottle",
		"npc_rotten_apple",
		"npc_rotten_hambuger",
		"npc_rotten_chicken",
		"npc_dung_fly",
		"npc_mosquito",
		"npc_cockroach",
		"npc_boss",
		""
	};

	/// <summary>
	/// getNpcID compares a name with these strings, and the matching position becomes the NPC ID.
	/// </summary>
	public static string[] NPC_ID_NAME =
	{
		"enemy_01_00",
		"enemy_01_01",
		"enemy_01_02",
		"enemy_01_03",
		"enemy_01_04",
		"enemy_01_05",
		"enemy_01_06",
		"enemy_01_07",
		"enemy_01_08",
		"enemy_01_boss",
		"enemy_01_gate"
	};

	/// <summary>
	/// Indexed by ITEM_STAR and ITEM_COIN.
	/// </summary>
	public static string[] ITEM_NAME =
	{
		"item_star1",
		"item_coin"
	};
	
	//----------------------------------------
	public const int PARTICLE_TOMMY_STAR			= 0;
	public const int PARTICLE_TOMMY_STAR_SHOT		= 1;
	public const int PARTICLE_TOTO_01				= 2;
	public const int PARTICLE_ABU_01				= 3;
	public const int PARTICLE_KOKOMY_01				= 4;
	public const int PARTICLE_MOONGCHI_01			= 5;
	public const int PARTICLE_ROBOT_SHOT			= 6;
	public const int PARTICLE_ROBOT_HURT			= 7;
	public const int PARTICLE_ZOMBIE_HURT			= 8;
	public const int PARTICLE_ZOMBIE_SHOT			= 9;
	public const int PARTICLE_HERO_HURT				= 10;
	public const int PARTICLE_KNIGHT_SHOT			= 11;
	public const int PARTICLE_KNIGHT_HURT			= 12;
	public const int PARTICLE_DRAGON_SHOT			= 13;
	public const int PARTICLE_DRAGON_HURT			= 14;
	public const int PARTICLE_CAN_SHOT				= 15;
	public const int PARTICLE_BOTTLE_SHOT			= 16;
	public const int PARTICLE_BOTTLE_HURT			= 17;
	public const int PARTICLE_MOONGCHI_SHOT			= 18;
	public const int PARTICLE_APPLE_HURT			= 19;
	public const int PARTICLE_HAMBUGER_SHOT			= 20;
	public const int PARTICLE_CHICKEN_HURT			= 21;
	public const int PARTICLE_ROACH_HURT			= 22;
	public const int PARTICLE_FLY_SHOT				= 23;
	public const int PARTICLE_MOSQUITO_HURT			= 24;
	public const int PARTICLE_ROACH_EGG				= 25;
	public const int PARTICLE_BOSS_SHOT				= 26;
	public const int PARTICLE_PUTTY_SHOT			= 27;
	public const int PARTICLE_PUTTY01_HURT			= 28;
	public const int PARTICLE_PUTTY02_HURT			= 29;
	public const int PARTICLE_PUTTY03_HURT			= 30;
	public const int PARTICLE_ABU_SHOT				= 31;
	public const int PARTICLE_ABU_HURT				= 32;
	public const int PARTICLE_PILO01_SHOT			= 33;
	public const int PARTICLE_PILO02_SHOT			= 34;
	public const int PARTICLE_PILO03_SHOT			= 35;
	public const int PARTICLE_KOKOMY_SHOT			= 36;
	public const int PARTICLE_KOKOMY_SHOT2			= 37;
	public const int PARTICLE_EL_BUFF_AP			= 38;
	public const int PARTICLE_EL_BUFF_DP			= 39;
	public const int PARTICLE_EL_SHOT_AP			= 40;
	public const int PARTICLE_EL_SHOT_DP			= 41;
	public const int PARTICLE_PIPI_SHOT				= 42;
	public const int PARTICLE_PIPI_HEALING			= 43;
	public const int PARTICLE_NUMBER				= 44;
	public const int PARTICLE_NUMBER_HERO			= 45;
	public const int PARTICLE_LETSGO				= 46;
	public const int PARTICLE_HAND					= 47;
	/// <summary>
	/// Equals the 48 entries of PARTICLE_NAME; a new particle needs a constant here and a name at
	/// the same position there.
	/// </summary>
	public const int PARTICLE_NUM 					= 48;
	/// <summary>
	/// The aliases below reuse existing slots rather than adding new ones, so they need no new
	/// PARTICLE_NAME entries.
	/// </summary>
	public const int PARTICLE_LETGSGO				= PARTICLE_LETSGO;
	public const int HP_PARTICLE					= PARTICLE_NUMBER_HERO;
	public const int PARTICLE_APPLE_SHARD			= PARTICLE_APPLE_HURT;
	public const int PARTICLE_SHARD					= PARTICLE_ZOMBIE_SHOT;


	//----------------------------------------
	public const int BULLET_TOMMY_STAR	= 0;
	/// <summary>
	/// Player-side bullet indices into BULLET_NAME, whose 25 entries match BULLET_NUM; the numbers
	/// are in the order the bullets were listed, not grouped by character, so TOTO_02 comes after
	/// the tommy bullets.
	/// </summary>
	public const int BULLET_TOTO_01		= 1;
	public const int BULLET_PILO_01		= 2;	
	public const int BULLET_ABU_01		= 3;
	public const int BULLET_PUTTY_01	= 4;
	public const int BULLET_KOKOMY_01	= 5;
	public const int BULLET_KOKOMY_02	= 6;
	public const int BULLET_TOMMY_HERO	= 7;
	public const int BULLET_TOMMY_HERO2	= 8;
	public const int BULLET_TOMMY_HERO3	= 9;	
	public const int BULLET_TOMMY_ROBOT	= 10;
	public const int BULLET_TOMMY_ZOMBIE = 11;
	public const int BULLET_TOMMY_KNIGHT = 12;
	public const int BULLET_TOMMY_DRAGON = 13;
	public const int BULLET_TOTO_02 = 14;
	public const int BULLET_TOTO_03 = 15;
	public const int BULLET_SUCK	= 16;
	public const int BULLET_PUTTY_02	= 17;
	public const int BULLET_PUTTY_03	= 18;
	public const int BULLET_ABU_02 = 19;
	public const int BULLET_ABU_03 = 20;
	public const int BULLET_KOKOMY_03 = 21;
	public const int BULLET_KOKOMY_04 = 22;
	public const int BULLET_KOKOMY_05 = 23;
	public const int BULLET_KOKOMY_06 = 24;	
	public const int BULLET_NUM = 25;

	//-----------------------------------
	public const int BULLET_BOTTLE_01 = 0;
	/// <summary>
	/// NPC bullets use their own index space 0 to 10 into BULLET_NPC_NAME; the same numbers also
	/// occur among the BULLET_ constants, so a value is only meaningful together with the array it
	/// indexes.
	/// </summary>
	public const int BULLET_HAMBUGER = 1;
	public const int BULLET_HAMBUGER_BOTTOM = 2;
	public const int BULLET_FLY = 3;
	public const int BULLET_BOSS_BOTTLE = 4;
	public const int BULLET_BOSS_CAN = 5;
	public const int BULLET_BOSS_MOONGCHI = 6;
	public const int BULLET_BOSS_APPLE = 7;
	public const int BULLET_BOSS_HAMBUGER = 8;
	public const int BULLET_BOSS_CHICKEN = 9;
	public const int BULLET_BOSS_STUMBLE = 10;
	public const int BULLET_NPC_NUM = 11;

	/// <summary>
	/// Parallel to TOMMY_PREFEB_NAME; both are indexed by the ID_TOMMY_ constants.
	/// </summary>
	public static string[] TOMMY_NAME =
	{
		"TOMMY",
		"KNIGHT",
		"DRAGON",
		"ZOMBIE",
		"ROBOT",
		"HERO"
	};

	/// <summary>
	/// Prefab paths that include a folder prefix, unlike the bare names in the other tables.
	/// </summary>
	public static string[] TOMMY_PREFEB_NAME =
	{
		"tommy/tommy01",
		"tommy/tommy02",
		"tommy/tommy03",
		"tommy/tommy04",
		"tommy/tommy05",
		"tommy/tommy06"
	};

	/// <summary>
	/// Position must match the BULLET_ constant with the same name.
	/// </summary>
	public static string[] BULLET_NAME = 
	{
		"bullet_tommy_star",
		"bullet_toto_01",
		"bullet_pilo_01",
		"bullet_abu_01",
		"bullet_putty_01",
		"bullet_kokomy_01",
		"bullet_kokomy_02",
		"bullet_tommy_hero1",
		"bullet_tommy_hero2",
		"bullet_tommy_hero3",
		"bullet_tommy_robot",
		"bullet_tommy_zombie",
		"bullet_tommy_knight",
		"bullet_tommy_dragon",
		"bullet_toto_02",
		"bullet_toto_03",
		"bullet_suck",
		"bullet_putty_02",
		"bullet_putty_03",
		"bullet_abu_02",
		"bullet_abu_03",
		"bullet_kokomy_03",
		"bullet_kokomy_04",
		"bullet_kokomy_05",
		"bullet_kokomy_06"
	};

	/// <summary>
	/// Position must match the NPC bullet constant with the same name.
	/// </summary>
	public static string[] BULLET_NPC_NAME = 
	{
		"bullet_bottle_01",
		"bullet_hambuger",
		"bullet_hambuger_bottom",
		"bullet_fly",
		"bullet_boss_bottle",
		"bullet_boss_can",
		"bullet_boss_moongchi",
		"bullet_boss_apple",
		"bullet_boss_hambuger",
		"bullet_boss_chicken",
		"bullet_boss_stumble"
	};

	//------------------------------------------
	public static string[] PARTICLE_NAME = 
	{
		"particle_tommy_star",
		"particle_tommy_star_shot",
		"particle_toto_01",
		"particle_abu_01",
		"particle_kokomy_01",
		"particle_moongchi_01",
		"particle_robot_shot",
		"particle_robot_hurt",
		"particle_zombie_hurt",
		"particle_zombie_shot",
		"particle_hero_hurt",
		"particle_knight_shot",
		"particle_knight_hurt",
		"particle_dragon_shot",
		"particle_dragon_hurt",
		"particle_can_shot",
		"particle_bottle_shot",
		"particle_bottle_hurt",
		"particle_moongchi_shot",
		"particle_apple_hurt",
		"particle_hambuger_shot",
		"particle_chicken_hurt",
		"particle_roach_hurt",
		"particle_fly_shot",
		"particle_mosquito_hurt",
		"particle_roach_egg",
		"particle_boss_shot",
		"particle_putty_shot",
		"particle_putty01_hurt",
		"particle_putty02_hurt",
		"particle_putty03_hurt",
		"particle_abu_shot",
		"particle_abu_hurt",
		"particle_pilo01_shot",
		"particle_pilo02_shot",
		"particle_pilo03_shot",
		"particle_kokomy_shot",
		"particle_kokomy_shot2",
		"particle_el_buff_ap",
		"particle_el_buff_dp",
		"particle_el_shot_ap",
		"particle_el_shot_dp",
		"particle_pipi_shot",
		"particle_pipi_healing",
		"particle_number",
		"particle_number_hero",
		"particle_letsgo",
		"particle_hand"
	};

	//---------------------------------------
	public const int GROWUP_NUM	= 6;

	/// <summary>
	/// One row per HERO_ index and GROWUP_NUM (6) columns. Row 3 (PILO) rises from 0.7 to 2.5 in
	/// steps of 0.36, and the other growing rows step by 0.26 or 0.24 to 2.0. Rows 7 and 8 (TS,
	/// TREE) stay at 1.0.
	/// </summary>
	public static float[,] GROWUP_SIZE = {
		{0.7f, 0.96f, 1.22f, 1.48f, 1.74f, 2.0f},
		{0.7f, 0.96f, 1.22f, 1.48f, 1.74f, 2.0f},
		{0.8f, 1.04f, 1.28f, 1.52f, 1.76f, 2.0f},
		{0.7f, 1.06f, 1.42f, 1.78f, 2.14f, 2.5f},
		{0.8f, 1.04f, 1.28f, 1.52f, 1.76f, 2.0f},
		{0.7f, 0.96f, 1.22f, 1.48f, 1.74f, 2.0f},
		{0.7f, 0.96f, 1.22f, 1.48f, 1.74f, 2.0f},
		{1.0f, 1.0f, 1.0f, 1.0f, 1.0f, 1.0f},
		{1.0f, 1.0f, 1.0f, 1.0f, 1.0f, 1.0f}
	};

	/// <summary>
	/// In the seven character rows each column is 0.2 lower than the one before it, from 2.0 down
	/// to 1.0; the DP and AP tables below hold the same numbers.
	/// </summary>
	public static float[,] GROWUP_VALUE_HP = {
		{2.0f, 1.8f, 1.6f, 1.4f, 1.2f, 1.0f},
		{2.0f, 1.8f, 1.6f, 1.4f, 1.2f, 1.0f},
		{2.0f, 1.8f, 1.6f, 1.4f, 1.2f, 1.0f},
		{2.0f, 1.8f, 1.6f, 1.4f, 1.2f, 1.0f},
		{2.0f, 1.8f, 1.6f, 1.4f, 1.2f, 1.0f},
		{2.0f, 1.8f, 1.6f, 1.4f, 1.2f, 1.0f},
		{2.0f, 1.8f, 1.6f, 1.4f, 1.2f, 1.0f},
		{1.0f, 1.0f, 1.0f, 1.0f, 1.0f, 1.0f},
		{1.0f, 1.0f, 1.0f, 1.0f, 1.0f, 1.0f}
	};

	public static float[,] GROWUP_VALUE_DP = {
		{2.0f, 1.8f, 1.6f, 1.4f, 1.2f, 1.0f},
		{2.0f, 1.8f, 1.6f, 1.4f, 1.2f, 1.0f},
		{2.0f, 1.8f, 1.6f, 1.4f, 1.2f, 1.0f},
		{2.0f, 1.8f, 1.6f, 1.4f, 1.2f, 1.0f},
		{2.0f, 1.8f, 1.6f, 1.4f, 1.2f, 1.0f},
		{2.0f, 1.8f, 1.6f, 1.4f, 1.2f, 1.0f},
		{2.0f, 1.8f, 1.6f, 1.4f, 1.2f, 1.0f},
		{1.0f, 1.0f, 1.0f, 1.0f, 1.0f, 1.0f},
		{1.0f, 1.0f, 1.0f, 1.0f, 1.0f, 1.0f}
	};

	public static float[,] GROWUP_VALUE_AP = {
		{2.0f, 1.8f, 1.6f, 1.4f, 1.2f, 1.0f},
		{2.0f, 1.8f, 1.6f, 1.4f, 1.2f, 1.0f},
		{2.0f, 1.8f, 1.6f, 1.4f, 1.2f, 1.0f},
		{2.0f, 1.8f, 1.6f, 1.4f, 1.2f, 1.0f},
		{2.0f, 1.8f, 1.6f, 1.4f, 1.2f, 1.0f},
		{2.0f, 1.8f, 1.6f, 1.4f, 1.2f, 1.0f},
		{2.0f, 1.8f, 1.6f, 1.4f, 1.2f, 1.0f},
		{1.0f, 1.0f, 1.0f, 1.0f, 1.0f, 1.0f},
		{1.0f, 1.0f, 1.0f, 1.0f, 1.0f, 1.0f}
	};

	/// <summary>
	/// Jagged table with one row per NPC index. Row 8 (NPC_COCKROACH) has six entries starting at
	/// 0.7 and the others have five, so the column index 5 exists only in row 8. Rows 9 and 10
	/// (boss, gate) stay at 1.0.
	/// </summary>
	public static float [][] NPC_SIZE = new float[][]{
		new float[] { 1.0f, 1.5f, 2.0f, 2.5f, 3.0f },
		new float[] { 1.0f, 1.5f, 2.0f, 2.5f, 3.0f },
		new float[] { 1.0f, 1.5f, 2.0f, 2.5f, 3.0f },
		new float[] { 1.0f, 1.5f, 2.0f, 2.5f, 3.0f },
		new float[] { 1.0f, 1.5f, 2.0f, 2.5f, 3.0f },
		new float[] { 1.0f, 1.5f, 2.0f, 2.5f, 3.0f },
		new float[] { 1.0f, 1.5f, 2.0f, 2.5f, 3.0f },
		new float[] { 1.0f, 1.5f, 2.0f, 2.5f, 3.0f },
		new float[] { 0.7f,1.0f, 1.5f, 2.0f, 2.5f, 3.0f },
		new float[] { 1.0f, 1.0f, 1.0f, 1.0f, 1.0f },
		new float[] { 1.0f, 1.0f, 1.0f, 1.0f, 1.0f }
	};

	/// <summary>
	/// Same shape as NPC_SIZE; row 8 has six entries and starts at 0.2.
	/// </summary>
	public static float [][] NPC_SIZE_HP = new float[][]{
		new float[] { 1.0f, 2.0f, 3.0f, 4.0f, 5.0f },
		new float[] { 1.0f, 2.0f, 3.0f, 4.0f, 5.0f },
		new float[] { 1.0f, 2.0f, 3.0f, 4.0f, 5.0f },
		new float[] { 1.0f, 2.0f, 3.0f, 4.0f, 5.0f },
		new float[] { 1.0f, 2.0f, 3.0f, 4.0f, 5.0f },
		new float[] { 1.0f, 2.0f, 3.0f, 4.0f, 5.0f },
		new float[] { 1.0f, 2.0f, 3.0f, 4.0f, 5.0f },
		new float[] { 1.0f, 2.0f, 3.0f, 4.0f, 5.0f },
		new float[] { 0.2f,1.0f, 2.0f, 3.0f, 4.0f, 5.0f },
		new float[] { 1.0f, 1.0f, 1.0f, 1.0f, 1.0f },
		new float[] { 1.0f, 1.0f, 1.0f, 1.0f, 1.0f }
	};

	/// <summary>
	/// Same shape and values as NPC_SIZE_HP.
	/// </summary>
	public static float [][] NPC_SIZE_EXP = new float[][]{
		new float[] { 1.0f, 2.0f, 3.0f, 4.0f, 5.0f },
		new float[] { 1.0f, 2.0f, 3.0f, 4.0f, 5.0f },
		new float[] { 1.0f, 2.0f, 3.0f, 4.0f, 5.0f },
		new float[] { 1.0f, 2.0f, 3.0f, 4.0f, 5.0f },
		new float[] { 1.0f, 2.0f, 3.0f, 4.0f, 5.0f },
		new float[] { 1.0f, 2.0f, 3.0f, 4.0f, 5.0f },
		new float[] { 1.0f, 2.0f, 3.0f, 4.0f, 5.0f },
		new float[] { 1.0f, 2.0f, 3.0f, 4.0f, 5.0f },
		new float[] { 0.2f,1.0f, 2.0f, 3.0f, 4.0f, 5.0f },
		new float[] { 1.0f, 1.0f, 1.0f, 1.0f, 1.0f },
		new float[] { 1.0f, 1.0f, 1.0f, 1.0f, 1.0f }
	};

	//---------------------------------

	public static LevelInfo[] levelInfoList = null;

	/// <summary>
	/// Each of these caches stays null until its getter first runs. After that the getter does not
	/// read its table again, so new table contents take effect only if the field is set back to
	/// null.
	/// </summary>
	public static WordInfo[] wordInfoList  = null;

	public static CharInfo[] tommyInfoList  = null;
	public static CharInfo[] npcInfoList  = null;

	public static GateInfo[] gateInfoList = null;
	public static CharFriendInfo[] friendInfoList = null;

	//-----------------------------------
	public static int getRetryCost()
	{
		// Reads the TS level from PlayerPrefs, adds 1 and multiplies by 20: level 0 costs 20 and
		// level 4 costs 100.
		int lv = getHeroLevel(GameDataManager.HERO_TS)+1;
		return lv*20;
	}

	//-----------------------------------
	public static void loadingDataInfo()
	{
		// Each call fills one cache. The indices only have to exist: getGateInfo(1,1) reads row
		// (1-1)*30+1 = 1, so the gate table must have at least two rows or the call throws.
		getLevelInfoList(0);
		getNpcInfo(0);
		getFriendInfo(0);
		getTommyInfo(0);
		getWordInfoList();
		getGateInfo(1,1);
	}

	//-------------------------
	public static int getAlphabetID(string alphabet)
	{
		// Returns -1 for null, for any string whose length is not 1 and for a character not in the
		// table.
		int id = -1;

		if( alphabet != null && alphabet.Length == 1 )
		{
			for( int i = 0; i < ALPHABET_BIG_NAME.Length; i++ )
			{
				if( alphabet.Equals(ALPHABET_BIG_NAME[i]) )
				{
					id = i;
					break;
				}				
			}
		}
		
		return id;
	}


	//--------------------------
	public static int getNpcID(string npcid)
	{
		// Starts at 0, so an unmatched name and "enemy_01_00" both give 0; a null npcid throws at
		// the Equals call.
		int id = 0;
		for( int i = 0; i < NPC_ID_NAME.Length; i++ )
		{
			if( npcid.Equals(NPC_ID_NAME[i]) )
			{
				id = i;
				break;
			}
		}

		return id;
	}


	//--------------------------
	public static int getItemID(string itemName)
	{
		int id = -1;

		// Only these two exact strings are mapped; every other name gives -1 (ITEM_NONE), and null
		// throws.
		if( itemName.Equals("item_001") )
		{
			id = ITEM_STAR;
		}		
		else if( itemName.Equals("item_--2") )
		{
			id = ITEM_COIN;
		}

		return id;
	}
	
	//-------------------------
	public static LevelInfo getLevelInfoList(int indexLevel)
	{
		if( levelInfoList == null )
		{
			// Each element of the returned array is parsed as one table row.
			string[] infoText = Util.getInfoText("info/level_info_table");
			
			levelInfoList = new LevelInfo[infoText.Length];

			for( int i = 0; i < levelInfoList.Length; i++ )
			{
				// Floats are parsed with InvariantCulture so "1.5" reads the same on devices whose
				// locale uses a decimal comma. A malformed field throws partway through, after
				// levelInfoList has been assigned, so later calls skip the load and find the rest
				// of the rows null.
				string[] item = getInfoList(infoText[i],8);
				
				levelInfoList[i] = new LevelInfo(item[0],
				                                 int.Parse(item[1]),
				                                 float.Parse(item[2], CultureInfo.InvariantCulture),
				                                 float.Parse(item[3], CultureInfo.InvariantCulture),
				                                 float.Parse(item[4], CultureInfo.InvariantCulture),
				                                 int.Parse(item[5])
				                                 ,long.Parse(item[6])
				                                 ,int.Parse(item[7]));
			}		
		}

		// An indexLevel outside the loaded rows throws IndexOutOfRangeException.
		return levelInfoList[indexLevel];
	}

	//----------------------------
	public static WordInfo getWordInfoList(int indexID)
	{
		// Fills the cache if needed; the returned array is ignored because wordInfoList is read
		// directly.
		getWordInfoList();

		return wordInfoList[indexID];
	}

	//---------------------
	public static int getWordInfoListNum()
	{
		return getWordInfoList().Length;
	}
	
	//----------------------------
	public static WordInfo[] getWordInfoList(int chapter, int stage)
	{
		// Ensures the cache is filled before the scan below.
		getWordInfoList();

		System.Collections.ArrayList list = new System.Collections.ArrayList();

		for( int i = 0; i < wordInfoList.Length; i++ )
		{
			if( wordInfoList[i].Chapter == chapter &&
			   wordInfoList[i].Stage == stage )
			{
				list.Add(wordInfoList[i]);
			}
		}

		WordInfo[] data = null;

		// With no match the result is null, not an empty array, so callers must check for null.
		if( list.Count > 0 )
		{
			data = new WordInfo[list.Count];
			for( int i = 0; i < list.Count; i++ )
			{
				data[i] = (WordInfo)list[i];
			}
		}

		return data;
	}

	//------------------------------
	public static WordInfo[] getWordInfoList()
	{
		if( wordInfoList == null )
		{
			string[] infoText = Util.getInfoText("info/word_table");
			
			wordInfoList = new WordInfo[infoText.Length];
			
			for( int i = 0; i < wordInfoList.Length; i++ )
			{
				// Five fields: the first four are parsed as ints and the fifth is kept as text.
				string[] item = getInfoList(infoText[i],5);
				
				wordInfoList[i] = new WordInfo(int.Parse(item[0]),                                   
				                               int.Parse(item[1]),
				                               int.Parse(item[2]),
				                               int.Parse(item[3]),
				                               item[4]);
			}		
		}
		
		return wordInfoList;
	}

	//-------------------------------------
	public static CharInfo getTommyInfo(int indexID)
	{
		if( tommyInfoList == null )
		{
			string[] infoText = Util.getInfoText("info/tommy_info_table");
		
			tommyInfoList = new CharInfo[infoText.Length];
			
			for( int i = 0; i < tommyInfoList.Length; i++ )
			{
				// Ten fields: the tenth is parsed as an int here, while getNpcInfo passes its
				// tenth field on as a string.
				string[] item = getInfoList(infoText[i],10);
				
				tommyInfoList[i] = new CharInfo(item[0],
				                                item[1],
				                                float.Parse(item[2], CultureInfo.InvariantCulture),
				                                float.Parse(item[3], CultureInfo.InvariantCulture),
				                                float.Parse(item[4], CultureInfo.InvariantCulture),
				                                float.Parse(item[5], CultureInfo.InvariantCulture),
				                                float.Parse(item[6], CultureInfo.InvariantCulture),
				                                float.Parse(item[7], CultureInfo.InvariantCulture),
				                                float.Parse(item[8], CultureInfo.InvariantCulture),
				                                int.Parse(item[9]));
						
			}		
		}
		
		return tommyInfoList[indexID];
	}

	//----------------------------------------
	public static CharInfo getNpcInfo(int indexID)
	{
		if( npcInfoList == null )
		{
			string[] infoText = Util.getInfoText("info/enemy_info_table");
			
			npcInfoList = new CharInfo[infoText.Length];
			
			for( int i = 0; i < npcInfoList.Length; i++ )
			{
				string[] item = getInfoList(infoText[i],10);
				
				npcInfoList[i] = new CharInfo(item[0],
				                              item[1],
				                              float.Parse(item[2], CultureInfo.InvariantCulture),
				                              float.Parse(item[3], CultureInfo.InvariantCulture),
				                              float.Parse(item[4], CultureInfo.InvariantCulture),
				                              float.Parse(item[5], CultureInfo.InvariantCulture),
				                              float.Parse(item[6], CultureInfo.InvariantCulture),
				                              float.Parse(item[7], CultureInfo.InvariantCulture),
				                              float.Parse(item[8], CultureInfo.InvariantCulture),
				                              item[9]);
			}		
		}
		
		return npcInfoList[indexID];
	}

	//-------------------------
	public static int getFriendID(int friendID, int level)
	{
		// Picks the _001 ID of the hero. HERO_TS and any unknown value leave id at 0, which equals
		// ID_PILO_001.
		int id = 0;
		switch( friendID )
		{
		case HERO_ABU:
			id = GameDataManager.ID_ABU_001;
			break;
		case HERO_EL:
			id = GameDataManager.ID_EL_001;
			break;
		case HERO_KOKOMY:
			id = GameDataManager.ID_KOKOMY_001;
			break;
		case HERO_PILO:
			id = GameDataManager.ID_PILO_001;
			break;
		case HERO_PIPI1:
			id = GameDataManager.ID_PIPI_001;
			break;
		case HERO_PUTTY:
			id = GameDataManager.ID_PUTTY_001;
			break;
		case HERO_TOTO:
			id = GameDataManager.ID_TOTO_001;
			break;
		case HERO_TREE:
			id = GameDataManager.ID_TREE_001;
			break;			
		}

		// Level below 9 keeps the base ID, 9 to 18 adds 1 and 19 or more adds 2; for example
		// HERO_ABU at level 12 gives 15 + 1 = 16, ID_ABU_002.
		if( level < 9 )
		{
		}
		else if( level >= 9 && level < 19 )
		{
			id += 1;
		}
		else if( level >= 19 )
		{
			id += 2;
		}

		return id;
	}

	//-----------------------------------
	public static GateInfo getGateInfo(int chapter, int stageNum)
	{		
		if( gateInfoList == null )
		{
			string[] infoText = Util.getInfoText("info/gate_info_table");
			
			gateInfoList = new GateInfo[infoText.Length];
									
			for( int i = 0; i < gateInfoList.Length; i++ )
			{
				string[] item = getInfoList(infoText[i],6);
				
				gateInfoList[i] = new GateInfo(item[0],
				                              item[1],
				                              int.Parse(item[2]),
				                              float.Parse(item[3], CultureInfo.InvariantCulture),
				                              float.Parse(item[4], CultureInfo.InvariantCulture),
				                              int.Parse(item[5]));
				
			}		
		}		
				
		// Each chapter takes 30 rows: chapter 2, stage 5 reads row (2-1)*30+5 = 35. With stageNum
		// from 1 upward, row 0 is reached only with chapter 1 and stage 0.
		return gateInfoList[(chapter-1)*30+stageNum];
	}

	//----------------------------
	public static CharFriendInfo getFriendInfo(int indexID)
	{

		if( friendInfoList == null )
		{
			string[] infoText = Util.getInfoText("info/friend_info_table");
			
			friendInfoList = new CharFriendInfo[infoText.Length];

			for( int i = 0; i < friendInfoList.Length; i++ )
			{
				// Logs each raw row before it is parsed, so the last line logged before a parse
				// exception is the row that failed.
				Util.print(className, "[getFriendInfo]"+infoText[i]);
				// Eleven fields: the first two are kept as strings and the other nine are parsed
				// as floats.
				string[] item = getInfoList(infoText[i],11);
				
				friendInfoList[i] = new CharFriendInfo(item[0],
				                                    item[1],
				                                    float.Parse(item[2], CultureInfo.InvariantCulture),
				                                    float.Parse(item[3], CultureInfo.InvariantCulture),
				                                    float.Parse(item[4], CultureInfo.InvariantCulture),
				                                    float.Parse(item[5], CultureInfo.InvariantCulture),
				                                    float.Parse(item[6], CultureInfo.InvariantCulture),
				                                    float.Parse(item[7], CultureInfo.InvariantCulture),
				                                    float.Parse(item[8], CultureInfo.InvariantCulture),
				                                    float.Parse(item[9], CultureInfo.InvariantCulture),
				                                    float.Parse(item[10], CultureInfo.InvariantCulture)
				                                    );
				
			}		
		}
		
		return friendInfoList[indexID];
	}

	//-----------------------------
	public static StageWave getStageWave(int indexChapter, int indexStage)
	{		
		StageWave stageWave = null;

		// Builds a path such as "info/chapter1/stage_wave_1_2" for chapter 1, stage 2; nothing is
		// cached, so each call reads and parses the file again.
		string[] infoText = Util.getInfoText("info/chapter"+indexChapter+"/stage_wave_"+indexChapter+"_"+indexStage);
		
		WaveInfo[] item = new WaveInfo[infoText.Length];
		for( int i = 0; i < item.Length; i++ )
		{
			// Twelve fields are assigned in order to the WaveInfo properties below, with floats
			// parsed in InvariantCulture.
			string[] info = getInfoList(infoText[i],12);

			item[i] = new WaveInfo();
			item[i].Num 			= int.Parse(info[0]);
			item[i].StageWaveId 	= info[1];
			item[i].Chapter			= int.Parse(info[2]);
			item[i].Stage			= int.Parse(info[3]);
			item[i].Wave			= int.Parse(info[4]);
			item[i].Start			= float.Parse(info[5], CultureInfo.InvariantCulture);
			item[i].Next			= float.Parse(info[6], CultureInfo.InvariantCulture);
			item[i].End				= float.Parse(info[7], CultureInfo.InvariantCulture);
			item[i].Monster			= info[8];
			item[i].Level			= int.Parse(info[9]);
			item[i].Size			= int.Parse(info[10]);
			item[i].Percent			= float.Parse(info[11], CultureInfo.InvariantCulture);
		}
		
		stageWave = new StageWave();
		stageWave.setWaveList(item);
			
		return stageWave;
	}

	/// <summary>
	/// Cache for getReward; null until its first call.
	/// </summary>
	public static RewardGroup rewardGroup = null;
	
	public static RewardInfo getReward(string indexID)
	{		
		if( rewardGroup == null )
		{
			string[] infoText = Util.getInfoText("info/reward_group_table");
			
			RewardInfo[] item = new RewardInfo[infoText.Length];
			for( int i = 0; i < item.Length; i++ )
			{
				// Asks for twelve slots but reads only the first four; getInfoList fills the
				// unused slots with copies of the last field, so shorter rows still parse.
				string[] info = getInfoList(infoText[i],12);
				
				item[i] = new RewardInfo();
				item[i].ID 			= info[0];
				item[i].Item 		= info[1];
				item[i].Count		= int.Parse(info[2]);
				item[i].Percent		= float.Parse(info[3], CultureInfo.InvariantCulture);
			}
			
			rewardGroup = new RewardGroup();
			rewardGroup.setRewardList(item);
		}
		
		// The lookup by ID is done by RewardGroup.getRewardInfo.
		return rewardGroup.getRewardInfo(indexID);
	}
	
	//-------------------
	public static string[] getInfoList(string text, int infoNum)
	{
		// Always returns exactly infoNum slots. For "a\tb\tc" with infoNum 4 the result is "a",
		// "b", "c", "c": once no tab is left, every remaining slot gets the trimmed rest of the
		// text.
		string[] item = new string[infoNum];
		
		for( int i = 0; i < item.Length; i++ )
		{
			int tab = text.IndexOf('\t');
			if( tab >= 0 )
			{
				// Takes the text up to the tab; spaces just before the tab stay in the field.
				item[i] = text.Substring(0,tab);						
				// TrimStart drops the tab and any whitespace after it, including further tabs, so
				// "a\t\tc" yields "a", "c" and an empty field shifts the later columns left. When
				// a row has more fields than infoNum, the extra ones are dropped.
				text = text.Substring(tab).TrimStart();
			}
			else
			{
				item[i] = text.Substring(0).Trim();
			}
		}
		
		return item;
	}

	//--------------------------------------
	public const string LEVEL = "_LEVEL";
	/// <summary>
	/// Key is HERO_NAME[indexHero] + "_LEVEL" with default 0; indexHero must be 0 to 8.
	/// </summary>
	public static int getHeroLevel(int indexHero)
	{
		int level = 0;
	
		level = PlayerPrefs.GetInt(HERO_NAME[indexHero]+LEVEL, 0);
	
		return level;
	}
	
	//--------------------------------------
	public static void setHeroLevel(int indexHero, int levelValue)
	{
		PlayerPrefs.SetInt(HERO_NAME[indexHero]+LEVEL, levelValue);
	}
	
	//--------------------------------------
	public const string EXP	= "HERO_EXP";
	/// <summary>
	/// Stored as a string because PlayerPrefs has no long type. The key is shared and not per hero,
	/// and long.Parse throws if the stored text is not a number.
	/// </summary>
	public static long getHeroExp()
	{
		string expValue = "0";
	
		expValue = PlayerPrefs.GetString(EXP,expValue);

		return long.Parse(expValue);
	}
	
	//--------------------------------------
	public static void setHeroExp(long expValue)
	{
		PlayerPrefs.SetString(EXP, expValue.ToString());
	}

	//--------------------------------------
	public const string STAGE = "STAGE_INFO";
	/// <summary>
	/// Defaults to stage 1 when nothing is saved.
	/// </summary>
	public static int getStage()
	{
		int stage = 1;
	
		stage = PlayerPrefs.GetInt(STAGE,stage);
	
		return stage;
	}
	
	//--------------------------------------
	public static void setStage(int stageValue)
	{
		PlayerPrefs.SetInt(STAGE, stageValue);
	}

	//--------------------------------------
	public const string CLEAR_STAGE = "CLEAR_STAGE";
	public static int getClearStage()
	{
		int stage = 0;
	
		stage = PlayerPrefs.GetInt(CLEAR_STAGE,stage);
	
		return stage;
	}
	
	//--------------------------------------
	public static void setClearStage(int stageValue)
	{
		// Only raises the saved value: a stageValue less than or equal to the current one is
		// ignored, so initClearStage is the only way to go back to 0.
		int stage = getClearStage();

		if( stage < stageValue )
		{
			PlayerPrefs.SetInt(CLEAR_STAGE, stageValue);
		}
	}

	//------------
	public static void initClearStage()
	{
		PlayerPrefs.SetInt(CLEAR_STAGE, 0);
	}

	//--------------------------------------
	public const string CHAPTER = "CHAPTER_INFO";
	/// <summary>
	/// Defaults to chapter 1 when nothing is saved.
	/// </summary>
	public static int getChapter()
	{
		int chapter = 1;
	
		chapter = PlayerPrefs.GetInt(CHAPTER,chapter);
	
		return chapter;
	}
	
	//--------------------------------------
	public static void setChapter(int chapterValue)
	{
		PlayerPrefs.SetInt(CHAPTER, chapterValue);
	}

	//--------------------------------------
	public const string FRIEND_MODE = "FRIEND_MODE_";
	/// <summary>
	/// Key is "FRIEND_MODE_" plus the index, for example "FRIEND_MODE_3". The read's own default is
	/// 0, so the initial 1 is always overwritten and 0 is returned when nothing is saved.
	/// </summary>
	public static int getCurrentFriendMode(int indexFriend)
	{
		int currentMode = 1;
	
		currentMode = PlayerPrefs.GetInt(FRIEND_MODE+indexFriend,0);
	
		return currentMode;
	}

	//--------------------------------------
	public const string TOMMY_SELECT = "TOMMY_SELECT_";
	/// <summary>
	/// Returns 0 when nothing is saved; the key is the bare prefix string with no ID appended.
	/// </summary>
	public static int getTommySelect()
	{
		int select = 0;
	
		select = PlayerPrefs.GetInt(TOMMY_SELECT,0);
	
		Util.print(className, "getTommySelect:"+select);

		return select;
	}
	
	//--------------------------------------
	public static void setTommySelect(int tommyID)
	{
		PlayerPrefs.SetInt(TOMMY_SELECT, tommyID);
	}

	//---------------------------
	public const string TOMMY_BUY = "TOMMY_BUY_";
	public const int TOMMY_BUY_NO = 0;
	public const int TOMMY_BUY_YES = 1;
	/// <summary>
	/// Tommy 0 always counts as owned without reading PlayerPrefs. Other IDs use the key
	/// "TOMMY_BUY_" plus the ID, and any saved value other than TOMMY_BUY_NO counts as bought.
	/// </summary>
	public static bool getTommyBuy(int tommyID)
	{
		bool flag = false;

		if( tommyID == 0 )
		{
			return true;
		}
	
		int select = PlayerPrefs.GetInt(TOMMY_BUY+tommyID,TOMMY_BUY_NO);
	
		if( select == TOMMY_BUY_NO )
		{
			flag = false;
		}
		else
		{
			flag = true;
		}

		Util.print(className, "getTommyBuy:"+flag);
		
		return flag;
	}
	
	//------------------
	public static void setTommyBuy(int tommyID, bool buyFlag)
	{
		if( buyFlag )
		{
			PlayerPrefs.SetInt(TOMMY_BUY+tommyID, TOMMY_BUY_YES);
		}
		else
		{
			PlayerPrefs.SetInt(TOMMY_BUY+tommyID, TOMMY_BUY_NO);
		}
	}

	//--------------------------------------
	public const string COIN_SCORE = "COIN_SCORE";
	/// <summary>
	/// Defaults to 0 when nothing is saved.
	/// </summary>
	public static int getCoinScore()
	{
		int score = 0;
		
		score = PlayerPrefs.GetInt(COIN_SCORE,0);
		
		return score;
	}
	
	//------------------
	public static void setCoinScore(int score)
	{
		PlayerPrefs.SetInt(COIN_SCORE, score);
	}


	//-------------------------
	public static string loadTextUseWWW(string file)
	{
		// The empty loop keeps the method from returning until the request finishes, so the caller
		// waits for the whole load; the text is read before Dispose releases the request.
		WWW dataReader = new WWW (file);
		while(!dataReader.isDone) {}
		string text = dataReader.text;
		dataReader.Dispose();

		return text;
	}

	//--------------------------------------
	public const string BG_SOUND_VALUE = "BG_SOUND_VALUE";
	/// <summary>
	/// Volume defaults to 1.0 when nothing is saved, and the same holds for the effect volume
	/// below.
	/// </summary>
	public static float getBgSoundValue()
	{
		float value = 1.0f;
		
		value= PlayerPrefs.GetFloat(BG_SOUND_VALUE,value);
		
		return value;
	}
	
	//------------------
	public static void setBgSoundValue(float soundValue)
	{
		PlayerPrefs.SetFloat(BG_SOUND_VALUE, soundValue);
	}
	
	//--------------------------------------
	public const string EFFECT_SOUND_VALUE = "EFFECT_SOUND_VALUE";
	public static float getEffectSoundValue()
	{
		float value = 1.0f;
		
		value= PlayerPrefs.GetFloat(EFFECT_SOUND_VALUE,value);
		
		return value;
	}
	
	//------------------
	public static void setEffectSoundValue(float soundValue)
	{
		PlayerPrefs.SetFloat(EFFECT_SOUND_VALUE, soundValue);
	}

	//--------------------------
	public const string LANGUAGE_NAME = "LANGUAGE_ID";
	/// <summary>
	/// -1 means no language has been saved. The system language then chooses Korean, Chinese or
	/// English as a fallback, and that choice is not saved, so it is worked out again on every call
	/// until setLanguage runs.
	/// </summary>
	public static int getLanguage()
	{
		int language = PlayerPrefs.GetInt(LANGUAGE_NAME,-1);
		
		if( language == -1)
		{
			if( Application.systemLanguage == SystemLanguage.Korean )
			{
				language = Constant.LANGUAGE_ID_KOREA;
			}
			else if( Application.systemLanguage == SystemLanguage.Chinese )
			{
				language = Constant.LANGUAGE_ID_CHINA;
			}
			else
			{
				language = Constant.LANGUAGE_ID_ENGLISH;
			}
		}
		
		return language;
	}


	//----------------------
	public static void setLanguage(int languageID)
	{
		PlayerPrefs.SetInt(LANGUAGE_NAME, languageID);
	}

	//--------------------------
	public const string VIBRATE = "VIBRATE";
	/// <summary>
	/// Stored inverted: 0 or a missing key means vibrate on, and any other value means off;
	/// setVibrate writes 0 for on and 1 for off.
	/// </summary>
	public static bool getVibrate()
	{
		bool vibrate = true;
		
		if( PlayerPrefs.GetInt(VIBRATE,0) == 0 )
		{
			vibrate = true;
		}
		else
		{
			vibrate = false;
		}
		
		return vibrate;
	}
	
	//----------------------
	public static void setVibrate(bool vibrateFlag)
	{
		if( vibrateFlag )
		{
			PlayerPrefs.SetInt(VIBRATE, 0);
		}
		else
		{
			PlayerPrefs.SetInt(VIBRATE, 1);
		}
	}

	//-------------------------
	public static void resetData()
	{
		// The purchase flag is read before DeleteAll and written back afterwards, so it survives
		// the reset; swapping these steps would lose it. The static info-table caches are not
		// touched.
		bool flag = isPurchaseUser();

		PlayerPrefs.DeleteAll();

		setPurchaseUser(flag);
	}

	//----------------------
	public const int STAGE_CASE_2 = 2;
	public const int STAGE_CASE_3 = 3;
	public const string BUY_STAGE3_LIST = "BUY_STAGE3_LIST";
	public const int BUY_STAGE_LIST_NO = 0;
	public const int BUY_STAGE_LIST_YES = 1;
	/// <summary>
	/// Any saved value other than BUY_STAGE_LIST_NO counts as bought, and a missing key counts as
	/// not bought; getBuyStage2List below works the same way.
	/// </summary>
	public static bool getBuyStage3List()
	{
		bool flag = false;
		if( PlayerPrefs.GetInt(BUY_STAGE3_LIST, BUY_STAGE_LIST_NO) == BUY_STAGE_LIST_NO )
		{
			flag = false;
		}
		else
		{
			flag = true;
		}
		
		return flag;
	}

	//----------------
	public static void setBuyStage3List(bool flag)
	{
		if( flag )
		{
			PlayerPrefs.SetInt(BUY_STAGE3_LIST,BUY_STAGE_LIST_YES);
		}
		else
		{
			PlayerPrefs.SetInt(BUY_STAGE3_LIST,BUY_STAGE_LIST_NO);
		}
	}
	
	//----------------------
	public const string BUY_STAGE2_LIST = "BUY_STAGE2_LIST";
	public static bool getBuyStage2List()
	{
		bool flag = false;
		if( PlayerPrefs.GetInt(BUY_STAGE2_LIST, BUY_STAGE_LIST_NO) == BUY_STAGE_LIST_NO )
		{
			flag = false;
		}
		else
		{
			flag = true;
		}
		
		return flag;
	}
	
	//----------------
	public static void setBuyStage2List(bool flag)
	{
		if( flag )
		{
			PlayerPrefs.SetInt(BUY_STAGE2_LIST,BUY_STAGE_LIST_YES);
		}
		else
		{
			PlayerPrefs.SetInt(BUY_STAGE2_LIST,BUY_STAGE_LIST_NO);
		}
	}

	//--------------------------------------
	public const string SELECT_STAGE_PAGE = "SELECT_STAGE_PAGE";
	/// <summary>
	/// Defaults to page 0 when nothing is saved.
	/// </summary>
	public static int getSelectStagePage()
	{
		int page = 0;
	
		page = PlayerPrefs.GetInt(SELECT_STAGE_PAGE,0);
	
		return page;
	}
	
	//--------------------------------------
	public static void setSelectStagePage(int page)
	{
		PlayerPrefs.SetInt(SELECT_STAGE_PAGE, page);
	}

	//--------------------------------------
	public const string TUTORIAL = "TUTORIAL";
	public const int TUTORIAL_ON = 0;
	public const int TUTORIAL_OFF = 1;
	/// <summary>
	/// TUTORIAL_ON is 0, so a missing key reads as on; setTutorial takes a raw int, and any value
	/// other than 0 then reads as off.
	/// </summary>
	public static bool getTutorial()
	{
		bool flag = true;

		flag = PlayerPrefs.GetInt(TUTORIAL, TUTORIAL_ON) == TUTORIAL_ON ? true : false;
	
		return flag;
	}
	
	//--------------------------------------
	public static void setTutorial(int mode)
	{
		PlayerPrefs.SetInt(TUTORIAL, mode);
	}

	//--------------------------------------
	public const string TUTORIAL_STAGE = "TUTORIAL_STAGE";
	/// <summary>
	/// Same rule as getTutorial, but stored under its own key.
	/// </summary>
	public static bool getTutorialStage()
	{
		bool flag = true;
		
		flag = PlayerPrefs.GetInt(TUTORIAL_STAGE, TUTORIAL_ON) == TUTORIAL_ON ? true : false;
		
		return flag;
	}
	
	//--------------------------------------
	public static void setTutorialStage(int mode)
	{
		PlayerPrefs.SetInt(TUTORIAL_STAGE, mode);
	}

	//--------------------------------------
	public const string PLAY_SCENE = "PLAY_SCENE";
	/// <summary>
	/// Returns "NONE" when no scene name has been saved.
	/// </summary>
	public static string getPlayScene()
	{
		string name = "NONE";
	
		name = PlayerPrefs.GetString(PLAY_SCENE,name);
	
		return name;
	}
	
	//--------------------------------------
	public static void setPlayScene(string seneName)
	{
		PlayerPrefs.SetString(PLAY_SCENE, seneName);
	}

	//--------------------------------------
	public const string STAGE_CLEAR_TIME = "STAGE_CLEAR_TIME";
	/// <summary>
	/// Key is "STAGE_CLEAR_TIME" plus the stage number, for example "STAGE_CLEAR_TIME7", with
	/// default 0.
	/// </summary>
	public static int getStageClearTime(int stageNum)
	{
		int score = 0;
	
		score = PlayerPrefs.GetInt(STAGE_CLEAR_TIME+stageNum,score);
	
		return score;
	}
	
	//--------------------------------------
	public static void setStageClearTime(int stageNum, int playTimeMode)
	{
		// Keeps only the largest value written for a stage; a smaller playTimeMode is ignored.
		if( getStageClearTime(stageNum) < playTimeMode )
		{
			PlayerPrefs.SetInt(STAGE_CLEAR_TIME+stageNum, playTimeMode);
		}
	}
		
	//--------------------------------------
	public static void setStageClearTimeInit()
	{		
		// Resets stage numbers 1 to 30 only; keys for other stage numbers keep their values.
		for( int i = 1; i <= 30; i++ )
		{
			PlayerPrefs.SetInt(STAGE_CLEAR_TIME+i, 0);
		}
	}

	//-----------------------------
	public const string PURCHASE_USER = "PURCHASE_USER";
	public const int PURCHASE_NO = 0;
	public const int PURCHASE_YES = 1;

	/// <summary>
	/// Any saved value other than PURCHASE_NO counts as purchased. resetData keeps this key across
	/// a reset.
	/// </summary>
	public static bool isPurchaseUser()
	{
		bool flag = false;
		
		int status = PlayerPrefs.GetInt(PURCHASE_USER, 0);
		
		if( status == PURCHASE_NO )
		{
			flag = false;
		}
		else
		{
			flag = true;
		}
		
		return flag;
	}
	
	//-----------------
	public static void setPurchaseUser(bool flag)
	{
		PlayerPrefs.SetInt(PURCHASE_USER,flag?PURCHASE_YES:PURCHASE_NO);
	}

	//---------------------------
	public const string AUTO_ATTACK = "AUTO_ATTACK";
	public const int AUTO_ATTACK_NO = 0;
	public const int AUTO_ATTACK_YES = 1;
	
	/// <summary>
	/// Defaults to off: a missing key reads as AUTO_ATTACK_NO, and any other saved value means on.
	/// </summary>
	public static bool isAutoAttack()
	{
		bool flag = false;

		int status = PlayerPrefs.GetInt(AUTO_ATTACK, 0);
	
		if( status == AUTO_ATTACK_NO )
		{
			flag = false;
		}
		else
		{
			flag = true;
		}
		
		return flag;
	}
	
	//-----------------
	public static void setAutoAttack(bool flag)
	{
		PlayerPrefs.SetInt(AUTO_ATTACK,flag?AUTO_ATTACK_YES:AUTO_ATTACK_NO);
	}
}
