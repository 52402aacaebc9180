/*
 * Drives the troop selection menu. It keeps selection and mode flags in static fields that
 * GridBoxManager reads when a box is filled. Troop button clicks check the rank unlock and set
 * those flags. Sandbox mode switches between two army grids. OnGoClick checks the published troop
 * lists before loading the gameplay scene. It also updates the coin, rank and XP displays and,
 * after a bounded wait, shows the menu ad.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TroopSelection : MonoBehaviour
{

 
	public Text totalTroops;
	public Text selectedTroops;
    public Text CoinsCount;
    public Text IAPCoinsCount;
    public GameObject WarningText;
    public Text Rank;
    public Image RankImage;
    public Image XPBar;
    /// <summary>
    /// Static, so these values outlive scene loads until Start resets them.
    /// </summary>
    public static bool isTroopSelected = false;
    public static int selectedTroopType = 0;
    public static int selectedTroopID = 0;

    public static bool IsSandBoxFlag = false;
    public static bool IsFreeArmyFlag = false;

    public static bool IsArmy1 = false;

    /// <summary>
    /// Starting each event with an empty delegate lets it be raised without checking for
    /// subscribers.
    /// </summary>
    public static event System.Action OnSoldierPressedEvent = delegate { };
    public static event System.Action OnGoPressedEvent = delegate { };
    public Sprite A1SelectedSprite;
    public Sprite A1unSelectedSprite;
    public Sprite A2SelectedSprite;
    public Sprite A2unSelectedSprite;
    public Image army1Image;
    public Image army2Image;

    GridBoxManager gridBoxManagerObj;
    public GameObject SandBoxArmies;
    public GameObject GridArmy1,GridArmy2;

    /// <summary>
    /// Set once army two has been opened, so OnHomeClick knows that grid may hold troops.
    /// </summary>
    bool army2Pressed = false;
    public GameObject waitingBG;
    IEnumerator CheckAdLoad()
    {
        int countLoop = 0;

        // Waits at most four one-second ticks for the menu ad, and stops early if there is no
        // manager or it reports no ad available.
        while ((FindObjectOfType<TapdaqManager>() != null && (!FindObjectOfType<TapdaqManager>().getIsMainMenuAdLoaded() && countLoop<4)&& FindObjectOfType<TapdaqManager>().isAdAvailable==true))
        {
           
            yield return new WaitForSeconds(1);
            countLoop++;
           
        }
        // Runs whether the ad loaded or the wait ran out, so the waiting screen never stays up.
        if (waitingBG != null)
        {
            waitingBG.SetActive(false);
        }
        ShowMenuTapdaq();
    }
    void OnEnable()
    {
        // Restarts the ad wait each time the menu is enabled.
        StartCoroutine(CheckAdLoad());
    }

	// Use this for initialization
	void Start () {
        // Clears leftover static state from an earlier visit so the menu starts in normal,
        // non-sandbox play.
        IsSandBoxFlag = false;
        IsFreeArmyFlag = false;
        GameConstants.isSandBoxMode = false;
        GameConstants.PlayerSelectedTroops = null;
        GameConstants.PlayerSelectedTroopsArmy2 = null;
        gridBoxManagerObj = FindObjectOfType<GridBoxManager>();
        setCoinsCountText(GameConstants.PLAYER_DATA.PlayerCoins);
        // The rank display is filled 0.1 seconds later instead of directly in Start.
        Invoke("setRankDataText", 0.1f);
        isTroopSelected = false;
    }
    public void ShowMenuTapdaq()
    {
     
     showTapdaqAd();
        
        
    }

	// Update is called once per frame
	void Update () {
	
	}

	public void setSelectedTroopText(int count)
	{	
		selectedTroops.text = string.Empty + count;
	}

	public void setTotalTroopText(int count)
	{	
		totalTroops.text = string.Empty + count;
	}

    /// <summary>
    /// The passed value is overwritten at once by the parameterless overload, which shows
    /// PlayerCoins and passes PLAYER_DATA to CommonMethods.SetPlayerData.
    /// </summary>
    public void setCoinsCountText(float coins)
    {
        CoinsCount.text = string.Empty + coins;
        setCoinsCountText();
    }

    public  void setCoinsCountText()
    {
        CoinsCount.text = string.Empty + GameConstants.PLAYER_DATA.PlayerCoins;
        IAPCoinsCount.text = string.Empty + GameConstants.PLAYER_DATA.PlayerCoins;
        CommonMethods.SetPlayerData(GameConstants.PLAYER_DATA);
    }

    public void setRankText(string title)
    {
        Rank.text = title;
    }

    public void setRankImage(Sprite img)
    {

        RankImage.sprite = img;
    }

    public void FillXPBar(float amount)
    {
        if (XPBar != null)
        {
            XPBar.fillAmount = amount;
        }
    }
    //Button Listeners
    public void OnSoldierClick(int id)
    {
        if (getIsUnlock(id, 0))
        {
            selectedTroopType = 0;
            selectedTroopID = id;
            isTroopSelected = true;
            gridBoxManagerObj.setOutlineOnSelectedTroop(false);
            OnSoldierPressedEvent();
        }
    }


    public void OnVehicleClick(int id)
    {
        if (getIsUnlock(id, 1))
        {
            // In normal play, when coins fall below GridBoxController.MinimumCoinsLimit on the
            // player's current level, the coin store opens instead of selecting.
            if (!IsSandBoxFlag && (GameConstants.PLAYER_DATA.PlayerCoins < GridBoxController.MinimumCoinsLimit && Constant.CURRENT_LVL == GameConstants.PLAYER_DATA.PlayerLevel))
            {
                
                MainMenuManager.Instance.OnBackButtonPressed();
                MainMenuManager.Instance.OnInAppCoinsPressed();
                return;
            }
            // Unlike OnSoldierClick, this does not raise OnSoldierPressedEvent.
            selectedTroopType = 1;
            selectedTroopID = id;
            isTroopSelected = true;
            gridBoxManagerObj.setOutlineOnSelectedTroop(false);
        }
    }

    /// <summary>
    /// Sandbox unlocks everything. Otherwise a troop unlocks once RankLevel reaches its
    /// UnlockingRankId. For example, rank 3 against an unlock rank of 4 is locked, and rank 4 is
    /// unlocked.
    /// </summary>
    bool getIsUnlock(int TroopID,int TroopType)
    {
        if (IsSandBoxFlag) return true;
        if (TroopType == 0)
        {
            if (GameConstants.PLAYER_DATA.RankLevel < gridBoxManagerObj.soldiers[TroopID - 1].troopInfo.UnlockingRankId)
            {
                return false;
            }
        }
        else
        {
            if (GameConstants.PLAYER_DATA.RankLevel < gridBoxManagerObj.vehicles[TroopID - 1].troopInfo.UnlockingRankId)
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Both branches end with army one's grid showing. Only sandbox raises the capacity and unlocks
    /// every troop item.
    /// </summary>
    public void IsSandBoxMode(bool enable)
    {


        
        if (enable)
        {  SandBoxArmies.SetActive(true);
            GridArmy2.SetActive(false);
            IsSandBoxFlag = true;
           
            gridBoxManagerObj.setMaxTroopCapacity();
            OnArmyOnePressed();
            UnlockAllTroops();

        }
        else
        {
            SandBoxArmies.SetActive(false);
            IsSandBoxFlag = false;
            GridArmy2.SetActive(false);
            lockTroops();
            OnArmyOnePressed(); GridArmy1.SetActive(true);
        }
    }

    public void UnlockAllTroops()
    {
        TroopItem[] troopItemsArr = FindObjectsOfType<TroopItem>();
        foreach (TroopItem troop in troopItemsArr)
        {
            troop.UnlockTroop();
        }
    }

    public void lockTroops()
    {
        TroopItem[] troopItemsArr = FindObjectsOfType<TroopItem>();
        foreach (TroopItem troop in troopItemsArr)
        {
            troop.setLockedState();
        }
    }
    public void OnArmyOnePressed()
    {
        GridArmy1.SetActive(true);
        GridArmy2.SetActive(false);
        IsArmy1 = true;
        army1Image.sprite = A1SelectedSprite;
        army2Image.sprite = A2unSelectedSprite;
    }
    public void OnArmyTwoPressed()
    {
        GridArmy1.SetActive(false);
        GridArmy2.SetActive(true);
        IsArmy1 = false;
        army2Pressed = true;
        army1Image.sprite = A1unSelectedSprite;
        army2Image.sprite = A2SelectedSprite;
        
    }
    /// <summary>
    /// FindObjectOfType finds an active grid. In sandbox the army grids are also cleared, and army
    /// two's only if it was ever opened.
    /// </summary>
    public void OnHomeClick()
    {
        MainMenuManager.Instance.OnBackButtonPressed();
        FindObjectOfType<GridBoxManager>().clearGrid();
        if (IsSandBoxFlag)
        {
            GridArmy1.GetComponent<GridBoxManager>().clearGrid();
            if (army2Pressed)
            {
                GridArmy2.GetComponent<GridBoxManager>().clearGrid();
            }
            
        }
    }

    public void OnClearClick()
    {
        FindObjectOfType<GridBoxManager>().clearGrid();
    }

    public void OnGoClick()
    {
        if (GameConstants.PlayerSelectedTroops != null)
        {
            if (!IsSandBoxFlag&&GameConstants.PlayerSelectedTroops.Count > 0)
            {

                // Levels 1 to 4 need exactly the capacity for that level: on level 2 the count
                // must equal Troopcapacity[1]. Any other count shows the warning for three
                // seconds.
                if (Constant.CURRENT_LVL < 5 && GameConstants.PlayerSelectedTroops.Count == GameConstants.Troopcapacity[(Constant.CURRENT_LVL - 1)])
                {

                    GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "Start");
                    GAEventLogger.ResetEventFlow(ref GAEventLogger.MainGameFlow);
                    GAManager.Instance.LogDesignEvent("Mission" + Constant.CURRENT_LVL + ":Start");
                    Application.LoadLevel("GameplayScene");
                    GameConstants.isSandBoxMode = false;
                    OnGoPressedEvent();
                }
                else if (Constant.CURRENT_LVL >= 5)
                {
                    GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "Start");
                    GAEventLogger.ResetEventFlow(ref GAEventLogger.MainGameFlow);
                    GAManager.Instance.LogDesignEvent("Mission" + Constant.CURRENT_LVL + ":Start");
                    Application.LoadLevel("GameplayScene");
                    GameConstants.isSandBoxMode = false;
                    OnGoPressedEvent();
                }
                else
                {
                    WarningText.SetActive(true);
                    Invoke("RemoveWarningText", 3f);

                }
               
               
            }
            else if(IsSandBoxFlag&&GameConstants.PlayerSelectedTroops.Count>0&&GameConstants.PlayerSelectedTroopsArmy2!=null&&GameConstants.PlayerSelectedTroopsArmy2.Count>0)
            {
                GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "Start");
                GAEventLogger.ResetEventFlow(ref GAEventLogger.MainGameFlow);
                GAManager.Instance.LogDesignEvent("Practice:Start");
                Application.LoadLevel("GameplayScene");
                GameConstants.isSandBoxMode = true;
            }

        }
    }
    void RemoveWarningText()
    {
        WarningText.SetActive(false);
    }

    void setRankDataText()
    {
        RankData tempRankData = FindObjectOfType<PlayerRankController>().getPlayerRankInfo(GameConstants.PLAYER_DATA.RankLevel);
        setRankText(tempRankData.RankTitle);
        setRankImage(tempRankData.RankSymbol);
        // The bar fill is the fraction of this rank's XP earned; for example, 30 of 120 XP gives
        // 0.25.
        float tempfillAmount = (float)GameConstants.PLAYER_DATA.RankLevelCurrentXP / (float)GameConstants.PLAYER_DATA.RankLevelMaxXP;
        FillXPBar(tempfillAmount);
    }
    
    void showTapdaqAd()
    {
        // Without a TapdaqManager in the scene no ad is shown.
        if (FindObjectOfType<TapdaqManager>()!=null)
        {
            if (FindObjectOfType<TapdaqManager>().GetComponent<TapdaqManager>() != null)
            {
                FindObjectOfType<TapdaqManager>().GetComponent<TapdaqManager>().showMainMenu();
                }
           
           
        }
    }
}
