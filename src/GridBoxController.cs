/*
 * Lets the player mark one grid box as holding a troop or clear it, charging or refunding coins as
 * it does so. A click toggles IsOccupied between 0 and 1 and keeps the shared selected-troop count
 * in GridBoxManager in step. It also reports the box through setBoxData and refreshes the troop
 * and coin texts on TroopSelection. Clicks are ignored for 0.5 seconds after each accepted one,
 * and nothing changes unless TroopSelection reports a selected troop. Start must have found both
 * managers before a click arrives.
 */
using UnityEngine;
using DG.Tweening;

public class GridBoxController : MonoBehaviour
{
    /// <summary>
    /// 0 means empty and 1 means holding a troop; setBoxData receives this value together with
    /// BoxID.
    /// </summary>
    public int IsOccupied;
    public int BoxID =1;
    private bool canClick;
    private TroopSelection troopSelectionObj;
    private GridBoxManager GridBoxManagerObj;
    public AudioSource buttonClick;
    private TroopInfo troopInfoObj;
    /// <summary>
    /// This is static, so every box shares one coin threshold; checkCash uses it.
    /// </summary>
    public static int MinimumCoinsLimit = 50;
    public bool MinimumCoinsMechanism;
    // Use this for initialization
    void Start()
    {
        canClick = true;
        troopSelectionObj = FindObjectOfType<TroopSelection>();
        GridBoxManagerObj = FindObjectOfType<GridBoxManager>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnBoxClicked()
    {
        if (!canClick)
            return;

        // The lock is set before the troop check, so even a click that changes nothing blocks
        // further clicks until SetCanClick runs 0.5 seconds later.
        canClick = false;
        Invoke("SetCanClick", 0.5f);

        if (!TroopSelection.isTroopSelected)
            return;

        // While tutorial 1 is unfinished and the army is full, a click only raises
        // OnTroopsPressedEvent and changes no boxes.
        if (PreferenceManager.GetCompletedTutorial1() == 0 && GridBoxManagerObj.getSelectedTroopsCount() == GridBoxManagerObj.getTotalTroopCapacity()) {
			OnTroopsPressedEvent();
            return;
        }


        // Below capacity, a click can fill an empty box or clear a full one; at capacity, only
        // clearing is allowed. For example, with capacity 5 and 5 selected, clicking an empty box
        // reaches the else branch and does nothing.
        if (GridBoxManagerObj.getSelectedTroopsCount() < GridBoxManagerObj.getTotalTroopCapacity())
        {
            if (IsOccupied == 0)
            {
                // checkCash(0) charges the selected troop's deploy cost. If coins fall short, it
                // opens the coins-finished dialog and the box stays empty.
                if (checkCash(0))
                {
                    IsOccupied = 1;
                    GridBoxManagerObj.setSelectedTroopsCount(GridBoxManagerObj.getSelectedTroopsCount() + 1);
                    troopSelectionObj.setSelectedTroopText(GridBoxManagerObj.getSelectedTroopsCount());
                    GridBoxManagerObj.setBoxData(BoxID, IsOccupied);
                    buttonClick.Play();
                }
            }
            else
            {
                // checkCash(1) refunds the price GridBoxManager gives for this box before the box
                // is cleared.
                if (checkCash(1))
                {
                    IsOccupied = 0;
                    GridBoxManagerObj.setSelectedTroopsCount(GridBoxManagerObj.getSelectedTroopsCount() - 1);
                    troopSelectionObj.setSelectedTroopText(GridBoxManagerObj.getSelectedTroopsCount());
                    GridBoxManagerObj.setBoxData(BoxID, IsOccupied);
                    buttonClick.Play();
                }
            }
        }
        else
        {
            if (IsOccupied == 1 && checkCash(1))
            {
                IsOccupied = 0;
                GridBoxManagerObj.setSelectedTroopsCount(GridBoxManagerObj.getSelectedTroopsCount() - 1);
                troopSelectionObj.setSelectedTroopText(GridBoxManagerObj.getSelectedTroopsCount());
                GridBoxManagerObj.setBoxData(BoxID, IsOccupied);
                buttonClick.Play();
            }
        }

        // The coin text is refreshed on every click that passes the troop check, even when nothing
        // was bought or sold.
        troopSelectionObj.setCoinsCountText(GameConstants.PLAYER_DATA.PlayerCoins);
    }

    /// <summary>
    /// action 0 charges the deploy cost of the selected troop, any other action refunds this box's
    /// price. It returns true without touching coins in sandbox, and also when the free-army rule
    /// applies, which sets IsFreeArmyFlag. That rule needs MinimumCoinsMechanism on, a current level
    /// below the player's level and fewer than MinimumCoinsLimit coins, e.g. 49 coins with the
    /// default 50.
    /// </summary>
    public bool checkCash(int action)
    {
        if (TroopSelection.IsSandBoxFlag)
            return true;
		if (MinimumCoinsMechanism && Constant.CURRENT_LVL < GameConstants.PLAYER_DATA.PlayerLevel && GameConstants.PLAYER_DATA.PlayerCoins < MinimumCoinsLimit)
        {
			TroopSelection.IsFreeArmyFlag = true;
            return true;
        }
        if (action == 0)
        {
            if (TroopSelection.selectedTroopType == 0)
            {

                // selectedTroopID is 1-based, so ID 1 reads soldiers[0]. Troop type 0 reads from
                // soldiers, and any other type reads from vehicles.
                if (GameConstants.PLAYER_DATA.PlayerCoins < GridBoxManagerObj.soldiers[TroopSelection.selectedTroopID - 1].troopInfo.DeployCost)
                {
                    UGUI_SingeltonBase<MainMenuManager>.Instance
                                                        .CoinsFinishedDialogueAppear();
                    return false;
                }

                GameConstants.PLAYER_DATA.SubtractCoins(GridBoxManagerObj.soldiers[TroopSelection.selectedTroopID - 1].troopInfo.DeployCost);
                return true;
            }
            else
            {
                if (GameConstants.PLAYER_DATA.PlayerCoins < GridBoxManagerObj.vehicles[TroopSelection.selectedTroopID - 1].troopInfo.DeployCost)
                {
                    UGUI_SingeltonBase<MainMenuManager>.Instance
                                                        .CoinsFinishedDialogueAppear();
                    return false;
                }

                GameConstants.PLAYER_DATA.SubtractCoins(GridBoxManagerObj.vehicles[TroopSelection.selectedTroopID - 1].troopInfo.DeployCost);
                return true;
            }
        }
        else
        {
            GameConstants.PLAYER_DATA.AddCoins(GridBoxManagerObj.getTroopPrice(BoxID));
            return true;
        }
    }
	/// <summary>
	/// The event starts with an empty delegate, so raising it needs no null check when nobody has
	/// subscribed.
	/// </summary>
	public static event System.Action OnTroopsPressedEvent = delegate { };
    private void SetCanClick()
    {
        canClick = true;
    }
}
