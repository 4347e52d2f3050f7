using UnityEngine;

// this class is used to decrease and increase the health of an enemy
public class EnemyHealthController : MonoBehaviour
{
	/// <summary>
	/// Damage per hit on the 0-100 health scale; a value of 25 kills in four hits.
	/// </summary>
	public float healthToReduce = 0f;					// health to reduce to enemy
	private EventHandler handler = null;				// reference to event handler class
	private GameOverManager gameOverManager = null;		// reference to game over manager
	/// <summary>
	/// Guards the death branch in reduceHealth so death handling, scoring and the scheduled destroy
	/// run only once, even if hits keep arriving.
	/// </summary>
	private bool JustOnce = false;						// variable for just once access
	private bool justonceForDisableAttack = false;		// is called once to disable attack
	/// <summary>
	/// freeModeObj, refObj and gameOverManager all come from the object tagged "Manager"; Start
	/// throws if that object is absent.
	/// </summary>
	private FreeMode freeModeObj = null;				// reference to free mode
	/// <summary>
	/// refObj supplies the target counter, level completion and the reminder text, which
	/// TargetReminder sets after a wrong kill in level mode and clears 2 s later.
	/// </summary>
	private Refrences refObj = null;					// reference to refrences
	[HideInInspector]
	public float health = 100f;							// enemy health
	/// <summary>
	/// Cleared on a hit and set back 1.5 s later by setPlayHitSound, so it is true at most once in
	/// any 1.5 s window.
	/// </summary>
	private bool playHitSound = true;					// variable for playing hit sound
	/// <summary>
	/// DestroyObject runs 4 s after death, makes this body non-kinematic so physics moves it,
	/// disables the collider, and destroys the object 3 s later, 7 s after the kill.
	/// </summary>
	private Rigidbody modelRigidBody = null;			// reference to enemy rigidbody
	/// <summary>
	/// Only set for the Human and Soldier tags; the death branch touches it only for those tags.
	/// </summary>
	private BoxCollider humanCollider = null;			// reference to box collider
	/// <summary>
	/// Taken from the child named "SphereCollider" under the object tagged "Player"; Start needs
	/// both to exist.
	/// </summary>
	private SphereCollider playerSphereCollider = null;	// reference to player sphere collider

	/// <summary>
	/// Stays null when the enemy has no Animator; the death branch checks it before use.
	/// </summary>
	private Animator anim = null;						// reference to animator animator
	/// <summary>
	/// Stays null without an AIRig in the children; the death branch checks it before turning the
	/// AI off.
	/// </summary>
	private RAIN.Core.AIRig rig = null;					// refrence to AIRig
	/// <summary>
	/// Null when the enemy has no PlayerDetectorSoldier.
	/// </summary>
	private PlayerDetectorSoldier detect = null;		// reference to player detector soldier
	private Collider col = null;						// reference to collider
	/// <summary>
	/// Health scaled to 0-1 for the bar, e.g. health 60 gives 0.6.
	/// </summary>
	private float tempHealth = 0f;						// temp float to tempHealth

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start ()
	{
		// find player sphere collider components
		playerSphereCollider = GameObject.FindWithTag ("Player").transform.FindChild ("SphereCollider").GetComponent<SphereCollider> ();
		// get rigidbody of gameobject
		modelRigidBody = GetComponent<Rigidbody> ();
		// get components of free mode class
		freeModeObj = GameObject.FindWithTag ("Manager").GetComponent<FreeMode> ();
		// get handle of to Event handler
		handler = GameObject.FindObjectOfType<EventHandler> ();
		// refrence to gameover Manager
		gameOverManager = GameObject.FindWithTag ("Manager").GetComponent<GameOverManager> ();
		// get components of refrence class
		refObj = GameObject.FindWithTag ("Manager").GetComponent<Refrences> ();

		// check if game object has tag human or soldier 
		if (this.gameObject.CompareTag ("Human") || this.gameObject.CompareTag ("Soldier")) 
		{
			// get boxcollider component
			humanCollider = GetComponent<BoxCollider> ();
		}
		// if animator is present,get the animator component
		if (GetComponent<Animator> ()) 
		{
			// get animator component
			anim = GetComponent<Animator> ();
		}
		// if airrig is present,get AIRig component
		if (GetComponentInChildren<RAIN.Core.AIRig> ()) 
		{
			// get AIRig component
			rig = GetComponentInChildren<RAIN.Core.AIRig> ();
		}
		// if PlayerDetectorSoldier componenet is present,get componenet of PlayerDetectorSoldier
		if (GetComponent<PlayerDetectorSoldier> ()) 
		{
			// get PlayerDetectorSoldier componenet
			detect = GetComponent<PlayerDetectorSoldier> ();
		}
		// if collider is present,get collider
		if (GetComponent<Collider> ()) 
		{
			// get collider
			col = GetComponent<Collider> ();
		}
	}

