/*
 * Builds the Menus and Gameplay scenes out of new GameObjects and the game's components, filling
 * in the fields that components read. Each builder first clears Buttons and then records every
 * tappable button as a Press. Host.Tap uses the Press's Target to find the object to check and its
 * Handler to run the game method. Troop and effect objects are built once, marked with
 * Engine.MarkPrefab and handed to the pooling system. The Copters count sizes the stats rows, the
 * shop items and the helicopter prefabs together, so these tables stay aligned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What the editor's two scenes would hold, built in code with the game's own classes: blank art,
/// and plain data where the inspector would hold values. Each button is listed with the handler
/// its onClick would call.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Target maps a command index n to the object to check, and may return null or throw. Handler
	/// receives the same n. Single buttons ignore n.
	/// </summary>
	public class Press
	{
		public Func<int, GameObject> Target;
		public Action<int> Handler;
	}

	/// <summary>
	/// Keyed by the command word. Registering a name again replaces the entry, except in
	/// ResultPanel, which chains to the earlier entry.
	/// </summary>
	public static readonly Dictionary<string, Press> Buttons = new Dictionary<string, Press> ();
	/// <summary>
	/// With 8 tanks, the vehicle stats table and the vehicle shop list each have 8 + 2 = 10 rows.
	/// </summary>
	public const int Copters = 2;

	/// <summary>
	/// The parent is set before SetActive, so an object made inactive is also hidden under its
	/// parent.
	/// </summary>
	static GameObject Make (string name, Transform parent = null, bool active = true)
	{
		GameObject go = new GameObject (name);
		if (parent != null)
			go.transform.parent = parent;
		go.SetActive (active);
		return go;
	}

	static Text Label (string name, Transform parent, string text = "")
	{
		Text t = Make (name, parent).AddComponent<Text> ();
		t.text = text;
		return t;
	}

	static GameObject Button (string name, Transform parent, Action<int> handler)
	{
		GameObject go = Make (name, parent);
		go.AddComponent<Button> ();
		// Registers the button under its own name. n is ignored, so "tap play 5" presses the same
		// button as "tap play".
		Buttons[name] = new Press { Target = n => go, Handler = handler };
		return go;
	}

	static AnimateTweenUsingPositionArray Panel (string name, Transform parent)
	{
		AnimateTweenUsingPositionArray panel = Make (name, parent).AddComponent<AnimateTweenUsingPositionArray> ();
		// Positions[0] is 2000 units above the canvas, and the panel starts there. Host.Shown
		// counts it as shown only once it sits at Positions[1], the origin.
		panel.Positions = new[] { new Vector3 (0, 2000, 0), Vector3.zero };
		panel.transform.localPosition = panel.Positions[0];
		return panel;
	}

	/// <summary>
	/// Builds count blank sprites, one for each entry of the array the sprites are paired with.
	/// </summary>
	static Sprite[] Sprites (int count) { return Enumerable.Range (0, count).Select (i => new Sprite ()).ToArray (); }

	/// <summary>
	/// The object's name and its tag are both the tag string.
	/// </summary>
	static GameObject Tagged (string tag)
	{
		GameObject go = Make (tag);
		go.tag = tag;
		return go;
	}

	static void Sounds ()
	{
		GameObject manager = Tagged ("SoundManager");
		// The manager's Sources array holds only the AudioSource on the manager itself.
		manager.AddComponent<SoundManagerScript> ().Sources = new[] { manager.AddComponent<AudioSource> () };
		Tagged ("BGMusic").AddComponent<AudioSource> ().Play ();
	}

	// Stats rows: 10 soldiers, then in the vehicle table 8 tanks followed by the helicopters.
	static void TroopsStats (Transform parent)
	{
		TroopsData data = Make ("TroopsData", parent).AddComponent<TroopsData> ();
		// Soldier rows grow with id. Id 1 has attack 10, health 120 and accoracy 63; id 10 has
		// attack 28, health 300 and accoracy 90.
		data.TroopsDetail = Enumerable.Range (1, 10).Select (i => new TroopsData.TroopDataDetail {
			id = i, attack = 8 + 2 * i, health = 100 + 20 * i, fire_rate = 0.5f, accoracy = 60 + 3 * i }).ToArray ();
		// Rows 1 to 8 are tanks with ids 1 to 8. Rows 9 and 10 are helicopters that restart at ids
		// 1 and 2. Attack and health keep growing with the row, so row 9 has attack 70 and health
		// 750. Tanks fire at rate 1.5 and helicopters at 0.5.
		data.TroopsDetailTanks = Enumerable.Range (1, 8 + Copters).Select (i => new TroopsData.TroopDataDetail {
			type = i <= 8 ? GameConstants.TroopType.Tank : GameConstants.TroopType.Helicopter,
			id = i <= 8 ? i : i - 8, attack = 25 + 5 * i, health = 300 + 50 * i, fire_rate = i <= 8 ? 1.5f : 0.5f, accoracy = 70 }).ToArray ();
	}

	public static void Menus ()
	{
		// Entries from the previous scene are dropped, so no command can reach objects of a scene
		// that has been replaced.
		Buttons.Clear ();
		Transform canvas = Make ("Canvas").transform;
		MainMenuManager menu = Make ("MainMenuManager", canvas).AddComponent<MainMenuManager> ();
		// Every menu panel is a direct child of the canvas and starts off screen.
		Func<string, AnimateTweenUsingPositionArray> panel = n => Panel (n, canvas);
		menu.TopBar = panel ("TopBar");
		menu.MainMenuBottomBar = panel ("MainMenuBottomBar");
		menu.LevelScreenBottomBar = panel ("LevelScreenBottomBar");
		menu.LevelsMap = panel ("LevelsMap");
		menu.TroopSelectionScreen = panel ("TroopSelectionScreen");
		menu.InAPPCoins = panel ("InAPPCoins");
		menu.CoinsFinishDialogue = panel ("CoinsFinishDialogue");
		menu.Flags = panel ("Flags");
		menu.RateUs = panel ("RateUs");
		menu.LevelUp = panel ("LevelUp");
		menu.BackButton = panel ("BackButton");
		menu.BG = panel ("BG");
		menu.Energy = panel ("Energy");
		menu.LevelsEpisode = panel ("LevelsEpisode");
		menu.LevelModes = panel ("LevelModes");
		menu.Settings = panel ("Settings");
		menu.IAPScreen = panel ("IAPScreen");
		menu.UpgradeConfirmation = panel ("UpgradeConfirmation");
		// StoreMenu is a plain component, not a slide panel, so it never hides the buttons beneath
		// it.
		menu.StoreMenu = Make ("StoreMenu", canvas).AddComponent<NewStoreScript> ();

		Transform top = menu.TopBar.transform;
		// The back and coins buttons sit in TopBar, so they can be tapped only while TopBar is
		// shown.
		GameObject back = Button ("back", top, n => menu.OnBackButtonPressed ());
		GameObject coins = Button ("coins", top, n => menu.OnInAppCoinsPressed ());
		Transform bottom = menu.MainMenuBottomBar.transform;
		GameObject play = Button ("play", bottom, n => menu.OnPlayButton ());
		GameObject rate = Button ("rate", bottom, n => menu.OnRateUsPressed ());
		GameObject flags = Button ("flags", bottom, n => menu.OnFlagPressed ());
		Button ("single", menu.LevelScreenBottomBar.transform, n => menu.OnLevelPlayPressed ());
		GameObject practice = Button ("practice", menu.LevelScreenBottomBar.transform, n => menu.OnSandBoxPressed ());
		menu.LevelsMap.gameObject.AddComponent<ScrollRect> ();
		// Makes one Button per level, named Level1 to LevelN, where N is LEVELS_IN_BUILD.
		GameObject[] levels = Enumerable.Range (1, GameConstants.LEVELS_IN_BUILD).Select (i => Make ("Level" + i, menu.LevelsMap.transform).AddComponent<Button> ().gameObject).ToArray ();
		// "tap level 3" checks Level3 and calls OnLevelSelected(3). An n of 0 or beyond the level
		// count throws inside Target.
		Buttons["level"] = new Press { Target = n => levels[n - 1], Handler = n => menu.OnLevelSelected (n) };
		Button ("buycoins", menu.CoinsFinishDialogue.transform, n => menu.OnBuyCoinsButtonClick ());
		LevelUpScript levelUp = menu.LevelUp.gameObject.AddComponent<LevelUpScript> ();
		levelUp.LevelText = Label ("LevelUpLevel", menu.LevelUp.transform);
		Button ("levelupok", menu.LevelUp.transform, n => menu.OnLevelUpOKPressed ());
		InAppUIManager store = menu.InAPPCoins.gameObject.AddComponent<InAppUIManager> ();
		// "tap offer 2" runs Coins_Offer2. n picks from offers[n - 1], so only 1 to 5 name an
		// offer.
		Action[] offers = { store.Coins_Offer1, store.Coins_Offer2, store.Coins_Offer3, store.Coins_Offer4, store.Coins_Offer5 };
		GameObject offer = Button ("offer", menu.InAPPCoins.transform, n => offers[n - 1] ());

		Transform screen = menu.TroopSelectionScreen.transform;
		TroopSelection selection = screen.gameObject.AddComponent<TroopSelection> ();
		selection.totalTroops = Label ("TotalTroops", screen);
		selection.selectedTroops = Label ("SelectedTroops", screen);
		selection.CoinsCount = Label ("Coins", top);
		selection.IAPCoinsCount = Label ("IAPCoins", menu.InAPPCoins.transform);
		selection.WarningText = Label ("Warning", screen, "Place exactly the troops this level needs").gameObject;
		// The warning label is built with its text and then hidden.
		selection.WarningText.SetActive (false);
		selection.Rank = Label ("Rank", screen);
		selection.RankImage = Make ("RankImage", screen).AddComponent<Image> ();
		selection.XPBar = Make ("XPBar", screen).AddComponent<Image> ();
		selection.A1SelectedSprite = new Sprite ();
		selection.A1unSelectedSprite = new Sprite ();
		selection.A2SelectedSprite = new Sprite ();
		selection.A2unSelectedSprite = new Sprite ();
		// SandBoxArmies starts inactive, so army1 and army2 fail the active check in Host.Tap
		// until something activates it.
		selection.SandBoxArmies = Make ("SandBoxArmies", screen, false);
		selection.army1Image = Button ("army1", selection.SandBoxArmies.transform, n => selection.OnArmyOnePressed ()).AddComponent<Image> ();
		selection.army2Image = Button ("army2", selection.SandBoxArmies.transform, n => selection.OnArmyTwoPressed ()).AddComponent<Image> ();
		selection.waitingBG = Make ("WaitingBG", screen);
		GameObject go = Button ("go", screen, n => selection.OnGoClick ());
		GameObject clear = Button ("clear", screen, n => selection.OnClearClick ());
		GameObject home = Button ("home", screen, n => selection.OnHomeClick ());

		GameObject soldierList = Make ("Soldiers", screen), vehicleList = Make ("Vehicles", screen);
		soldierList.AddComponent<ScrollRect> ();
		vehicleList.AddComponent<ScrollRect> ();
		// Soldier i costs 50 * i and unlocks at rank (i + 1) / 2 in integer division. Soldiers 1
		// and 2 need rank 1, and soldiers 9 and 10 need rank 5.
		TroopItem[] soldiers = Enumerable.Range (1, 10).Select (i => Item (soldierList.transform, GameConstants.TroopType.Soldier, i, 50 * i, (i + 1) / 2)).ToArray ();
		// Tanks cost 150 + 50 * i, from 200 to 550, and unlock at rank i. Helicopters cost 800 and
		// 1000 and unlock at ranks 6 and 8. Tanks come before helicopters, matching the stats
		// table.
		TroopItem[] vehicles = Enumerable.Range (1, 8).Select (i => Item (vehicleList.transform, GameConstants.TroopType.Tank, i, 150 + 50 * i, i))
			.Concat (Enumerable.Range (1, Copters).Select (i => Item (vehicleList.transform, GameConstants.TroopType.Helicopter, i, 600 + 200 * i, 4 + 2 * i))).ToArray ();
		// The tutorial's blocker covers both lists.
		GameObject blocker = Make ("SoldierPanelBlocker", screen, false);
		// While the blocker is active, Target returns null and the tap is refused. Otherwise "tap
		// soldier n" checks soldiers[n - 1].
		Buttons["soldier"] = new Press { Target = n => blocker.activeSelf ? null : soldiers[n - 1].gameObject, Handler = n => selection.OnSoldierClick (n) };
		Buttons["vehicle"] = new Press { Target = n => blocker.activeSelf ? null : vehicles[n - 1].gameObject, Handler = n => selection.OnVehicleClick (n) };
		// Adds one price label per item, under that item, in the order soldiers then vehicles, so
		// prices[k] belongs to the k-th item of that joined list.
		Text[] prices = soldiers.Concat (vehicles).Select (t => Label (t.name + " price", t.transform)).ToArray ();

		// The box template is built at the scene root and marked as a prefab. Both grids receive
		// it as SingleBoxPrefab.
		GameObject box = Make ("Box");
		box.AddComponent<Image> ();
		box.AddComponent<Button> ();
		Make ("Troop", box.transform).AddComponent<Image> ();
		GridBoxController boxController = box.AddComponent<GridBoxController> ();
		boxController.buttonClick = box.AddComponent<AudioSource> ();
		boxController.MinimumCoinsMechanism = true;
		Engine.MarkPrefab (box);
		// GridArmy1 starts active and GridArmy2 starts inactive.
		selection.GridArmy1 = Grid ("GridArmy1", screen, box, soldiers, vehicles, prices, true);
		selection.GridArmy2 = Grid ("GridArmy2", screen, box, soldiers, vehicles, prices, false);
		// The grid is looked up on every tap, so boxes it creates later can be reached.
		// FindObjectOfType skips inactive objects, so while GridArmy2 is inactive, "tap box 4"
		// uses GridArmy1's GridArray[3].
		Buttons["box"] = new Press {
			Target = n => UnityEngine.Object.FindObjectOfType<GridBoxManager> ().GridArray[n - 1],
			Handler = n => UnityEngine.Object.FindObjectOfType<GridBoxManager> ().GridArray[n - 1].GetComponent<GridBoxController> ().OnBoxClicked ()
		};

		Transform services = Make ("Services").transform;
		TroopsStats (services);
		PlayerRankController ranks = Make ("PlayerRankController", services).AddComponent<PlayerRankController> ();
		// Gives one icon to each rank the controller counts.
		ranks.RankIcons = Sprites (ranks.TotalRankCount);
		Make ("TapdaqManager", services).AddComponent<TapdaqManager> ();

		MenuTutorial tutorial = Make ("MenuTutorial", canvas).AddComponent<MenuTutorial> ();
		// The tutorial panel and the hand both start hidden.
		tutorial.TutorialPanel = Make ("TutorialPanel", canvas, false);
		tutorial.textmesh = Label ("TutorialText", tutorial.TutorialPanel.transform);
		tutorial.Hand = Make ("Hand", canvas, false);
		// The tutorial receives the same blocker that the soldier and vehicle Targets check, so
		// showing it blocks both lists.
		tutorial.SoldierPanelBlocker = blocker;
		// play, go, single and the level buttons are not in this list; play and go are handed over
		// separately below.
		tutorial.ButtonsToDisable = new[] { back, coins, rate, flags, practice, offer, clear, home };
		tutorial.GoButton = go;
		tutorial.PlayButton = play;
		tutorial.Map = menu.LevelsMap.gameObject;
		tutorial.Soldiers = soldierList;
		tutorial.Vehicles = vehicleList;
		Sounds ();
	}

	static TroopItem Item (Transform parent, GameConstants.TroopType type, int id, int cost, int rank)
	{
		// The name comes from the enum name and the id, for example "Tank 3".
		GameObject go = Make (type + " " + id, parent);
		go.AddComponent<Button> ();
		// The outline is added but disabled.
		go.AddComponent<Outline> ().enabled = false;
		TroopItem item = go.AddComponent<TroopItem> ();
		item.troopInfo = new TroopInfo { Type = type, TroopId = id, Name = type + " " + id, DeployCost = cost, UnlockingRankId = rank, IsPlayer = true };
		// The Locked child starts hidden.
		item.LockedState = Make ("Locked", go.transform, false);
		return item;
	}

	static GameObject Grid (string name, Transform parent, GameObject box, TroopItem[] soldiers, TroopItem[] vehicles, Text[] prices, bool active)
	{
		GameObject go = Make (name, parent, active);
		GridBoxManager grid = go.AddComponent<GridBoxManager> ();
		grid.SingleBoxPrefab = box;
		grid.SingleBoxContainer = Make ("Boxes", go.transform);
		grid.DefaultBoxSprite = new Sprite ();
		// The selected-sprite arrays have one sprite per item, so they are indexed the same way as
		// soldiers and vehicles.
		grid.soldierSelectedSprite = Sprites (soldiers.Length);
		grid.vehicleSelectedSprite = Sprites (vehicles.Length);
		grid.soldiers = soldiers;
		grid.vehicles = vehicles;
		grid.troopPrices = prices;
		return go;
	}

	public static void Gameplay ()
	{
		// Clears the menu buttons before the battle registers its own.
		Buttons.Clear ();
		GameplayTutorial tutorial = Make ("GameplayTutorial").AddComponent<GameplayTutorial> ();
		tutorial.TutorialPanel = Make ("TutorialPanel", tutorial.transform, false);
		tutorial.textmesh = Label ("TutorialText", tutorial.TutorialPanel.transform);
		tutorial.Hand1 = Make ("Hand1", tutorial.transform, false);
		tutorial.Hand2 = Make ("Hand2", tutorial.transform, false);
		tutorial.Hand3 = Make ("Hand3", tutorial.transform, false);
		tutorial.PauseButton = Make ("PauseButton", tutorial.transform);
		tutorial.PauseButton.AddComponent<Button> ();

		TroopSpawner spawner = Make ("TroopSpawner").AddComponent<TroopSpawner> ();
		EnemyLevelData enemies = spawner.gameObject.AddComponent<EnemyLevelData> ();
		// Level L has L + 2 enemies at positions 1 to L + 2. Index i is a helicopter when i % 8 is
		// 7, a tank when i % 4 is 3, and otherwise a soldier. For example, level 6 has 8 enemies:
		// a tank at index 3, a helicopter at index 7, and soldiers elsewhere, all with TroopId 1.
		enemies.LevelData = Enumerable.Range (1, GameConstants.LEVELS_IN_BUILD).Select (level => new LevelData {
			EnemyTroops = Enumerable.Range (0, level + 2).Select (i => new TroopInfo {
				Type = i % 8 == 7 ? GameConstants.TroopType.Helicopter : i % 4 == 3 ? GameConstants.TroopType.Tank : GameConstants.TroopType.Soldier,
				TroopId = 1, PositionIndex = i + 1 }).ToArray () }).ToArray ();
		// Side -1 places the player's formation at negative x, and side 1 places the enemy's at
		// positive x.
		spawner.PlayerPositionsMatrix = Formation ("PlayerPositions", -1);
		spawner.EnemyPositionsMatrix = Formation ("EnemyPositions", 1);

		PoolingSystem pool = Make ("PoolingSystem").AddComponent<PoolingSystem> ();
		GameObject muzzle = Prefab ("Muzzle"), explosion = Prefab ("Explosion");
		GameObject bullet = Prefab ("BulletRifle");
		// The bullet's ConstantForce is the component that Gun hands to each BulletController as
		// BulletPrefab.
		Body (bullet, 0.2f).AddComponent<ConstantForce> ();
		bullet.AddComponent<Bullet> ();
		GameObject rocket = Prefab ("Rocket");
		Body (rocket, 0.3f).AddComponent<Rocket> ().explosionParticle = explosion;
		spawner.SoldierPrefebs = Enumerable.Range (1, 10).Select (i => Soldier (i, bullet, muzzle)).ToArray ();
		spawner.TankPrefebs = Enumerable.Range (1, 8).Select (i => Tank (i, rocket, muzzle, explosion)).ToArray ();
		spawner.CopterPrefebs = Enumerable.Range (1, Copters).Select (i => Copter (i, bullet, muzzle, explosion)).ToArray ();
		// The pool receives every troop prefab followed by the four projectile and effect prefabs.
		pool.Prefabs = spawner.SoldierPrefebs.Concat (spawner.TankPrefebs).Concat (spawner.CopterPrefebs)
			.Concat (new[] { muzzle, explosion, bullet, rocket }).ToArray ();

		tutorial.TroopSpawner = spawner.gameObject;
		tutorial.TroopController = Make ("TroopController");
		tutorial.TroopController.AddComponent<PlayerTroopsController> ();

		GameplayUIController ui = Make ("HUD").AddComponent<GameplayUIController> ();
		// The HUD and the tutorial share the same count labels.
		ui.PlayerCount = tutorial.PlayerCount = Label ("PlayerCount", ui.transform);
		ui.EnemyCount = tutorial.EnemyCount = Label ("EnemyCount", ui.transform);
		ui.WinPanel = ResultPanel ("WinPanel", ui.transform);
		ui.FailPanel = ResultPanel ("FailPanel", ui.transform);

		GameObject level = Make ("Level");
		// The default player army is five soldiers at positions 1 to 5.
		level.AddComponent<PlayerLevelData> ().PlayerTroops = Enumerable.Range (1, 5).Select (i => new TroopInfo {
			Type = GameConstants.TroopType.Soldier, IsPlayer = true, PositionIndex = i }).ToArray ();
		// The battle scene gets its own stats table, built the same way as the one in Menus.
		TroopsStats (level.transform);

		FlagManager flags = Make ("FlagManager").AddComponent<FlagManager> ();
		// Makes seventeen blank flag textures.
		flags.Flags = Enumerable.Range (0, 17).Select (i => new Texture ()).ToArray ();
		flags.FlagMaterial = new Material ();
		flags.EnemyFlagMaterial = new Material ();
		flags.PlayerFlag = tutorial.PlayerFlag = Make ("PlayerFlag");
		flags.EnemyFlag = tutorial.EnemyFlag = Make ("EnemyFlag");
		flags.PlayerFlag.AddComponent<FlagEmptyScript> ();
		flags.EnemyFlag.AddComponent<FlagEmptyScript> ();

		GameObject holder = Make ("cameraholder");
		// Host.Look finds the camera holder by this tag.
		holder.tag = "cameraholder";
		holder.transform.position = new Vector3 (0, 60, -90);
		holder.AddComponent<CameraMovement> ();
		TouchCamera2 touch = holder.AddComponent<TouchCamera2> ();
		// minY and maxY are both 60, which pins the height. x ranges from -100 to 100 and z from
		// -150 to 50.
		touch.MinZoom = 10;
		touch.MaxZoom = 100;
		touch.minX = -100;
		touch.maxX = 100;
		touch.minY = 60;
		touch.maxY = 60;
		touch.minZ2 = -150;
		touch.maxZ2 = 50;
		GameObject cam = Make ("Main Camera", holder.transform);
		cam.tag = "MainCamera";
		// The camera is pitched down 35 degrees inside its holder.
		cam.transform.localEulerAngles = new Vector3 (35, 0, 0);
		tutorial.Camera = cam;
		cam.AddComponent<PinchZoom> ().camera = cam.AddComponent<Camera> ();

		// The object is named "BattleCenter" and tagged with the same name.
		Make ("BattleCenter").tag = "BattleCenter";
		Tagged ("DieSound").AddComponent<AudioSource> ();
		Sounds ();
	}

	// Both panels hold LevelWinFail's three buttons; a tap presses the one on the panel shown.
	static GameObject ResultPanel (string name, Transform parent)
	{
		// The panel starts inactive; GameplayUIController activates one of the two.
		GameObject panel = Make (name, parent, false);
		LevelWinFail buttons = panel.AddComponent<LevelWinFail> ();
		// Survivors is the only Text on the panel, so it is the label that GameplayUIController
		// fills with the survivor count.
		Label ("Survivors", panel.transform);
		Action[] handlers = { buttons.OnNextButtonPressed, buttons.OnMenuButtonPressed, buttons.onRetryButtonPressed };
		string[] names = { "next", "menu", "retry" };
		for (int i = 0; i < names.Length; i++) {
			GameObject button = Make (names[i], panel.transform);
			button.AddComponent<Button> ();
			// The handler, button and other are copied into per-iteration locals. The lambdas
			// would otherwise all share the single loop variable i, which ends at 3.
			Action handler = handlers[i];
			Press other;
			// WinPanel is built first and registers next, menu and retry. FailPanel then finds
			// those entries as other. After a loss, "tap retry" uses FailPanel's button. After a
			// win, FailPanel is inactive, so the tap falls through to WinPanel's button. While
			// neither panel is active, the fall-through reaches WinPanel's inactive button, which
			// Host.Tap refuses.
			Buttons.TryGetValue (names[i], out other);
			Buttons[names[i]] = new Press {
				Target = n => panel.activeSelf || other == null ? button : other.Target (n),
				Handler = n => { if (panel.activeSelf || other == null) handler (); else other.Handler (n); }
			};
		}
		return panel;
	}

	// Ten lines of ten places, the front line nearest the other army.
	static TroopPositionsMatrix Formation (string name, int side)
	{
		TroopPositionsMatrix matrix = Make (name).AddComponent<TroopPositionsMatrix> ();
		matrix.TLines = Enumerable.Range (0, 10).Select (l => {
			Transform line = Make ("Line" + l, matrix.transform).transform;
			for (int p = 0; p < 10; p++)
				Make ("Place" + p, line).transform.position = new Vector3 (side * (50 + 6 * l), 0, 6 * p - 27);
			return line;
		}).ToArray ();
		return matrix;
	}

	static GameObject Prefab (string name)
	{
		GameObject go = Make (name);
		// Marks the object as a prefab, so it serves as a template.
		Engine.MarkPrefab (go);
		return go;
	}

	static GameObject Body (GameObject go, float radius)
	{
		// Gives the object a sphere collider of the given radius and a Rigidbody.
		go.AddComponent<SphereCollider> ().radius = radius;
		go.AddComponent<Rigidbody> ();
		return go;
	}

	static GameObject Troop<T> (string name, float radius, params Type[] ai) where T : TroopController
	{
		GameObject go = Body (Prefab (name), radius);
		// The collider centre is raised by its radius, so the sphere's bottom rests at y = 0.
		go.GetComponent<SphereCollider> ().center = new Vector3 (0, radius, 0);
		go.AddComponent<HealthController> ();
		go.AddComponent<TroopWeaponSystem> ();
		// TargetPoint sits at the height of the collider centre.
		go.AddComponent<T> ().TargetPoint = Make ("TargetPoint", go.transform);
		go.GetComponent<T> ().TargetPoint.transform.localPosition = new Vector3 (0, radius, 0);
		// Adds each extra component by its type, for example Animator and SoldierAIController.
		foreach (Type t in ai)
			go.AddComponent (t);
		return go;
	}

	static void Gun (GameObject troop, GameObject bullet, GameObject muzzle)
	{
		BulletController gun = Make ("Gun", troop.transform).AddComponent<BulletController> ();
		gun.transform.localPosition = new Vector3 (0.4f, 1.5f, 1f);
		gun.BulletPrefab = bullet.GetComponent<ConstantForce> ();
		gun.Muzzle = muzzle;
		// Bullets are told to ignore the troop that fires them.
		gun.IgnoreCollision = troop;
		// Each gun-bearing troop gets exactly one gun.
		troop.GetComponent<TroopWeaponSystem> ().bullets = new[] { gun };
	}

	static GameObject Soldier (int id, GameObject bullet, GameObject muzzle)
	{
		GameObject go = Troop<SoldierController> ("Soldier" + id, 1.5f, typeof (Animator), typeof (SoldierAIController));
		// The Animator that Troop added is handed to the controller.
		go.GetComponent<SoldierController> ().animator = go.GetComponent<Animator> ();
		Gun (go, bullet, muzzle);
		return go;
	}

	static GameObject Tank (int id, GameObject rocket, GameObject muzzle, GameObject explosion)
	{
		GameObject go = Troop<TankController> ("Tank" + id, 3f, typeof (TankAIController));
		go.GetComponent<HealthController> ().explosionParticle = explosion;
		// The tank model starts inactive.
		TankModel model = Make ("Model" + id, go.transform, false).AddComponent<TankModel> ();
		model.Turret = Make ("Turret", model.transform);
		model.Turret.transform.localPosition = new Vector3 (0, 3, 0);
		model.cannon = Make ("Cannon", model.Turret.transform);
		model.cannon.transform.localPosition = new Vector3 (0, 0, 4);
		// The cannon sits 4 units ahead of a turret that is 3 units up. The cannon fires the
		// rocket prefab and ignores its own tank.
		model.FireController = model.cannon.AddComponent<RocketController> ();
		model.FireController.Rocket = rocket;
		model.FireController.Muzzle = muzzle;
		model.FireController.IgnoreCollision = go;
		go.GetComponent<TankController> ().CurrentTank = model;
		return go;
	}

	static GameObject Copter (int id, GameObject bullet, GameObject muzzle, GameObject explosion)
	{
		GameObject go = Troop<CopterController> ("Copter" + id, 4f, typeof (CopterAIController));
		go.GetComponent<HealthController> ().explosionParticle = explosion;
		Gun (go, bullet, muzzle);
		// The rotor is a child of the helicopter and carries the spinning component.
		Make ("Rotor", go.transform).AddComponent<RotorRotation> ();
		return go;
	}
}
