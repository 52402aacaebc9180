/*
 * Button handlers for the coin store; each of the five offers forwards to its own InAppHandler
 * purchase call.
 */
using UnityEngine;

public class InAppUIManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
    public void Coins_Offer1()
    {
		InAppHandler.Purchase_Coins1();
    }
	
    public void Coins_Offer2()
    {
		InAppHandler.Purchase_Coins2();
	
    }
	
    public void Coins_Offer3()
    {
         InAppHandler.Purchase_Coins3();
	
    }
	
    public void Coins_Offer4()
    {
		InAppHandler.Purchase_Coins4();
    }
	
    public void Coins_Offer5()
    {
		InAppHandler.Purchase_Coins5();
    }
}
