/*
 * On the first press of the calibration bar, stores the current horizontal tilt as the player's
 * accelerometer reference, then shows 3, 2, 1 one second apart and destroys this menu.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class CalibrationMenuListener : MonoBehaviour {
	public Text calibrationText;
	bool clicked = false;
	int count = 3;
	void Start()
	{
		
	}
	
	void Update()
	{
		
	}
	
	public void onCalibrationBarClick()
	{
		if(!clicked){
			clicked = true;
			GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>().accelerometerRefrenceVal = Input.acceleration.x;
			StartCoroutine(CountDown(1.0f));
		}

	}

	IEnumerator CountDown(float delay){
		while (count > 0) {
			calibrationText.text = ""+count;
			count--;
			yield return new WaitForSeconds(delay);
		}
		Destroy(gameObject);
		yield return null;
	}
	
}
