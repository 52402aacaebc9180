/*
 * Runs a one-off scripted tutorial at the start of level 1, unless a stored preference is already
 * 1. StartTutorial switches off the troop objects, both flags and the pause button, then steps
 * through timed lines of text and pointer hands. One step waits until the player zooms the camera
 * in. EndTutorial turns gameplay back on, and setFlagParent, invoked after a delay, attaches the
 * flags to the tagged bases. AnimateText calls share str and textCount, so a newer line always
 * stops an older one from typing on.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

using System.Collections.Generic;

public class GameplayTutorial : MonoBehaviour
{
	public UnityEngine.UI.Text		textmesh;
	public UnityEngine.UI.Text		PlayerCount;
	public UnityEngine.UI.Text		EnemyCount;
	public GameObject 		TroopSpawner,TroopController;
	public GameObject 		PauseButton;
	public GameObject		TutorialPanel;
	public GameObject		Hand1,Hand2,Hand3;
	public GameObject		PlayerFlag,EnemyFlag;
	public GameObject		Camera;

	private string	str;
	private int		textCount;


	void Start ()
	{
		// When this check returns early, nothing in this component disables or restores any
		// gameplay objects.
		if (Constant.CURRENT_LVL != 1 || PreferenceManager.GetCompletedTutorialGameplay() == 1)
			return;

		StartCoroutine (StartTutorial ());
	}

	// Update is called once per frame
	void Update ()
	{
	}

	IEnumerator StartTutorial ()
	{
		SingeltonBase<GAManager>.Instance.LogDesignEvent ("Tutorial:GamePlayTutorial:Start");

		// Everything switched off here is switched back on in EndTutorial, so the two lists must
		// stay in step.
		this.TroopSpawner.SetActive (false);
		this.TroopController.SetActive (false);

		PlayerFlag.SetActive (false);
		EnemyFlag.SetActive (false);

		PauseButton.GetComponent <Button> ().enabled = false;

		yield return new WaitForSeconds (3f);

		TutorialPanel.SetActive (true);

		// This coroutine is not awaited, so typing runs during the 2 s wait: 19 characters take
		// about 0.57 s.
		StartCoroutine (AnimateText ("Welcome in Tutorial"));

		yield return new WaitForSeconds (2f);

		SingeltonBase<GAManager>.Instance.LogDesignEvent ("Tutorial:GamePlayTutorial:ZoomInDialogue");
		StartCoroutine (AnimateText ("You Can Zoom In To Watch The Battlefield Closely"));
		Hand1.SetActive(true);

		// Polls every 0.1 s with no timeout, so the tutorial waits here until the player zooms to
		// a field of view of 25 or less.
		while (Camera.GetComponent <Camera> ().fieldOfView > 25f) {
			yield return new WaitForSeconds(0.1f);
		}
		Hand1.SetActive(false);

		SingeltonBase<GAManager>.Instance.LogDesignEvent ("Tutorial:GamePlayTutorial:ZoomOutDialogue");
		StartCoroutine (AnimateText ("You Can Zoom Out Also"));
		Hand2.SetActive(true);

		yield return new WaitForSeconds (3f);
		Hand2.SetActive(false);
		SingeltonBase<GAManager>.Instance.LogDesignEvent ("Tutorial:GamePlayTutorial:ScrollScreenDialogue");
		Hand3.SetActive(true);

		// This line has 63 characters and types in about 1.89 s, which finishes well inside the 5
		// s wait below.
		StartCoroutine (AnimateText ("You Can Scroll The Screen To Watch The Battlefield More Clearly"));

		yield return new WaitForSeconds (5f);

		// The panel stays until the final line is typed and has been shown for 2 seconds.
		yield return StartCoroutine (AnimateText ("You Can Now Fight With Your Enemies More Efficiently"));
		EndTutorial ();
	}

	void EndTutorial ()
	{
		SingeltonBase<GAManager>.Instance.LogDesignEvent ("Tutorial:GamePlayTutorial:End");

		TutorialPanel.SetActive (false);
		Hand3.SetActive(false);

		PauseButton.GetComponent <Button> ().enabled = true;


		this.TroopSpawner.SetActive (true);
		this.TroopController.SetActive (true);

		PlayerCount.text = string.Empty + 5;
		EnemyCount.text = string.Empty + 3;

		// The method is called by its name as a string, so renaming setFlagParent without changing
		// this string stops the call.
		Invoke ("setFlagParent", 2.5f);
	
	}

	void setFlagParent () {
		PlayerFlag.SetActive (true);
		EnemyFlag.SetActive (true);
		// Objects tagged Player and Enemy must exist by now. If FindGameObjectWithTag finds none,
		// it returns null and the transform access below throws.
		GameObject _playerBase = GameObject.FindGameObjectWithTag ("Player");
		GameObject _enemyBase = GameObject.FindGameObjectWithTag ("Enemy");

		PlayerFlag.transform.parent = _playerBase.transform;
		PlayerFlag.transform.position = _playerBase.transform.position;
		// The final offset comes from localPosition in the base's space, so the flag moves,
		// rotates and scales with its base.
		PlayerFlag.transform.localPosition = new Vector3(0f, 38f, -5.5f);

		EnemyFlag.transform.parent = _enemyBase.transform;
		EnemyFlag.transform.position = _enemyBase.transform.position;
		EnemyFlag.transform.localPosition = new Vector3 (0f, 38f, 0f);
	}

	/// <summary>
	/// Types one character every 0.03 s, so 40 characters take about 1.2 s; a newer call stops an
	/// older one from typing on.
	/// </summary>
	IEnumerator AnimateText (string strComplete)
	{
		int i = 0;
		// Each call takes a new ticket. For example, if a second line starts while the first is at
		// character 10, the first loop exits and str restarts from empty.
		int count = ++textCount;
		str = "";
		while (i < strComplete.Length && count == textCount)
		{
			str += strComplete[i++];
			textmesh.text = str;
			yield return new WaitForSeconds(0.03f);
		}
		
		// This wait still runs after a call has been stopped early; it only delays callers that
		// yield on this coroutine.
		yield return new WaitForSeconds (2f);
	}
}
