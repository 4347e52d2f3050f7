/*
 * Sets Time.timeScale back to 1, so game time runs at normal speed again.
 */
using UnityEngine;

public class Resume : MonoBehaviour {

	public void resumeGame()
	{
		Time.timeScale = 1;
		
	}
}