	/// <summary>
	/// Reduces the health from enemy
	/// </summary>
	public void reduceHealth()
	{
		// show enemy pg of the enemy,which is currently attacking 
		handler.showEnemyHealthBarBG (this.tag);

		// check, if health of enemy is greater than zero
		if (health / 100f > 0)
		{
			// reduce health of enemy
			health -= healthToReduce;
			// temphealth set equal to health
			tempHealth = health / 100f;
			// call function to show enemy progress bar with reducing health
			handler.showEnemyHealthBar (tempHealth);

			// play hit sound
			if (playHitSound) 
			{	// set play hit sound false
				playHitSound = false;
				// set play hit sound to true aftersome time
				Invoke ("setPlayHitSound",1.5f);
			}
		}

		// get temphealth equal to life left divded by 100
		tempHealth = health / 100f;
		// check if health is less than equal to zero
		if (tempHealth <=0 && JustOnce == false)
		{
			// call function to play death sound of particular enemy
			DeathSounds ();
			// check if tag is human or tag is soldier
			if(this.gameObject.CompareTag("Human") || this.gameObject.CompareTag("Soldier"))
			{
				// set center and size of box colllider(change it when enemy is in dying mode)
				humanCollider.center = new Vector3(-0.007445017f,0.009317499f,-0.05265262f);
				humanCollider.size = new Vector3(-0.1772868f,0.2491482f,0.1065435f);
			}

			// check if current mode type is freemode
			if (Variables.currentModeType == Variables.ModeType.FREEMODE) 
			{
				// increase health of player
				handler.IncreaseHealth (0.1f);
			} 
			else 
			{
				// call function to remenber target of the game
				TargetReminder ();
			}
			// set JustOnce to true
			JustOnce = true;
			// hide enemy health bar , who is currently attacking
			handler.hideEnemyHealthBar ();



			// if animator not  null,set Death variable of animator controller to true
			if (anim) 
			{
				// set Death variable of animator controller to true
				anim.SetBool ("Death", true);
			}
			// if rig not null,setIsActive of rig AIRig to false
			if (rig) 
			{
				// setIsActive of rig AIRig to false
				rig.AI.IsActive = false;
			}
			// setIsActive of rig PlayerDetect or Soldier to false
			if (detect) 
			{
				// setIsActive of rig PlayerDetect or Soldier to false
				detect.enabled = false;
			}

			// call for function to destroy object
			Invoke ("DestroyObject",4f);
			// if collider not null,call for disableCollider function
			if (col) 
			{
				// Invoke after some time to disable collider
				Invoke ("DisableCollider",0.2f);
			}
			// check current mode type is free mode
			if (Variables.currentModeType == Variables.ModeType.FREEMODE) 
			{
				// call function to disable scripts
				DisableScripts ();
				// call function to  levels decisions
				LevelDecisions ();

			} 
			else 
			{	// call function to disable scripts
				DisableScripts ();
				// call function to  levels decisions
				LevelDecisions ();

			}
		}
	}

	void DisableCollider()
	{
	
	}

