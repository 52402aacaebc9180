/*
 * Holds process-wide static state and constants shared between scenes: the player's troop
 * selections and saved data, gameplay flags, the price list, scene names, tag strings and type
 * enums. Nothing here is reset automatically, so values set in one scene persist into the next
 * until code overwrites them.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameConstants {
	public static List<TroopInfo> PlayerSelectedTroops; 
	public static List<TroopInfo> PlayerSelectedTroopsArmy2; 
	public const string INAPP_CURRENCY		= "USD";
	public static int COINS_PER_VIDEO_AD	= 500;
	/// <summary>
	/// Null until assigned; FlagManager.Start reads PlayerFlagID from it, so it must be set before
	/// that scene starts.
	/// </summary>
	public static PlayerGameData PLAYER_DATA;
	public static bool isSandBoxMode = false;
	public static bool IsFromNextButton = false;
	public static float PLAYER_EXTRA_DAMAGE_VALUE	= 2.0f;
	public static float PLAYER_EXTRA_HEALTH_VALUE	= 20.0f;
	public static float PLAYER_EXTRA_ACCURACY_VALUE = 1f;
	public static Vector3 TargetPoint;
	public static bool directlyAimingOnEnemy	= false;

	public static bool IsLogsEnabled = false;
	
	public static bool IsBossLevel		= false;
	public static string PACKAGE_NAME = "com.norrelia.real.copter.battle3d";
	/// <summary>
	/// Built once at static initialization from PACKAGE_NAME, so later changes to PACKAGE_NAME do
	/// not update it.
	/// </summary>
	public static string APP_URL	= "market://details?id=" + PACKAGE_NAME;
	public static int LEVELS_IN_BUILD	= 20;
	public static bool IsBeginPressed	=	false;

	public enum Android_Scene{
		SPLASH,
		MENU,
		LOADING,
		STORE,
		GAMEPLAY,
		LEVELFAILCOMPLETE
	}
	
	public static bool IsKillShot	= false;
	public static bool KillShotActive	= false;


	/// <summary>
	/// Starts empty, so lookups with the indexer throw until prices are added; TryGetValue avoids
	/// that.
	/// </summary>
	public static Dictionary<string, string> InApp_PriceList = new Dictionary<string, string>();

	public static Android_Scene Current_Scene	= Android_Scene.SPLASH;
	
	public static class SceneName
	{
		public const string Menu         = "Menu";
		/// <summary>
		/// Same value as Menu, so either constant loads the same scene.
		/// </summary>
		public const string Menus		 = "Menu";
		public const string Gameplay     = "ShipLevel";
			
		public const string Loading      = "LoadingScene";
		public const string ServerHandShake = "ServerLogin";
	}

	public static class TAGS
	{
		
		public const string MAIN_CAMERA         = "MainCamera";		
		public const string CAMERA_HOLDER		= "cameraholder";		
		public const string TargetCamera		= "TargetCamera";
		public const string HUD         	    = "Hud";
		public const string BULLET_FACTORY      = "BULLET_FACTORY";		
		public const string ENEMY_SPAWNER		= "EnemySpawner";
		/// <summary>
		/// PLAYER and ENEMY match the literal tags FlagManager searches for, so renaming one side
		/// breaks flag attachment.
		/// </summary>
		public const string PLAYER         	    = "Player";
		public const string ENEMY         		= "Enemy";
		public const string tutorialHandler		= "Tutorial";
		
		public const string TAG_GROUND		= "ground";
		public const string TAG_SEA			= "sea";
		public const string TAG_CARRIER		= "carrier";
		public const string TAG_TOWER		= "tower";

		public const string TAG_BGMUSIC		= "BGMusic";
		public const string TAG_SOUNDMANAGER	= "SoundManager";
		
		
		public const string TANK3D_TAG_AIRATTACK			= "AirAttack";
		public const string TANK3D_TAG_SAM			= "Submarine";
		public const string TANK3D_TAG_COURRIER		= "CourrierShip";
		
		public const string T_ENEMY_DEAD	= "dead";
		public const string T_SPAWNMANAGER	= "SpawnManager";
		public const string T_STORE			= "Store";
		/// <summary>
		/// Same string as HUD.
		/// </summary>
		public const string T_HUD			= "Hud";
		
		public const string N_A_EXPLOSION	= "A_Explosion";
		public const string N_MINE	= "Mine";
		
		public const string T_ENV_LOCATOR	= "EnvPreload";
		public const string T_CANON	= "Canon";
		public const string TANK3D_TAG_BUILDING = "Building";
		
		
		public const string AimAir = "AimAir";
		
		public const string CenterOfBattle = "BattleCenter";
		
		public const string DeathSound = "DieSound";
		}
	/// <summary>
	/// Seventeen titles, indexed 0 to 16.
	/// </summary>
	public static string[] RankTitles		= { "PV0", "PV1", "PV2", "PFC", "SPC1", "CPL", "SGT", "SSG", "SFC", "MSG",
																"1SG", "SGM", "CSM", "SMA", "SMA1", "SMA2", "SMA3"};
	/// <summary>
	/// Forty entries; indexes 8 and 9 are both 21, and after that capacity rises by one per entry
	/// up to 51.
	/// </summary>
	public static int[] Troopcapacity		= { 5, 7, 9, 11, 13, 15, 17, 19, 21, 21, 22, 23, 24, 25, 26, 27, 28, 29, 30, 31, 32, 33, 34, 35, 36, 37, 38, 39, 40, 41, 42, 43, 44, 45, 46, 47, 48, 49, 50, 51};
	
	public enum WeaponType
	{
		NONE	= 0,
		TYPE1	= 1,
		TYPE2	= 2,
		TYPE3	= 3,
		TYPE4	= 4,
		TYPE5	= 5,
		TYPE6	= 6,
	}
	
	/// <summary>
	/// Members start at 1, so a default or unset SoldierType is 0, which has no named member;
	/// TankType and TroopType behave the same, unlike WeaponType, which has NONE at 0.
	/// </summary>
	public enum SoldierType
	{
		TYPE1	= 1,
		TYPE2	= 2,
		TYPE3	= 3,
		TYPE4	= 4,
		TYPE5	= 5,
		TYPE6	= 6,
		TYPE7	= 7,
		TYPE8	= 8,
		TYPE9	= 9,
		TYPE10	= 10,
	}
	public enum TankType
	{
		TYPE1 = 1,
		TYPE2 = 2,
		TYPE3 = 3,
		TYPE4 = 4,
		TYPE5 = 5,
		TYPE6 = 6,
		TYPE7 = 7,
		TYPE8 = 8,

	}
	public enum TroopType
	{
		Soldier = 1,
		Tank = 2,
		Helicopter = 3,
	}

	public static bool IsShowingPause = false;
		public static bool playWithOneTimeChopperOffer	=	false;
	
	public enum PlayerModelType
	{
		/// <summary>
		/// Implicitly 0, so a default PlayerModelType is NONE, while PlayerSelectedType starts at
		/// TYPE1.
		/// </summary>
		NONE,
		TYPE1,
		TYPE2,
		TYPE3,
		TYPE4
	}
	
	public static int CachedSoundStatus;
	public static int CachedMusicStatus;
	
	public static PlayerModelType PlayerSelectedType = PlayerModelType.TYPE1;
	public static bool CachedHasBeenThroughGameplayTutorial;

}
