/*
 * A rig-driven hunter scans each frame for a living tagged target within EnemyDetectionDistance
 * and stores it in its RAIN working memory as "Attack". It bites that target while the player
 * stays closer than PlayerRangeDistance and the target is under 2 units away. Start seeds the rig
 * with speed, a waypoint and any nearby player, and picks the tag of the level's target species.
 * Damage goes through EnemyHealthController.reduceHealth on a delayed Invoke. Whenever "Attack" is
 * empty in memory, ResetEnemy clears all local attack state at the end of Update.
 */
using UnityEngine;

public class DetectEnemy : MonoBehaviour {

	public RAIN.Core.AIRig PatnerAi;
	public bool getEnemy;
	/// <summary>
	/// When several of these flags are set, Start and FollowPoint keep the last one checked, so C
	/// overrides B and B overrides A.
	/// </summary>
	public bool PointA;
	public bool PointB;
	public bool PointC;
	public bool CanAttack;





	[Header ("Run Speed")]
	public int MoveSpeed;
	[Header ("Attack Amount on Enemy")]
	public int AttackAmmount;
	public float AttackDelay;
	bool isAttacking=false;
	/// <summary>
	/// True while a DamageEnemey call is pending; it blocks further Invokes until that call lands
	/// or ResetEnemy clears it.
	/// </summary>
	bool attackTime=false;

	[Header("Enemy Range Settings")]
	//attack Rnage (Used to attck on enemy gameObject)
	[Tooltip("Attack Range of Object")]
	public float EnemyDetectionDistance=8;
	//player Cross(Used to get player detection)
	[Tooltip("Player Detection Range")]
	public float PlayerDetectionDistance=15;
	//player Exit (when player cross some player and if enemy c player then leave that enemy , back to player)
	[Tooltip("Leave Enemy After Player Cross this Distance")]
	public float PlayerRangeDistance=8.5f;

	GameObject tempEnemy;
	GameObject tempPlayer;
	/// <summary>
	/// Stays unset when the level type matches none of the branches in Start; OnCollisionEnter
	/// compares against it.
	/// </summary>
	string comparsionTag;
	// Use this for initialization
	void Start () {
		PatnerAi = GetComponentInChildren<RAIN.Core.AIRig> ();

		isAttacking = false;

		PatnerAi.AI.WorkingMemory.SetItem ("Speed", MoveSpeed);

		if(PointA)
		{
			PatnerAi.AI.WorkingMemory.SetItem ("TargetPoint", GameObject.Find ("PointA").gameObject);
		}

		if(PointB)
		{
			PatnerAi.AI.WorkingMemory.SetItem ("TargetPoint", GameObject.Find ("PointB").gameObject);
		}
		if(PointC)
		{
			PatnerAi.AI.WorkingMemory.SetItem ("TargetPoint", GameObject.Find ("PointC").gameObject);
		}

		// Only a player inside PlayerDetectionDistance at spawn is remembered; with several
		// matches the last one in the array wins.
		Collider[] hitColliders = Physics.OverlapSphere (this.transform.position, PlayerDetectionDistance);
		foreach (Collider col in hitColliders)
		{
			if(col.gameObject.tag=="Player")
			{
				tempPlayer = col.gameObject;
			}
		}

		if(Variables.currentLevelType==Variables.LevelType.Classic)
		{
			comparsionTag = "Human";
		}

		else if(Variables.currentLevelType==Variables.LevelType.Stag)
		{
			comparsionTag = "Stag";
		}
		else if(Variables.currentLevelType==Variables.LevelType.Shooter)
		{
			comparsionTag = "Soldier";
		}
		else if(Variables.currentLevelType==Variables.LevelType.Fox)
		{
			comparsionTag = "Fox";
		}
		else if(Variables.currentLevelType==Variables.LevelType.Rabbit)
		{
			comparsionTag = "Rabbit";
		}
		else if(Variables.currentLevelType==Variables.LevelType.Bear)
		{
			comparsionTag = "Bear";
		}
		else if(Variables.currentLevelType==Variables.LevelType.Wolf)
		{
			comparsionTag = "Wolf";
		}
	}

