/*
 * Tracks an NPC's hit points and whether damage has brought them to zero or below.
 */
using UnityEngine;

public class NPCHealth {
	
	private int totalHealth;
	private int currentHealth;
	private bool isDead;

	
	public NPCHealth(int totalHealth)
	{
		this.totalHealth = totalHealth;
		currentHealth = totalHealth;
		isDead = false;
	}
	
	
	public int getTotalHealth()
	{
		return totalHealth;
	}
	
	public int getCurrentHealth()
	{
		return currentHealth;
	}
	
	public void setCurrentHealth(int health)
	{
		// isDead is not recomputed here; the death flag changes only on the next reduceHealth.
		currentHealth = health;
	}
	
	
	public void reduceHealth(int healthDecrement)
	{
		// There is no clamping: with 100 total, two hits of 60 leave -20 and set isDead, and a
		// negative decrement heals and can clear the flag.
		currentHealth -= healthDecrement;
		
		isDead = checkDeathStatus();
	}
	
	
	public bool getDeathStatus()
	{
		return isDead;
	}
	
	
	private bool checkDeathStatus()
	{
		if(currentHealth <= 0)
			return true;
		else
			return false;
	}
}
