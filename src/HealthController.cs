/*
 * Tracks a troop's health and subtracts incoming damage. When health drops to zero or below on an
 * object tagged Enemy or Player, it runs the DestroyTroop coroutine. That coroutine marks the
 * troop dead and removes it from the game controller's player or enemy list. It then halts the
 * troop's soldier, tank, copter and AI controllers, updates the remaining troop count and destroys
 * the object after four seconds.
 */
using System.Collections;
using UnityEngine;

public class HealthController : MonoBehaviour 
{
	
	public float health= 100;

	float totalHealth;

	public float TotalHealth 
	{
		get
		{
			return totalHealth;
		}
	}

	GameObject deathSound;
	
	public GameObject explosionParticle;


	

	
	void UpdateHealthBar(float health)
	{
	
	}
	
	public bool IsDead;
	
	void Start()
	{
		deathSound = GameObject.FindGameObjectWithTag("DieSound");
	}

	/// <summary>
	/// Sets both current health and TotalHealth; until this is called, TotalHealth stays 0.
	/// </summary>
	public void setHealth(float newHealth)
	{
		health = newHealth;
		totalHealth = health;
	}

	
	public void getHitWithDamage(float damage)
	{
		// Prevents a second death sequence: after a lethal hit, such as 70 minus 80 giving -10,
		// later hits return here.
		if (health <= 0)
		{
			return;
		}
		health -= damage;
		
		UpdateHealthBar(health);

		// Objects with any other tag lose health but never start the death sequence.
		if (gameObject.CompareTag("Enemy"))
		{
			if (health <= 0)
			{
				if (explosionParticle != null)
				{
					Instantiate(explosionParticle, transform.position, transform.rotation);
				}
				StartCoroutine("DestroyTroop");
			}
		}
		else if (gameObject.CompareTag("Player"))
		{ 
			if (health <= 0)
			{
				if (explosionParticle != null)
				{
					Instantiate(explosionParticle, transform.position, transform.rotation);
				}

				StartCoroutine("DestroyTroop");
			}
		}
	}

	IEnumerator DestroyTroop()
	{

		tag = "Untagged";
		// Unparents a child flag so it is not destroyed along with the troop.
		if (GetComponentInChildren<FlagEmptyScript>() != null)
		{
			GetComponentInChildren<FlagEmptyScript>().transform.parent = null;
		}
		if (health <= 0)
		{
			IsDead = true;
			// Expects a TroopController on the object; its IsPlayer flag chooses which list the
			// troop leaves.
			if (GetComponent<TroopController>().info.IsPlayer)
			{
				if (GetComponent<TroopAIController>() != null)
				{
					GetComponent<TroopAIController>().mainGameController.Players.Remove(gameObject);
				}
			}
			else
			{
				if (GetComponent<TroopAIController>() != null)
				{
					GetComponent<TroopAIController>().mainGameController.Enemies.Remove(gameObject);
				}
				
			}
			
			
			if (GetComponent<SoldierController>() != null)
			{
				GetComponent<SoldierController>().EnableAutoMovement(false);
				GetComponent<SoldierController>().StopFiringAnimation();
				GetComponent<SoldierController>().SetDeathAnimation();
				if (deathSound == null)
				{
					deathSound = GameObject.FindGameObjectWithTag("DieSound");
				}
				deathSound.GetComponent<AudioSource>().Play();
			}

			if (GetComponent<TankController>() != null)
			{
				GetComponent<TankController>().StopTank();
				GetComponent<TankController>().Destory();
			}
			if (GetComponent<CopterController>() != null)
			{
				GetComponent<CopterController>().StopMovement();
				GetComponent<CopterController>().Destory();
			}
			
			if (GetComponent<TroopAIController>() != null)
			{
				GetComponent<TroopAIController>().AIActivated = false;
				GetComponent<TroopAIController>().StopAllCoroutines();
			}
		}
			
		// Runs before the wait, so the remaining count updates at the moment of death.
		FindObjectOfType<PlayerTroopsController>().UpdateTroopRemainingCount();
		yield return new WaitForSeconds(4f);
		Destroy(gameObject);
	}
	

}
