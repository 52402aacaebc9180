/*
 * Drives the main menu screens as a stack of undo actions. Each handler plays In animations on its
 * panels and pushes a MenuAct whose MenuPop handler reverses them, and the back button pops the
 * top act. Handlers that replace a screen pop the current act first, while overlays such as
 * rate-us, coins and flags push on top, so back closes only the overlay. Some handlers are
 * debounced through canClick, which is reset 2 s after a press. Static events tell other
 * components about play, level, single-player and back presses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements.Android;

public class MainMenuManager : UGUI_SingeltonBase<MainMenuManager>
{
	/// <summary>
	/// Set to false by CoinsFinishedDialogueAppear, OnLevelPlayPressed and OnSandBoxPressed, and
	/// back to true by setCanClick after 2 s. Any of those handlers therefore blocks the others for
	/// that time.
	/// </summary>
	public bool canClick = true;

	/// <summary>
	/// The top of the stack is the most recent screen; popping it runs the handler that undoes that
	/// screen.
	/// </summary>
	Stack<MenuAct> _menuActStack;
	public AnimateTweenUsingPositionArray MainMenuBottomBar;
	public AnimateTweenUsingPositionArray InAPPCoins;
	public AnimateTweenUsingPositionArray CoinsFinishDialogue;
	public AnimateTweenUsingPositionArray Flags;
	public AnimateTweenUsingPositionArray TroopSelectionScreen;
	public AnimateTweenUsingPositionArray LevelScreenBottomBar;
	public NewStoreScript StoreMenu;
	public AnimateTweenUsingPositionArray BackButton;
	public AnimateTweenUsingPositionArray TopBar;
	public AnimateTweenUsingPositionArray BG;
	public AnimateTweenUsingPositionArray Energy;
	public AnimateTweenUsingPositionArray LevelsEpisode;
	public AnimateTweenUsingPositionArray LevelModes;
	public AnimateTweenUsingPositionArray RateUs;
	public AnimateTweenUsingPositionArray LevelUp;
	public AnimateTweenUsingPositionArray Settings;
	public AnimateTweenUsingPositionArray IAPScreen;
	public AnimateTweenUsingPositionArray UpgradeConfirmation;
	public AnimateTweenUsingPositionArray LevelsMap;

	private bool isEnergyView = false;
	private bool isHealthView = false;
	private bool isLeaderboardView = false;
	public bool isIAPView = false;

	public TextMesh position;
	public TextMesh killCount;

	int leaderboardStatus = 0;

	LevelData data;
	/// <summary>
	/// Each event starts with an empty delegate, so invoking it with no subscribers does not throw.
	/// </summary>
	public static event Action  OnPlayPressedEvent = delegate { };
	public static event Action  OnLevelPressedEvent = delegate { };
	public static event Action  OnLevelPlayEvent = delegate { };
	public static event Action  OnSinglePlayerPressedEvent = delegate { };
	public static event Action  OnBackPressedEvent = delegate { };

	bool ignoreInput;

	/// <summary>
	/// When this is false, the next back press still pops the top act but skips OnBackPressedEvent,
	/// then resets the flag. This suppresses exactly one event.
	/// </summary>
	public static bool isBackAllowed = true;

	bool isOnConnectingScreen;

	string LevelsType;
	int SelectedEpisode;

	public void SetIgnoreInput(bool ignore)
	{
		ignoreInput = ignore;
	}

	void hideTapdaqAd()
	{
		// If no ad manager component is in the scene, this method does nothing.
		if (FindObjectOfType<TapdaqManager> () != null && FindObjectOfType<TapdaqManager> ().GetComponent<TapdaqManager> () != null) {
			FindObjectOfType<TapdaqManager> ().GetComponent<TapdaqManager> ().HideMainMenuAd ();
		}
	}

	void showTapdaqAd()
	{
	}

	bool loadingEnergy;
	bool GA_HasStarted;
	void Start () 
	{

		// The stack must exist before anything is pushed. The first act, for the main menu, hides
		// the bottom bar when it is popped.
		_menuActStack = new Stack<MenuAct>();
		TopBar.InAnimation ();
		MainMenuBottomBar.InAnimation ();


		MenuAct _menuAct = new MenuAct();
		_menuAct.MenuPop += delegate() {
			MainMenuBottomBar.OutAnimation();
		};

		PushMenuAct(_menuAct);

		// Replays both presses so the user lands on the level map. The main-menu act is popped,
		// then the play act and the level-map act are pushed. Two back presses return to the main
		// menu.
		if (GameConstants.IsFromNextButton) {
			OnPlayButton ();
			OnLevelPlayPressed ();
		}
	}
	void PushMenuAct(MenuAct _menuAct)
	{
		_menuActStack.Push(_menuAct);
	}
	public void PopMenuAct()
	{
		// On an empty stack, nothing happens.
		if (_menuActStack.Count > 0)
		{
			MenuAct _menuAct = _menuActStack.Pop();
			_menuAct.PopMenu();
		}
	}



	public void OnRateUsPressed () {

		RateUs.InAnimation();
		MenuAct _menuAct = new MenuAct();

		_menuAct.MenuPop += delegate() {
			RateUs.OutAnimation();
		};
		PushMenuAct(_menuAct);

		ignoreInput = true;
		hideTapdaqAd ();

	}

	public void OnInAppCoinsPressed () {
		
		InAPPCoins.InAnimation();
		MenuAct _menuAct = new MenuAct();

		_menuAct.MenuPop += delegate() {
			InAPPCoins.OutAnimation();
		};
		PushMenuAct(_menuAct);

		ignoreInput = true;
		hideTapdaqAd ();

	}

	public void CoinsFinishedDialogueAppear () {
		if (canClick) {
			canClick = false;
			StartCoroutine (setCanClick ());

			CoinsFinishDialogue.InAnimation ();
			MenuAct _menuAct = new MenuAct ();

			_menuAct.MenuPop += delegate() {
				CoinsFinishDialogue.OutAnimation ();
			};
			PushMenuAct (_menuAct);


			ignoreInput = true;
		}

	}

	public void OnBuyCoinsButtonClick () {
		// Pops the top act, firing OnBackPressedEvent unless it is suppressed, then opens the coin
		// store overlay on top of what remains.
		OnBackButtonPressed ();
		OnInAppCoinsPressed ();
	}

	public void OnFlagPressed () {

		Flags.InAnimation();
		MenuAct _menuAct = new MenuAct();

		_menuAct.MenuPop += delegate() {
			Flags.OutAnimation();
		};
		PushMenuAct(_menuAct);

		ignoreInput = true;
	}

	public void OnPlayButton()
	{
		// Replaces the main-menu act instead of stacking on it. Its MenuPop already plays
		// MainMenuBottomBar.OutAnimation, and the next line plays it again.
		PopMenuAct();

		MenuAct _menuAct = new MenuAct();

		MainMenuBottomBar.OutAnimation();
		LevelScreenBottomBar.InAnimation ();

		_menuAct.MenuPop += delegate()
		{
			MainMenuBottomBar.InAnimation ();
			LevelScreenBottomBar.OutAnimation();
		};

		PushMenuAct(_menuAct);
		hideTapdaqAd ();
		OnPlayPressedEvent();

	
	}




	public void OnLevelSelected(int id)
	{
		PopMenuAct	();

		MenuAct _menuAct = new MenuAct();
		LevelScreenBottomBar.OutAnimation();
		TroopSelectionScreen.InAnimation ();

		_menuAct.MenuPop += delegate() {
			TroopSelectionScreen.OutAnimation();
			LevelScreenBottomBar.InAnimation();
		};

		PushMenuAct(_menuAct);
		hideTapdaqAd ();
		Constant.CURRENT_LVL = id;
		// id is 1-based, so level 1 reads Troopcapacity[0]. An id outside 1 to the array length
		// throws, and a GridBoxManager must be in the scene.
		FindObjectOfType<GridBoxManager>().setTotalTroopCapacity(GameConstants.Troopcapacity[id - 1]);
		OnLevelPressedEvent();

	}

	public void OnLevelUpScreen()
	{
		LevelUp.InAnimation ();

		LevelUp.gameObject.GetComponent<LevelUpScript>().ShowLevelUpScreen (1);
	}
		


	public void OnLevelPlayPressed()
	{
		if (!canClick) {
			return;
		}
		canClick = false;
		StartCoroutine (setCanClick ());

		LevelsMap.InAnimation ();
		LevelScreenBottomBar.OutAnimation();

		MenuAct _menuAct = new MenuAct();
		_menuAct.MenuPop += delegate() {
			LevelsMap.OutAnimation();
			LevelScreenBottomBar.InAnimation();
		};

		PushMenuAct(_menuAct);

		OnLevelPlayEvent();
		FindObjectOfType <TroopSelection>().IsSandBoxMode(false);
		OnSinglePlayerPressedEvent();
	}

	/// <summary>
	/// Pushes without popping, so back reverses this step and shows troop selection again.
	/// </summary>
	public void OnHomeButtonPressed()
	{
		TroopSelectionScreen.OutAnimation ();
		MainMenuBottomBar.InAnimation ();
		MenuAct _menuAct = new MenuAct();
		_menuAct.MenuPop += delegate () { 
			MainMenuBottomBar.OutAnimation ();
			TroopSelectionScreen.InAnimation ();
		};
		PushMenuAct(_menuAct);
	}

	public void OnSandBoxPressed()
	{
		if (!canClick) {
			return;
		}
		canClick = false;
		StartCoroutine (setCanClick ());

		TroopSelectionScreen.InAnimation ();
		LevelScreenBottomBar.OutAnimation();

		MenuAct _menuAct = new MenuAct();
		_menuAct.MenuPop += delegate() {
			LevelScreenBottomBar.InAnimation();
			TroopSelectionScreen.OutAnimation();
		};

		PushMenuAct(_menuAct);

		// The same TroopSelection screen serves both modes. OnLevelPlayPressed sets it to false
		// and this handler sets it to true.
		FindObjectOfType <TroopSelection>().IsSandBoxMode(true);

	}

	public void OnBackButtonPressed()
	{
		PopMenuAct();
		if(isBackAllowed)
		OnBackPressedEvent ();
		else
			isBackAllowed = true;
	}

	public void ShowMenuTapdaq () {
		showTapdaqAd ();
	}

	/// <summary>
	/// Each debounced press starts its own timer, so canClick returns 2 s after the most recent one
	/// fires.
	/// </summary>
	IEnumerator setCanClick () {
		yield return new WaitForSeconds (2f);
		canClick = true;
	}

	public void OnLevelUpOKPressed () {
		LevelUp.OutAnimation ();
	}

}
