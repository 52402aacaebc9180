/*
 * Holds inspector-editable troop stat rows, one array for general troops and one for tanks; each
 * row defaults to a soldier's attack, health, fire rate and accuracy.
 */
using UnityEngine;

public class TroopsData : MonoBehaviour {

    [System.Serializable]
    public class TroopDataDetail
    {
        public GameConstants.TroopType type = GameConstants.TroopType.Soldier;
        public float id =1;
        public float attack = 10;
        public float health = 300;
        public float fire_rate =0.5f;
        public float accoracy = 50;
    }

    public TroopDataDetail[] TroopsDetail;
    public TroopDataDetail[] TroopsDetailTanks;

    // Use this for initialization
    void Start () {
	
	}

}