	/// <summary>
	/// Destroies the object.
	/// </summary>
	void DestroyObject()
	{
		// disable isKinematic property of gameobject,using rigidbody componenet
		modelRigidBody.isKinematic = false;
		// get componenet of gameobject and disable collider
		GetComponent<Collider>().enabled = false;
		// destroy gameobject after some delay 
		Destroy(this.gameObject,3f);
	}
	/// <summary>
	/// Death this instance.
	/// </summary>
	public bool Death()
	{
		// check if health is less than equal to zero 
		if(health <= 0)
		{
			// Health at or below zero counts as dead, including when a hit overshoots, e.g. 10
			// minus 25 gives -15.
			return true;
		}

		return false;
	}
	/// <summary>
	/// Levels the decisions.
	/// </summary>
	void LevelDecisions()
	{
		// check current mode type is level mode
		if (Variables.currentModeType == Variables.ModeType.LEVELMODE) 
		{
			// check tag of gameobject according to current level type
			if (Variables.currentLevelType == Variables.LevelType.Classic && transform.CompareTag ("Human") || (Variables.currentLevelType == Variables.LevelType.Fox && transform.CompareTag ("Fox")) || (Variables.currentLevelType == Variables.LevelType.Shooter && transform.CompareTag ("Soldier")) || (Variables.currentLevelType == Variables.LevelType.Stag && transform.CompareTag ("Stag")) || (Variables.currentLevelType == Variables.LevelType.Rabbit && transform.CompareTag ("Rabbit")) || (Variables.currentLevelType == Variables.LevelType.Wolf && transform.CompareTag ("Wolf")) || (Variables.currentLevelType == Variables.LevelType.Bear && transform.CompareTag ("Bear"))) 
			{
				// decrement current mission count
				Variables.currentMissionCount--;
				// show target count
				refObj.ShowTargetsCount ();	
			
				// Only a kill matching the current level's target tag reaches here, so other kills
				// never lower the mission count; reaching zero completes the level.
				Invoke("InstantiateBlood",1.5f);
				// check no of mission deecrmented count is less than equal to zero
				if (Variables.currentMissionCount <= 0) 
				{
					// call function to show level complete according to particular level
					refObj.LevelCompleted ();
				}
			}

		}			
		// else check current mode type is freemode
		else if(Variables.currentModeType == Variables.ModeType.FREEMODE)
		{
			// In free mode the mission count works as a kill tally that only rises, and the killed
			// type is respawned.
			Invoke("InstantiateBlood",1.5f);
			// increament current count
			Variables.currentMissionCount++;
			// show target count
			refObj.ShowTargetsCount ();
			// instantiate objects according to name in freemode
			InstantiateObjectsiInFreeMode ();

		}
	}

	/// <summary>
	/// Disables the scripts.
	/// </summary>
	void DisableScripts()
	{
		// check tag of game object
		if (transform.CompareTag ("Soldier") && GetComponent<Soldier> ()) 
		{
			// disable soldier script
			GetComponent<Soldier> ().enabled = false;
		}
	}

	/// <summary>
	/// Sets the play hit sound to true
	/// </summary>
	void setPlayHitSound()
	{
		playHitSound = true;
	}
	/// <summary>
	/// Remenber target to player
	/// </summary>
	void TargetReminder()
	{

		// check level type is classic or null and tag is not equal to human
		if (Variables.currentLevelType == Variables.LevelType.Classic && !this.gameObject.CompareTag("Human")) 
		{
			// set taget reminder text to shown in game
			refObj.targetReminderText.text = "Remember!!! Your Target is to Kill Humans";
		}
		// check level type is rabbit and tag is not equal to rabbit
		else if (Variables.currentLevelType == Variables.LevelType.Rabbit && !this.gameObject.CompareTag("Rabbit")) 
		{
			// set taget reminder text to shown in game
			refObj.targetReminderText.text = "Remember!!! Your Target is to Kill Rabbit";
		}
		// check level type is Hunter and tag is not equal to Soldier
		else if (Variables.currentLevelType == Variables.LevelType.Shooter && !this.gameObject.CompareTag("Soldier")) 
		{
			// set taget reminder text to shown in game
			refObj.targetReminderText.text = "Remember!!! Your Target is to Kill Hunters";
		}
		// check level type is Wolf and tag is not equal to wolf
		else if (Variables.currentLevelType == Variables.LevelType.Wolf && !this.gameObject.CompareTag("Wolf")) 
		{
			// set taget reminder text to shown in game
			refObj.targetReminderText.text = "Remember!!! Your Target is to Kill Wolf";
		}
		// check level type is Fox and tag is not equal to fox
		else if (Variables.currentLevelType == Variables.LevelType.Fox && !this.gameObject.CompareTag("Fox")) 
		{
			// set taget reminder text to shown in game
			refObj.targetReminderText.text = "Remember!!! Your Target is to Kill Fox";
		}
		// check level type is Stag and tag is not equal to stag
		else if (Variables.currentLevelType == Variables.LevelType.Stag && !this.gameObject.CompareTag("Stag")) 
		{
			// set taget reminder text to shown in game
			refObj.targetReminderText.text = "Remember!!! Your Target is to Kill Stag";
		}
		// check level type is Bear and tag is not equal to bear
		else if (Variables.currentLevelType == Variables.LevelType.Bear && !this.gameObject.CompareTag("Bear")) 
		{
			// set taget reminder text to shown in game
			refObj.targetReminderText.text = "Remember!!! Your Target is to Kill Bear";
		}
		// call function to remenber target  after some delay
		Invoke ("DisableTargetReminder", 2f);
	}
	/// <summary>
	/// Disables the target reminder.
	/// </summary>
	void DisableTargetReminder()
	{
		// set text value to string.empty
		refObj.targetReminderText.text = string.Empty;
	}