	// Update is called once per frame
	void Update () {


		//GET ENEMY
		if(!getEnemy)
		{
			Collider[] hitColliders = Physics.OverlapSphere (this.transform.position, EnemyDetectionDistance);
			foreach (Collider col in hitColliders)
			{
				// The loop has no break, so the last living tagged collider in the array becomes
				// the target.
				if(col.gameObject.CompareTag("Human") || col.gameObject.CompareTag("Soldier") ||col.gameObject.CompareTag("Bear") || col.gameObject.CompareTag("Wolf")||col.gameObject.CompareTag("Rabbit") || col.gameObject.CompareTag("Fox") ||col.gameObject.CompareTag("Stag"))
				{
					if(!col.GetComponent<EnemyHealthController>().Death()){
					
						tempEnemy = col.gameObject;
						PatnerAi.AI.WorkingMemory.SetItem ("Attack", col.gameObject);
						getEnemy = true;
						CanAttack = false;
					}
				
				}

			}
		}



		//IF ENEMY IS PRESENT ATTACK ON ENEMY
		if(getEnemy)
		{

			Collider[] hitColliders = Physics.OverlapSphere (this.transform.position, PlayerDetectionDistance);
			foreach (Collider col in hitColliders)
			{
				if(col.gameObject.tag=="Player")
				{
					tempPlayer = col.gameObject;
					// A player at or beyond PlayerRangeDistance clears "Attack", so the check
					// below falls to its else branch and gives up the chase.
					if(Vector3.Distance(this.gameObject.transform.position,tempPlayer.gameObject.transform.position)>= PlayerRangeDistance){
					
						PatnerAi.AI.WorkingMemory.SetItem<GameObject> ("Attack",null);
						UnAttackOnEnemy ();
					}
				}
			}


			// A player never seen within PlayerDetectionDistance counts as out of range.
			if(tempPlayer && Vector3.Distance(this.gameObject.transform.position,tempPlayer.gameObject.transform.position)< PlayerRangeDistance && PatnerAi.AI.WorkingMemory.GetItem <GameObject> ("Attack")!=null)
			{			
				// Under 2 units counts as bite range; farther away the rig keeps chasing with Bite
				// off.
				if(tempEnemy && Vector3.Distance(this.gameObject.transform.position , tempEnemy.gameObject.transform.position) < 2)
				{
					isAttacking = true;
					AttackOnEnemy ();
					EffectEnemyHealth ();
				}
				else
				{
					UnAttackOnEnemy ();
					isAttacking = false;
				}




			}
			else
			{
				// Hands the player back to the rig, and clearing getEnemy lets the next frame scan
				// for a target again.
				PatnerAi.AI.WorkingMemory.SetItem ("Player", tempPlayer);	
				getEnemy=false;
			}


		}


		// This also catches "Attack" being cleared elsewhere, such as by UnEat.
		if(PatnerAi.AI.WorkingMemory.GetItem <GameObject> ("Attack")==null)
		{
			ResetEnemy ();
		}
	}

	void ResetEnemy()
	{
		tempEnemy = null;
		getEnemy = false;
		isAttacking=false;
		attackTime=false;
		PatnerAi.AI.WorkingMemory.SetItem<GameObject> ("Attack", null);
		PatnerAi.AI.WorkingMemory.SetItem ("Bite", false);
	}


	public void AttackOnEnemy()
	{
		PatnerAi.AI.WorkingMemory.SetItem ("Bite",true);
	}

	public void UnAttackOnEnemy()
	{
		PatnerAi.AI.WorkingMemory.SetItem ("Bite",false);
	}

	//set Eating True
	public void DetachEnemy()
	{
		tempEnemy = null;
		PatnerAi.AI.WorkingMemory.SetItem ("Eating", true);
		// After 5 seconds UnEat clears "Attack", and the next Update then runs ResetEnemy.
		Invoke("UnEat",5);
	}

	void UnEat()
	{
		PatnerAi.AI.WorkingMemory.SetItem ("Eating", false);
		PatnerAi.AI.WorkingMemory.SetItem<GameObject> ("Attack", null);
	}


	void EffectEnemyHealth()
	{
		if (isAttacking && !attackTime) 
		{
			attackTime = true;
			// With an AttackDelay of 1, a target held in range takes about one reduceHealth call
			// per second.
			Invoke ("DamageEnemey", AttackDelay);
		}

	}

	void DamageEnemey()
	{

		if (tempEnemy && tempEnemy.GetComponent<EnemyHealthController> () != null) 
		{
			tempEnemy.GetComponent<EnemyHealthController> ().reduceHealth ();
			// If the target has gone, attackTime stays true and no new hit is queued until
			// ResetEnemy clears it.
			attackTime = false;
		}

	}
	public void FollowPoint()
	{
		if(PointA)
		{
			PatnerAi.AI.WorkingMemory.SetItem ("NearPlayer", GameObject.Find ("PointA").gameObject);
			PatnerAi.AI.WorkingMemory.SetItem ("Player", GameObject.Find ("PointA").gameObject);
		}

		if(PointB)
		{
			PatnerAi.AI.WorkingMemory.SetItem ("NearPlayer", GameObject.Find ("PointB").gameObject);
			PatnerAi.AI.WorkingMemory.SetItem ("Player", GameObject.Find ("PointB").gameObject);
		}
		if(PointC)
		{
			PatnerAi.AI.WorkingMemory.SetItem ("NearPlayer", GameObject.Find ("PointC").gameObject);
			PatnerAi.AI.WorkingMemory.SetItem ("Player", GameObject.Find ("PointC").gameObject);
		}

	}
	public void OnCollisionEnter(Collision col)
	{
			// Any collider other than the level's target species or "ground" has its collisions
			// with this object turned off for good.
			if((!col.gameObject.CompareTag(comparsionTag)) && (!col.gameObject.CompareTag("ground")))
			   {
					Physics.IgnoreCollision(GetComponent<Collider>(), col.gameObject.GetComponent<Collider>());
			   }
	}
}
