using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MenuTutorial : MonoBehaviour {

	string str = "";
	int textCount;
	public Text textmesh;
	public GameObject TutorialPanel;
	public GameObject SoldierPanelBlocker;
	public GameObject[] ButtonsToDisable;
	public GameObject GoButton;
	public GameObject PlayButton;
	public GameObject Hand;
	public GameObject Map;
	public GameObject Soldiers;
	public GameObject Vehicles;
	public bool ForcePlayTutorial = false;
	public bool ForceDisableTutorial = false;
	bool goPromptShown = false;

	/// <summary>
	/// ForceDisableTutorial wins over ForcePlayTutorial: it marks the tutorial done and returns
	/// before the force-play reset runs.
	/// </summary>
	void Start () 
	{
		if(ForceDisableTutorial)
		{
			PreferenceManager.SetCompletedTutorial1(1);
			return;
		}
		if(ForcePlayTutorial)
		{
			PreferenceManager.SetCompletedTutorial1(0);
		}

		// A stored value of 1 means the tutorial is finished; any other value lets it run.
		if(PreferenceManager.GetCompletedTutorial1() == 1)
		{
			return;
		}
		StartCoroutine(StartTutorial());
	}
	
	/// <summary>
	/// Locks every control except the one the current step points at. PlayButton is re-enabled only
	/// after the 1.5 s and 2 s waits, so the first press cannot come before the text.
	/// </summary>
	IEnumerator StartTutorial()
	{
		foreach(GameObject B in ButtonsToDisable)
		{
			// Entries without a Button component are skipped rather than throwing.
			if(B.GetComponent<Button>() != null)
				B.GetComponent<Button>().enabled = false;
		}

		Soldiers.GetComponent<ScrollRect>().enabled = false;
		Vehicles.GetComponent<ScrollRect>().enabled = false;
		GoButton.GetComponent<Button>().enabled = false;
		PlayButton.GetComponent<Button>().enabled = false;
		SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial:MenuTutorial:Start");
		yield return new WaitForSeconds(1.5f);
		StartCoroutine(AnimateText("Welcome In Tutorial"));
		//1. Show Text and Hand Over Play button
		Hand.SetActive(true);
		TutorialPanel.SetActive(true);
		yield return new WaitForSeconds(2);
		StartCoroutine(AnimateText("Press The Play Button"));

		PlayButton.GetComponent<Button>().enabled = true;
	}

	/// <summary>
	/// Every handler checks the tutorial flag, so these subscriptions stay harmless after
	/// completion. OnDisable removes each one, so a destroyed panel is not called back.
	/// </summary>
	void OnEnable()
	{
		MainMenuManager.OnPlayPressedEvent += OnPlayButtonPressed;
		MainMenuManager.OnSinglePlayerPressedEvent += OnSinglePlayerButtonPressed;
		MainMenuManager.OnLevelPressedEvent += OnLevelButtonPressed;
		TroopSelection.OnSoldierPressedEvent += OnSoldierButtonPressed;
		GridBoxController.OnTroopsPressedEvent += TroopsSelected;
		TroopSelection.OnGoPressedEvent += EndTutorial;
	}
	
	void OnDisable()
	{
		MainMenuManager.OnPlayPressedEvent -= OnPlayButtonPressed;
		MainMenuManager.OnSinglePlayerPressedEvent -= OnSinglePlayerButtonPressed;
		MainMenuManager.OnLevelPressedEvent -= OnLevelButtonPressed;
		TroopSelection.OnSoldierPressedEvent -= OnSoldierButtonPressed;
		GridBoxController.OnTroopsPressedEvent -= TroopsSelected;
		TroopSelection.OnGoPressedEvent -= EndTutorial;
	}
	
	void Update () 
	{
	
	}
	
	void OnPlayButtonPressed()
	{
		//2. Move Hand to Single Player Button
		if(PreferenceManager.GetCompletedTutorial1() == 0)
		{
			SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial:MenuTutorial:PlayButton");
			LeanTween.moveLocal(Hand, new Vector3(-5, 14, 0), 0.5f);
			StartCoroutine(AnimateText("Press The Single Player Button"));
		}
	}
	
	
	void OnSinglePlayerButtonPressed()
	{ 
		//3. Show Text Select Level and Show Hand Over the first Level button
		if(PreferenceManager.GetCompletedTutorial1() == 0)
		{
			SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial:MenuTutorial:SinglePlayer");
			
			LeanTween.moveLocal(Hand, new Vector3(-310, -192, 0), 0.5f);
			Map.GetComponent<ScrollRect>().enabled = false;
			StartCoroutine(AnimateText("Select The Level" ));
		}
	}
	
	void OnLevelButtonPressed()
	{ 
		//4. Show Text Select Soldier and Show Hand Over the Soldier Button
		if(PreferenceManager.GetCompletedTutorial1() == 0)
		{
			SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial:MenuTutorial:Level1");
			LeanTween.moveLocal(Hand, new Vector3(180, -5, 0), 0.5f);
			StartCoroutine(AnimateText("Select Soldier" ));
		}
		
	}
	/// <summary>
	/// The hand's up-down loop starts 1 s later, after the 0.5 s move to the grid has finished.
	/// </summary>
	void OnSoldierButtonPressed()
	{
		//5. Show Text Place Soldiers in the Grid and Show Hand Moving Finger in Placing Position
		if(PreferenceManager.GetCompletedTutorial1() == 0)
		{
			SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial:MenuTutorial:Soldier");
			SoldierPanelBlocker.SetActive(true);
			LeanTween.moveLocal(Hand, new Vector3(60, 100, 0), 0.5f);
			StartCoroutine(AnimateText("Place Soldiers In the Grid"));
			Invoke("HandUpdownAnimation", 1.0f);
		}
	}

	void HandUpdownAnimation()
	{
		LeanTween.moveLocalY(Hand, -100, 1.0f).setLoopType(LeanTweenType.clamp);
	}

	/// <summary>
	/// Can fire once per troop placed. Cancelling first stops the looping hand tween before the
	/// move to Go. goPromptShown makes the Go prompt text start only once.
	/// </summary>
	void TroopsSelected()
	{
		if(PreferenceManager.GetCompletedTutorial1() == 0)
		{
			SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial:MenuTutorial:TroopsSelected");
			LeanTween.cancel(Hand);
			LeanTween.moveLocal(Hand, new Vector3(367, -228, 0), 0.5f);
			GoButton.GetComponent<Button>().enabled = true;
			if(!goPromptShown)
			{

				StartCoroutine(AnimateText("Press The GO Button To Fight The Enemy Soldiers" ));
				goPromptShown = true;
			}

		}
	}

	void setFinalText()
	{

	}
	
	/// <summary>
	/// Saves completion on the Go press, so later menu events skip every step.
	/// </summary>
	void EndTutorial()
	{
		if(PreferenceManager.GetCompletedTutorial1() == 0)
		{
			SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial:MenuTutorial:Go");
			PreferenceManager.SetCompletedTutorial1(1);
			SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial:MenuTutorial:End");
		}
	}
	
	/// <summary>
	/// Types one character every 0.03 s, so a 20-character line takes about 0.6 s. A newer call
	/// stops an older one from typing on.
	/// </summary>
	IEnumerator AnimateText(string strComplete )
	{
		int i=0;
		int count = ++textCount;
		str = string.Empty;
		while( i < strComplete.Length && count == textCount )
		{
			str += strComplete[i++];
			textmesh.text = str ;
			yield return new WaitForSeconds(0.03f);
		}
		yield return new WaitForSeconds(2.0f);
	}
}
