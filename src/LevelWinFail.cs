/*
 * Handles the level end buttons: each shows an ad through AdManager, then loads either the Menus
 * scene or the gameplay scene again.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Xml.Serialization;
public class LevelWinFail : MonoBehaviour 

{
	void Start () 
	{
				
	}

	void Update () 
	{
	
	}
	
	public void OnNextButtonPressed()
	{
		AdManager.ShowMopub();
		// Next and Menu both load Menus and differ only in this flag; Retry leaves it unchanged.
		GameConstants.IsFromNextButton = true;
		Application.LoadLevel("Menus");
	}
	
	public void OnMenuButtonPressed()
	{
		AdManager.ShowMopub();
		GameConstants.IsFromNextButton = false;
		Application.LoadLevel("Menus");
	}

	public void onRetryButtonPressed()
	{
		AdManager.ShowMopub();

		Application.LoadLevel("GameplayScene");
	}
}
