/*
 * Drives whole battles through scripted taps and waits and checks the results: flags, firing, the
 * win screen and level progress, practice mode, the result buttons, the level one tutorial,
 * helicopter flight, turret tracking and weapon fallback. Each test sets up through ChooseLevel or
 * practice taps. It then advances time with Do waits, Engine.Run or Engine.Frame and reads state
 * back through Find, Text, Host.Look and the saved player data.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests : GameTest
{
	[Fact]
	public void AWonBattleMovesThePlayerOnAndFlagsFlyOverBothArmies ()
	{
		ChooseLevel (1, 5);
		Do ("tap go", "wait 3");
		FlagManager flags = Find<FlagManager> ();
		Assert.Equal ("Player", flags.PlayerFlag.transform.parent.tag);
		Assert.Equal ("Enemy", flags.EnemyFlag.transform.parent.tag);
		Assert.NotEqual (flags.FlagMaterial.mainTexture, flags.EnemyFlagMaterial.mainTexture);
		// Splitting on the separator gives one more piece than it has occurrences, so two lines
		// ending in " flag" give three pieces and a count of 2.
		Assert.Equal (2, Host.Look ().Split (" flag\n").Length - 1);
		bool firing = false;
		// Polls in 0.1 second steps for at most 300 steps, so firing must start within 30
		// simulated seconds; the loop stops at the first Animator with Shoot_b set.
		for (int i = 0; i < 300 && !firing; i++) {
			Engine.Run (0.1f);
			firing = Object.FindObjectsOfType<Animator> ().Any (a => a.GetBool ("Shoot_b"));
		}
		Assert.True (firing);
		WaitForResult (90);
		Assert.Contains ("panels: WinPanel\n", Host.Look ());
		Assert.Equal ("0", Text ("EnemyCount"));
		Assert.Equal (Text ("PlayerCount"), Text ("Survivors"));
		// The level must read 2 both in the GameConstants copy and in the data
		// CommonMethods.GetPlayerData returns.
		Assert.Equal (2, GameConstants.PLAYER_DATA.PlayerLevel);
		Assert.Equal (2, CommonMethods.GetPlayerData ().PlayerLevel);
	}

	[Fact]
	public void PracticePitsArmyOneAgainstArmyTwoForFree ()
	{
		Do ("tap play", "wait 1", "tap practice", "wait 1", "tap soldier 3");
		// The second argument matches the counts asserted after the start: 2 troops for army one
		// here and 3 for army two below.
		PlaceBoxes (1, 2);
		Do ("tap army2", "wait 0.1", "tap soldier 1");
		PlaceBoxes (1, 3);
		// The coins still read 500 after five troops are placed, which is what makes practice
		// free.
		Assert.Equal ("500", Text ("Coins"));
		Do ("tap go", "wait 4");
		PlayerTroopsController troops = Find<PlayerTroopsController> ();
		Assert.Equal (2, troops.Players.Count);
		Assert.Equal (3, troops.Enemies.Count);
		Assert.All (troops.Enemies, e => Assert.False (e.GetComponent<TroopController> ().info.IsPlayer));
		WaitForResult (120);
		GameplayUIController ui = Find<GameplayUIController> ();
		// Either outcome passes, but the player level must stay at 1, so a practice battle never
		// advances progress.
		Assert.True (ui.WinPanel.activeSelf || ui.FailPanel.activeSelf);
		Assert.Equal (1, CommonMethods.GetPlayerData ().PlayerLevel);
	}

	[Fact]
	public void TheResultScreenLeadsToRetryNextAndMenu ()
	{
		ChooseLevel (1, 5);
		Do ("tap go", "wait 2");
		// SetResult opens the result screen at once instead of fighting the battle out; true gives
		// the win screen, false the fail screen.
		Find<GameplayUIController> ().SetResult (true, null);
		Do ("tap retry", "wait 3");
		Assert.Equal ("GameplayScene", Engine.LoadedScene);
		Assert.Equal (5, Find<PlayerTroopsController> ().Players.Count);
		Find<GameplayUIController> ().SetResult (false, null);
		// Next returns to the Menus scene with the levels map shown, and tapping go there stays in
		// Menus.
		Do ("tap next", "wait 1");
		Assert.Equal ("Menus", Engine.LoadedScene);
		Assert.True (Host.Shown (Find<MainMenuManager> ().LevelsMap));
		Do ("tap go", "wait 1");
		Assert.Equal ("Menus", Engine.LoadedScene);
		// Clears the flag and loads the battle directly, so the menu button is tested without
		// next-button state, and the assertion after it shows that menu leaves the flag false.
		GameConstants.IsFromNextButton = false;
		Application.LoadLevel ("GameplayScene");
		Do ("wait 1");
		Find<GameplayUIController> ().SetResult (false, null);
		Do ("tap menu", "wait 1");
		Assert.True (Host.Shown (Find<MainMenuManager> ().MainMenuBottomBar));
		Assert.False (GameConstants.IsFromNextButton);
	}

	[Fact]
	public void TheLevelOneTutorialHoldsTheBattleUntilTheCameraZoomsIn ()
	{
		// Marking the gameplay tutorial as not done makes level one start with the tutorial, which
		// keeps the troop spawner off and no Player-tagged objects in the scene.
		PreferenceManager.SetCompletedTutorialGameplay (0);
		ChooseLevel (1, 5);
		Do ("tap go", "wait 20");
		Assert.False (Find<GameplayTutorial> ().TroopSpawner.activeSelf);
		Assert.Empty (GameObject.FindGameObjectsWithTag ("Player"));
		Do ("pinch 100 400");
		// The battle only goes on once the field of view is at most 25; 15 seconds later all five
		// player troops exist and the counter reads 5.
		Assert.True (Find<Camera> ().fieldOfView <= 25f);
		Do ("wait 15");
		Assert.Equal (5, GameObject.FindGameObjectsWithTag ("Player").Length);
		Assert.Equal ("5", Text ("PlayerCount"));
		WaitForResult (90);
		Assert.Equal (1, PreferenceManager.GetCompletedTutorialGameplay ());
	}

	// One troop a side in practice, at a rank that unlocks the helicopters.
	static void PracticeOneAgainstOne (string army1, string army2)
	{
		GameConstants.PLAYER_DATA.RankLevel = 6;
		Do ("tap play", "wait 1", "tap practice", "wait 1", "tap " + army1);
		PlaceBoxes (1, 1);
		Do ("tap army2", "wait 0.1", "tap " + army2);
		PlaceBoxes (1, 1);
	}

	[Fact]
	public void AHelicopterKilledWhileClimbingFallsAndStaysDown ()
	{
		PracticeOneAgainstOne ("vehicle 9", "soldier 1");
		Do ("tap go", "wait 7");
		CopterController copter = Find<CopterController> ();
		Assert.InRange (copter.transform.position.y, 5f, 30f);
		HealthController health = copter.GetComponent<HealthController> ();
		// Damage equal to the current health kills the helicopter in the air; after 3.5 seconds it
		// must sit 40 units below where it was hit, to one decimal place, and no lower.
		health.getHitWithDamage (health.health);
		float fallen = copter.transform.position.y - 40;
		Engine.Run (3.5f);
		Assert.Equal (fallen, copter.transform.position.y, 1);
	}

	[Fact]
	public void AHelicopterClimbsOnceAndATankTurretFollowsIt ()
	{
		PracticeOneAgainstOne ("vehicle 1", "vehicle 9");
		Do ("tap go", "wait 2");
		CopterController copter = Find<CopterController> ();
		float y = copter.transform.position.y, step = 0f;
		// Every frame that gains height must gain the same amount as the first, to 3 decimals, so
		// the climb is steady until IsActived and ends above 30.
		while (!copter.IsActived) {
			Engine.Frame ();
			float climbed = copter.transform.position.y - y;
			y = copter.transform.position.y;
			if (climbed > 0f) {
				if (step == 0f)
					step = climbed;
				Assert.Equal (step, climbed, 3);
			}
		}
		Assert.True (y > 30f);

		Engine.Run (3);
		Transform turret = Find<TankModel> ().Turret.transform;
		// A yaw of 270 degrees is added to the look direction. The difference is wrapped into
		// -180..180: for d = -350, C#'s % keeps the sign, giving -350, then +540 = 190, % 360 =
		// 190, -180 = 10, so the turret is off by 10 degrees.
		float aim = Quaternion.LookRotation (copter.transform.position - turret.position).eulerAngles.y + 270f;
		Assert.InRange (((turret.eulerAngles.y - aim) % 360f + 540f) % 360f - 180f, -5f, 5f);
	}

	[Fact]
	public void AWeaponFallsBackToTheOtherArmAndPooledShotsStartAfresh ()
	{
		Application.LoadLevel ("GameplayScene");
		Engine.Run (0.1f);
		GameObject[] prefabs = PoolingSystem.Instance.Prefabs;
		// A troop built by hand 500 units up, with one rocket launcher and one rifle whose prefabs
		// come from the pool.
		GameObject troop = new GameObject ("Troop");
		troop.transform.position = new Vector3 (0, 500, 0);
		TroopWeaponSystem weapons = troop.AddComponent<TroopWeaponSystem> ();
		weapons.SetAccuracy (1);
		RocketController cannon = troop.AddComponent<RocketController> ();
		cannon.Rocket = prefabs.First (p => p.name == "Rocket");
		cannon.Muzzle = prefabs.First (p => p.name == "Muzzle");
		BulletController gun = troop.AddComponent<BulletController> ();
		gun.BulletPrefab = prefabs.First (p => p.name == "BulletRifle").GetComponent<ConstantForce> ();
		gun.Muzzle = cannon.Muzzle;
		Transform target = new GameObject ("Target").transform;
		target.position = new Vector3 (0, 500, 100);

		// With no bullet controllers, FireBullet must still produce a Rocket.
		weapons.bullets = new BulletController[0];
		weapons.rockets = new[] { cannon };
		weapons.FireBullet (target);
		Rocket rocket = Find<Rocket> ();
		Engine.Run (4);
		// After 4 seconds the rocket is inactive, and the next FireRocket reactivates that same
		// object instead of making a new one.
		Assert.False (rocket.gameObject.activeSelf);
		weapons.FireRocket (target);
		Assert.True (rocket.gameObject.activeSelf);
		target.position = new Vector3 (30, 500, 100);
		Engine.Frame ();
		// One frame after the target moves 30 units sideways, the rocket must point at it with a
		// dot product above 0.999, within about 2.6 degrees.
		Assert.True (Vector3.Dot (rocket.transform.forward, (target.position - rocket.transform.position).normalized) > 0.999f);

		weapons.rockets = null;
		weapons.bullets = new[] { gun };
		// With no rocket controllers, FireRocket must fall back to the rifle and create a Bullet.
		weapons.FireRocket (target);
		Assert.NotNull (Find<Bullet> ());
		Engine.Run (0.5f);
		weapons.FireBullet (target);
		weapons.bullets = null;
		weapons.rockets = new[] { cannon };
		weapons.FireRocket (target);
		Engine.Run (1.1f);
		// 1.1 seconds after the last shots, no GameObject named Muzzle may remain.
		Assert.DoesNotContain (Object.FindObjectsOfType<GameObject> (), g => g.name == "Muzzle");
	}
}
