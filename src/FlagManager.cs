/*
 * Sets player and enemy flag textures at start, then one second later parents each flag object to
 * the soldier found by tag, leaving a flag unparented if its soldier is missing.
 */
using UnityEngine;

public class FlagManager : MonoBehaviour {
	
	public GameObject PlayerFlag;
	public GameObject EnemyFlag;

	public Texture[] Flags;
	public Material FlagMaterial;
	public Material EnemyFlagMaterial;

	// Use this for initialization
	void Start ()
	{
		FlagMaterial.mainTexture	=	Flags[GameConstants.PLAYER_DATA.PlayerFlagID];
		Invoke("setFlagParent", 1);
		int RandomTexture;
		while (true) {
			// The integer Range excludes 17, so it gives 0 to 16, and Flags needs at least 17
			// textures.
			RandomTexture = Random.Range (0, 17);
			if (RandomTexture != GameConstants.PLAYER_DATA.PlayerFlagID){
				break;
			}
		}

		EnemyFlagMaterial.mainTexture	=	Flags[RandomTexture];

	}

	void setFlagParent()
	{
		GameObject PlayerSoldier, EnemySoldier;
		PlayerSoldier	=	GameObject.FindGameObjectWithTag("Player");
		EnemySoldier	=	GameObject.FindGameObjectWithTag("Enemy");
		if(PlayerSoldier)
		{
			PlayerFlag.transform.parent			=	PlayerSoldier.transform;
			PlayerFlag.transform.position		=	PlayerSoldier.transform.position;
			// The local offset set after parenting decides where the flag ends up, for example 38
			// units up and 5.5 back for the player.
			PlayerFlag.transform.localPosition	=	new Vector3(0,38,-5.5f);
		}
		if(EnemySoldier)
		{
			EnemyFlag.transform.parent			=	EnemySoldier.transform;
			EnemyFlag.transform.position		=	EnemySoldier.transform.position;
			EnemyFlag.transform.localPosition	=	new Vector3(0,38,0);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