	/// <summary>
	/// Deaths the sounds.
	/// </summary>
	void DeathSounds()
	{
		// check tag is rabit
		if (this.tag.Equals("Rabbit")) 
		{
			// play sound according to death of rabbit
			SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.RAABITDEATHSOUND);
		} 
		else if (this.tag.Equals("Wolf")) 
		{	// play sound according to death of wolf
			SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.WOLFDEATHSOUND);
		} 
		else if (this.tag.Equals("Fox")) 
		{	// play sound according to death of fox
			SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.FOXDEATHSOUND);
		} 
		else if (this.tag.Equals("Stag")) 
		{	// play sound according to death of stag
			SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.STAGDEATHSOUND);
		} 
		else if (this.tag.Equals("Bear")) 
		{	// play sound according to death of bear
			SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BEARDEATHSOUND);
		} 
		else if (this.tag.Equals("Human") && transform.name.Contains("_Female")) 
		{	// play sound according to death of women
			// Female humans are told apart only by "_Female" in the object name; the next branch
			// excludes them again so they never get the male sound.
			SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.WOMENDEATHSOUND);
		} 
		else if (this.tag.Equals("Human") || this.tag.Equals("Soldier")) 
		{
			// check the name of gameobject should not contains "_female" with tag human and soldier
			// this is check for male that killing human or soldier sound
			if (!transform.name.Contains ("_Female")) 
			{
				// play sound according to death of male with tag human and soldier
				SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.HUMANMALEKILLSOUND);
			}
		}
	}
	/// <summary>
	/// Instantiates the objectes which are destroyed in free mode
	/// </summary>
	void InstantiateObjectsiInFreeMode()
	{
		// check tag object is human 
		if (CompareTag ("Human")) 
		{
			// respawn humans
			freeModeObj.HumansRespawn (this.gameObject.name);

		} 
		else if (CompareTag ("Soldier")) 
		{
			// spawn hunters
			freeModeObj.HunterRespawn ();

		} 
		else if (CompareTag ("Stag")) 
		{
			// spawn stag
			freeModeObj.StagRespawn ();
		} 
		else if (CompareTag ("Bear")) 
		{
			// spawn bear
			freeModeObj.BearRespawn ();
		} 
		else if (CompareTag ("Wolf")) 
		{
			// spawn wolf
			freeModeObj.WolfRespawn ();
		} 
		else if (CompareTag ("Fox")) 
		{
			// spawn fox
			freeModeObj.FoxRespawn ();
		} 
		else if (CompareTag ("Rabbit")) 
		{
			// spawn rabbit
			freeModeObj.RabbitRespawn ();
		}
	}

	void InstantiateBlood()
	{

	}

	/// <summary>
	/// Run once by Update after the level completes. Bears and wolves lose their RAIN "Attack"
	/// target and their "SmallEye" sensor; soldiers get a zero-radius detection sphere.
	/// </summary>
	void DisableAttack()
	{
		// check tag is Bear
		if (this.gameObject.CompareTag ("Bear")) 
		{
			// set attack gameobject to null in rain working memory 
			rig.AI.WorkingMemory.SetItem<GameObject>("Attack",null);
			// disable sensor in rain of aibear
			rig.AI.Senses.GetSensor("SmallEye").IsActive = false;
		}
		// check tag is Wolf
		else if (this.gameObject.CompareTag ("Wolf")) 
		{
			// set attack gameobject to null in rain working memory 
			rig.AI.WorkingMemory.SetItem<GameObject>("Attack",null);
			// disable sensor in rain of aiwolf
			rig.AI.Senses.GetSensor("SmallEye").IsActive = false;
		}
		// check tag is soldier and componenet of sphere collider is present in attached as a child gameobject of soldier
		else if (this.gameObject.CompareTag ("Soldier") && detect.GetComponent<SphereCollider> ()) 
		{
			// set radius of spherecollider equal to zero
			detect.GetComponent<SphereCollider> ().radius = 0;
		}
	}

	/// <summary>
	/// Polls the global level-complete flag each frame; justonceForDisableAttack makes
	/// DisableAttack run only once per enemy.
	/// </summary>
	void Update()
	{
		// check if level is complete and justonceto disable attack is false
		if (Variables.isLevelComplete && !justonceForDisableAttack) 
		{
			// set true once
			justonceForDisableAttack = true;
			// call function tp diable attack of enemy
			DisableAttack ();
		}
	}

}
