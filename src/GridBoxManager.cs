/*
 * Builds a row of grid boxes and tracks which troops the player has placed on them. Start creates
 * the boxes and shows the capacity and prices. setBoxData then adds or removes a placed troop each
 * time a box changes. It reads the static selection in TroopSelection to decide whether the new
 * troop is a soldier or a vehicle. After every change the placed list is published to
 * GameConstants. clearGrid empties the list again and, outside sandbox and free-army play, refunds
 * coins.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class GridBoxManager : MonoBehaviour {

	public GameObject SingleBoxPrefab;
	public GameObject SingleBoxContainer;
	/// <summary>
	/// Box at index i carries BoxID i + 1, so every 1-based box id maps back to GridArray[id - 1].
	/// </summary>
	public GameObject[] GridArray;
	public int gridLength=100;
	private int	selectedTroopsCount;
	/// <summary>
	/// Capacity starts at 10 and is raised to MaxTroopCapacity when sandbox mode is on.
	/// </summary>
	private int totalTroopCapacity=10;
    private int MaxTroopCapacity=100;
    /// <summary>
    /// Both values stay -1 until the first troop button is outlined, and -1 marks that no earlier
    /// selection exists yet.
    /// </summary>
    int previousSelectedTroopID = -1;
    int previousSelectedTroopType = -1;

    public Sprite DefaultBoxSprite;
    /// <summary>
    /// Indexed by selectedTroopID - 1, matching the order of the soldiers and vehicles arrays.
    /// </summary>
    public Sprite[] soldierSelectedSprite, vehicleSelectedSprite;
    private TroopSelection troopSelectionObj;
    public TroopItem[] soldiers, vehicles;
    /// <summary>
    /// Holds the soldier price labels first, then the vehicle labels, in one array.
    /// </summary>
    public Text[] troopPrices;
	/// <summary>
	/// Each entry records one placed troop; its PositionIndex is the 1-based id of the box it
	/// occupies.
	/// </summary>
	public List<TroopInfo> SelectedBoxesList;
    void UpdateTroopsInfo()
    {
        foreach (TroopItem item in soldiers)
        {
        }


    }
	// Use this for initialization
	void Start () {
		// The grid must exist before setBoxData or clearGrid index into GridArray.
		GridArray = new GameObject[gridLength];
		GenerateGrid();
        troopSelectionObj = FindObjectOfType<TroopSelection>();
		troopSelectionObj.setTotalTroopText(totalTroopCapacity);

		SelectedBoxesList = new List<TroopInfo>();

        setTroopPrices();
	}

	/// <summary>
	/// Unity runs OnEnable before Start, so the TroopSelection reference may still be unset here
	/// and is looked up on demand.
	/// </summary>
	void OnEnable()
	{
        
        
            if (troopSelectionObj == null)
            {
                troopSelectionObj = FindObjectOfType<TroopSelection>();
            }
            troopSelectionObj.setSelectedTroopText(selectedTroopsCount);
            if (TroopSelection.IsSandBoxFlag)
            {
                setMaxTroopCapacity();
            }
        

    }

	// Update is called once per frame
	void Update () {
		
	}
	/// <summary>
	/// Each box gets a 1-based id, starts unoccupied and is placed under the container.
	/// </summary>
	void GenerateGrid()
	{
		for(int i = 0; i < gridLength; i++)
		{
			GridArray[i] = Instantiate(SingleBoxPrefab);
			GridArray[i].GetComponent<GridBoxController>().BoxID= i+1;
			GridArray[i].GetComponent<GridBoxController>().IsOccupied= 0;
			GridArray[i].transform.parent = SingleBoxContainer.transform;
			// Reparenting keeps the world transform, so the local scale is reset to match the
			// container.
			GridArray[i].transform.localScale = Vector3.one;

		}
	}
	public int getSelectedTroopsCount()
	{
		return selectedTroopsCount;
	}

	public void setSelectedTroopsCount(int count)
	{
		selectedTroopsCount = count;
	}

     /// <summary>
     /// Prices are written only outside sandbox mode.
     /// </summary>
     public void setTroopPrices()
    {
        if(!TroopSelection.IsSandBoxFlag)
        {
            for (int i=0; i < soldiers.Length; i++)
            {
                troopPrices[i].text = string.Empty + soldiers[i].troopInfo.DeployCost;
            }
        // With 3 soldiers and 2 vehicles, labels 0 to 2 show soldiers 0 to 2 and labels 3 and 4
        // show vehicles 0 and 1.
        int vehicleStartIndex = soldiers.Length;
        for (int i = vehicleStartIndex; i < vehicleStartIndex+vehicles.Length; i++)
        {
            troopPrices[i].text = string.Empty + vehicles[i-vehicleStartIndex].troopInfo.DeployCost;
        }
        }
	}
    public int getTotalTroopCapacity()
    {
        return totalTroopCapacity;
    }

    public void setTotalTroopCapacity(int capacity)
    {
		totalTroopCapacity = capacity;
		troopSelectionObj.setTotalTroopText(capacity);
    }

    public void setMaxTroopCapacity()
    {
        totalTroopCapacity = MaxTroopCapacity;
        troopSelectionObj.setTotalTroopText(MaxTroopCapacity);
    }

    /// <summary>
    /// Returns the DeployCost of the first placed troop on box id, or 0 when that box holds none.
    /// </summary>
    public int getTroopPrice(int id)
	{
		foreach(TroopInfo val in SelectedBoxesList)
		{
			if(val.PositionIndex==id)
			{
				return val.DeployCost;
			}
		}
		return 0;
	}

    /// <summary>
    /// An isOccupied of 0 clears the box. Any other value places the currently selected troop. If
    /// selectedTroopType is neither 0 nor 1, only the publish step runs.
    /// </summary>
    public void setBoxData(int id, int isOccupied)
    {
        if (isOccupied == 0)
        {

            // The second Image in the box's hierarchy is the one that shows the troop sprite.
            GridArray[id - 1].GetComponentsInChildren<Image>()[1].sprite = DefaultBoxSprite;
            foreach (TroopInfo val in SelectedBoxesList)
            {
                if (val.PositionIndex == id)
                {
                    SelectedBoxesList.Remove(val);
                    // Leaving at once matters: continuing a foreach after Remove changes the list
                    // would throw.
                    break;
                }
            }

        }
        else if (TroopSelection.selectedTroopType == 0)
        {
            GridArray[id - 1].GetComponentsInChildren<Image>()[1].sprite = soldierSelectedSprite[TroopSelection.selectedTroopID - 1];

            // A new TroopInfo is built from the button's troopInfo so that this box can set its
            // own PositionIndex.
            TroopInfo tempTroopInfo = new TroopInfo(soldiers[TroopSelection.selectedTroopID - 1].troopInfo);

            tempTroopInfo.PositionIndex = id;
            
            SelectedBoxesList.Add(tempTroopInfo);
        }
        else if (TroopSelection.selectedTroopType == 1)
        {
            GridArray[id - 1].GetComponentsInChildren<Image>()[1].sprite = vehicleSelectedSprite[TroopSelection.selectedTroopID - 1];
            TroopInfo tempTroopInfo = new TroopInfo(vehicles[TroopSelection.selectedTroopID - 1].troopInfo);
            tempTroopInfo.PositionIndex = id;
            SelectedBoxesList.Add(tempTroopInfo);

        }
        // Called after every change so GameConstants always sees the current placement.
        setGridDataToConstants();
    }

    /// <summary>
    /// Resets every placed box sprite and every box's occupancy flag, empties the list and clears
    /// the troop outline.
    /// </summary>
    public void clearGrid()
    {

        foreach (TroopInfo val in SelectedBoxesList)
        {
            GridArray[val.PositionIndex - 1].GetComponentsInChildren<Image>()[1].sprite = DefaultBoxSprite;
            // Coins come back only in normal paid play; sandbox and free-army placements cost
            // nothing to undo.
            if (!TroopSelection.IsSandBoxFlag && !TroopSelection.IsFreeArmyFlag)
            {
                GameConstants.PLAYER_DATA.AddCoins(val.DeployCost);
            }
        }
       
        SelectedBoxesList.Clear();
        setSelectedTroopsCount(0);
        if (troopSelectionObj != null)
        {
            troopSelectionObj.setSelectedTroopText(0);
            troopSelectionObj.setCoinsCountText(GameConstants.PLAYER_DATA.PlayerCoins );
            
        }
        for (int i=0;i<gridLength ;i++)
        {
            GridArray[i].GetComponent<GridBoxController>().IsOccupied = 0;
        }


        setGridDataToConstants();
        setOutlineOnSelectedTroop(true);
        TroopSelection.isTroopSelected = false;
    }
    /// <summary>
    /// With true, it turns off the outline on the first soldier and on the last recorded selection.
    /// With false, it moves the outline from the previous selection to the current one. Any type
    /// other than 0 counts as a vehicle here.
    /// </summary>
    public void setOutlineOnSelectedTroop(bool clearOutline)
    {
        if (clearOutline)
        {
            soldiers[0].GetComponent<Outline>().enabled = false;
            if (previousSelectedTroopType == 0)
            {
                soldiers[previousSelectedTroopID - 1].GetComponent<Outline>().enabled = false;
            }
            else if (previousSelectedTroopType == 1)
            {
                vehicles[previousSelectedTroopID - 1].GetComponent<Outline>().enabled = false;
            }
        }
        else
        {
            // Skipped on the first selection, when nothing has been outlined yet.
            if (previousSelectedTroopID != -1 && previousSelectedTroopType != -1)
            {
                if (previousSelectedTroopType == 0)
                {
                    soldiers[previousSelectedTroopID - 1].GetComponent<Outline>().enabled = false;
                }
                else
                {
                    vehicles[previousSelectedTroopID - 1].GetComponent<Outline>().enabled = false;
                }
            }
            previousSelectedTroopID = TroopSelection.selectedTroopID;
            previousSelectedTroopType = TroopSelection.selectedTroopType;
            {
                if (TroopSelection.selectedTroopType == 0)
                {
                    soldiers[TroopSelection.selectedTroopID - 1].GetComponent<Outline>().enabled = true;
                }
                else
                {
                    vehicles[TroopSelection.selectedTroopID - 1].GetComponent<Outline>().enabled = true;
                }

            }

        }
    }
	
    /// <summary>
    /// In sandbox mode each army's grid writes to its own slot, chosen by IsArmy1. Otherwise army
    /// one's slot is always used.
    /// </summary>
    public void setGridDataToConstants()
    {
        if (TroopSelection.IsSandBoxFlag)
        {
            if (TroopSelection.IsArmy1)
            {
                // The list itself is stored, not a snapshot, so later edits and clearGrid's Clear
                // show up through GameConstants too.
                GameConstants.PlayerSelectedTroops = SelectedBoxesList;

            }
            else
            {
                GameConstants.PlayerSelectedTroopsArmy2 = SelectedBoxesList; 
            }
        }
        else
        {
            GameConstants.PlayerSelectedTroops = SelectedBoxesList;
        }

    }

}
