/*
 * Watches the throttle scrollbar during the first two career levels to trigger a one-time tutorial
 * step. On level 0, pushing the bar above 0.8 schedules a popup one second later. The popup logs
 * the step, recentres the bar at 0.5 and enables the joystick objects held by PreviewingLevels. On
 * level 1, pulling the bar below 0.3 only logs the step.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerControlHandler : MonoBehaviour {

	public Scrollbar FlyBar;
	PreviewingLevels previewingLevels;
	/// <summary>
	/// Whichever check fires first clears this flag, so each instance raises at most one tutorial
	/// event.
	/// </summary>
	bool justOnce;
	void Start () {
		justOnce = true;
		previewingLevels = GameObject.FindWithTag("Manager").GetComponent<PreviewingLevels>();
	}
	
	void Update () {

	}

	public void AnyButtonPressFalse(){
	}
	
	public void AnyButtonPressTrue(){
	}
	
	public void OnValueChanged()
	{
		if(UserPrefs.currentLevel==0 && FlyBar.value>0.8f && justOnce == true && Variables.currentModeType == Variables.ModeType.CAREERMODE)
		{

			justOnce = false;
			// Invoke finds the method by its name string, so renaming ShowJoystickPopUpNow needs
			// this string changed too.
			Invoke ("ShowJoystickPopUpNow", 1);

		}
		if(UserPrefs.currentLevel==1 && FlyBar.value < 0.3f && justOnce == true && Variables.currentModeType == Variables.ModeType.CAREERMODE)
		{
			
			
			justOnce = false;
			GAManager.Instance.LogDesignEvent("Tutorial:Throttle " + (UserPrefs.currentLevel + 1));
			
			
		}
		
	}
	 void ShowJoystickPopUpNow()
	{
		// Adding 1 makes the logged level 1-based, so level 0 logs "Tutorial:Throttle 1".
		GAManager.Instance.LogDesignEvent("Tutorial:Throttle " + (UserPrefs.currentLevel + 1));
		FlyBar.value = 0.5f;
		previewingLevels.JoystickPopup.SetActive (true);
		previewingLevels.joystickBackground.enabled = true;
		previewingLevels.joystickCursor.enabled = true;
		previewingLevels.Joystick.GetComponent<EasyMobileJoystick>().enableJoyStick = true;
		
		
	}
}
