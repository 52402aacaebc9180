/*
 * Spawns both armies for a battle. Start fixes the level, loads the enemy list (a sandbox copy or
 * per-level data) and the player list (the selected troops or scene defaults), then schedules
 * SpawnTroops one second later. InstantiateTroop picks the prefab array by troop type and the slot
 * by side, indexes both with one-based values, and tags each object Player or Enemy.
 */
using UnityEngine;

public class TroopSpawner : MonoBehaviour
{
    //Temp variables
    public bool DirectPlay = false;

    //Private vars
    public int CurrentLevel=1;

    TroopInfo[] PlayerTroops, EnemyTroops;

    public TroopPositionsMatrix PlayerPositionsMatrix, EnemyPositionsMatrix;
    public GameObject[] SoldierPrefebs, TankPrefebs, CopterPrefebs;

    // Use this for initialization
    void Start()
    {
        // With DirectPlay off, the stored current level replaces the inspector value of
        // CurrentLevel. With it on, the inspector value is used as is.
        if (DirectPlay == false)
        {
            CurrentLevel = Constant.CURRENT_LVL;
        }
        EnemyTroops = CommonMethods.LoadTroopsBasicData(GetEnemyTroops(CurrentLevel));
        PlayerTroops = GetPlayerTroops();
        // Invoke calls the method by name after one second, so both arrays are already filled when
        // spawning runs. Renaming SpawnTroops would break this string call.
        Invoke("SpawnTroops", 1f);
    }

    TroopInfo[] GetEnemyTroops(int level)
    {
        TroopInfo[] temp;
        if (GameConstants.isSandBoxMode)
        {
            temp = GameConstants.PlayerSelectedTroopsArmy2.ToArray();
            foreach (TroopInfo info in temp)
            {
                // Changing a field through a foreach variable only compiles for a reference type.
                // These objects are therefore shared with the sandbox list, and the flag sends
                // them down the enemy branch of InstantiateTroop.
                info.IsPlayer = false;
            }
        }
        else
        {
            // Levels are one-based: level 1 reads LevelData[0].
            temp = GetComponentInChildren<EnemyLevelData>().LevelData[level - 1].EnemyTroops;
        }

        return temp;
    }

    TroopInfo[] GetPlayerTroops()
    {
        TroopInfo[] temp;
        // Without a selection, the scene's PlayerLevelData defaults are used.
        if (GameConstants.PlayerSelectedTroops == null)
        {
            temp = FindObjectOfType<PlayerLevelData>().PlayerTroops;
        }
        else
        {
            temp = GameConstants.PlayerSelectedTroops.ToArray();
        }

        return temp;
    }

    void SpawnTroops()
    {
        // Player troops are placed before enemy troops.
        foreach (TroopInfo info in PlayerTroops)
        {
            InstantiateTroop(info);
        }

        foreach (TroopInfo info in EnemyTroops)
        {
            InstantiateTroop(info);
        }
    }
    
    void InstantiateTroop(TroopInfo info)
    {
        GameObject go = null;
        if (info.IsPlayer)
        {
            Transform pos = GetPositionFromMatrix(info.PositionIndex,  true);
            // Setting eulerAngles turns the slot transform itself, so pos.rotation below already
            // carries this facing.
            pos.eulerAngles = new Vector3(0f,90f,0f);
            if (info.Type == GameConstants.TroopType.Soldier)
            {
                // TroopId is one-based: id 1 picks SoldierPrefebs[0]. The prefab's name is the key
                // passed to the pool.
                go = PoolingSystem.Instance.InstantiateAPS(SoldierPrefebs[info.TroopId - 1].name, pos.position, pos.rotation);
                go.GetComponent<SoldierController>().SetTroopInfo(info);
            }
            else if (info.Type == GameConstants.TroopType.Tank)
            {
                go = PoolingSystem.Instance.InstantiateAPS(TankPrefebs[info.TroopId - 1].name, pos.position, pos.rotation);
                go.GetComponent<TankController>().SetTroopInfo(info);
            }
            else if (info.Type == GameConstants.TroopType.Helicopter)
            {
                go = PoolingSystem.Instance.InstantiateAPS(CopterPrefebs[info.TroopId - 1].name, pos.position, pos.rotation);
                go.GetComponent<CopterController>().SetTroopInfo(info);
            }
            else
            {

            }

            go.tag = "Player";


            
        }
        else
        {
            Transform pos = GetPositionFromMatrix(info.PositionIndex, false);
            // Enemies face -90 degrees on Y, the opposite of the player side.
            pos.eulerAngles = new Vector3(0f, -90f, 0f);
            if (info.Type == GameConstants.TroopType.Soldier)
            {
                go = PoolingSystem.Instance.InstantiateAPS(SoldierPrefebs[info.TroopId-1].name,pos.position, pos.rotation );
                go.GetComponent<SoldierController>().SetTroopInfo(info);
            }
            else if (info.Type == GameConstants.TroopType.Tank)
            {
                go = PoolingSystem.Instance.InstantiateAPS(TankPrefebs[info.TroopId - 1].name, pos.position, pos.rotation);
                go.GetComponent<TankController>().SetTroopInfo(info);
            }
            else if (info.Type == GameConstants.TroopType.Helicopter)
            {
                go = PoolingSystem.Instance.InstantiateAPS(CopterPrefebs[info.TroopId - 1].name, pos.position, pos.rotation);
                go.GetComponent<CopterController>().SetTroopInfo(info);
            }
            else
            {

            }
            go.tag = "Enemy";
        }


    }

    /// <summary>
    /// Slots are one-based: index 3 returns TroopPositions[2], and index 0 is out of range.
    /// </summary>
    Transform GetPositionFromMatrix(int index, bool isPlayer)
    {
        Transform t = null;
        if (isPlayer)
        {
            t = PlayerPositionsMatrix.TroopPositions[index - 1];
        }
        else
        {
            t = EnemyPositionsMatrix.TroopPositions[index - 1];
        }

        return t;

    }
}
