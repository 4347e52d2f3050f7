/*
 * Controls three particle systems found as named children: wind, running dust and water. Start
 * stops all three, and the play and stop methods switch them during play. isOnWater is a public
 * flag that this class only holds.
 */
using UnityEngine;

public class PlayerEffectsController : MonoBehaviour {

	private ParticleSystem windEffect;

	private ParticleSystem runningEffect;
	
	private ParticleSystem waterEffect;
	
	[HideInInspector]
	public bool isOnWater=false;
	
	// Use this for initialization
	void Start ()
	{
		// If a child is missing, FindChild returns null and the GetComponent call throws.
		windEffect=transform.FindChild("WindEffect").GetComponent<ParticleSystem>();
		runningEffect=transform.FindChild("RunningEffect").GetComponent<ParticleSystem>();
		waterEffect=transform.FindChild("WaterEffect").GetComponent<ParticleSystem>();
		
		windEffect.Stop();
		runningEffect.Stop();
		waterEffect.Stop();
	}
	
	// Update is called once per frame
	void Update () {
	}
	public void playWindEffect()
	{
		windEffect.Play();
		windEffect.enableEmission=true;
	}
	
	public void stopWindEffect()
	{
		// Only emission is cut, so particles already in the air finish their lives.
		windEffect.enableEmission=false;
	}
	
	public void playRunEffect()
	{
		runningEffect.Play();
	}
	
	public void stopRunEffect()
	{
		runningEffect.Stop();
		// Emission stays off after this, so playRunEffect alone then shows nothing;
		// EnableRunEffect turns emission back on.
		runningEffect.enableEmission=false;
	}
	
	public void EnableRunEffect()
	{
		runningEffect.Play();
		runningEffect.enableEmission=true;
	}
	
	public void playWaterEffect()
	{
		waterEffect.Play();
	}
	
	public void stopWaterEffect()
	{
		waterEffect.Stop();
	}	
}
