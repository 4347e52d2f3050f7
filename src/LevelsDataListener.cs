/*
 * Spawns the moving targets for the current level. Awake gathers the spawn points under this
 * object's transform and two components from the Manager-tagged object. Start then branches on the
 * shared level type. Each branch takes a prefab from LevelsDevelopment, clones it at the first one
 * or more spawn points, and switches on one MovementAI path flag on the last clone made.
 */
using UnityEngine;

public class LevelsDataListener : MonoBehaviour 
{
		Refrences refObj;
		LevelsDevelopment developObj;
		Transform[] spawnPoints;
		GameObject[] objectToInstantiateHumans;
		GameObject objectToInstantiateOthers;
		int totalTargets;
		GameObject objectInstantiated;
   
     	void Awake ()
    	{
			refObj = GameObject.FindWithTag ("Manager").GetComponent<Refrences> ();
			developObj =   GameObject.FindWithTag ("Manager").GetComponent<LevelsDevelopment> ();
			// Spawn point i is used for clone i, so a level needing n clones needs at least n
			// points here.
			spawnPoints = refObj.GetPoints (transform, spawnPoints);
    	}
    
     	void Start () 
     	{
			totalTargets = Constants.totalFoodPerLevel[0,UserPrefs.currentLevel];
			CheckLevelType ();
    	}

     	void CheckLevelType()
     	{
			if (Variables.currentLevelType == Variables.LevelType.Humans) {
				objectToInstantiateHumans = developObj.humans;
				InstantiateDataHumans ();
				objectInstantiated.GetComponent<MovementAI> ().HumanPath3 = true;
			} else if (Variables.currentLevelType == Variables.LevelType.Shooter) {
				objectToInstantiateOthers = developObj.shooter;
				// The Shooter count is fixed per level: 2 on level 6, 4 on levels 7 and 11, and
				// none on any other level. No path flag is set in this branch.
				if (UserPrefs.currentLevel == 6)
					InstantiateDataOthers (2);
				else if (UserPrefs.currentLevel == 7)
					InstantiateDataOthers (4);
				else if (UserPrefs.currentLevel == 11)
					InstantiateDataOthers (4);

			} else if (Variables.currentLevelType == Variables.LevelType.Fox) {
				objectToInstantiateOthers = developObj.fox;
				InstantiateDataOthers ();
				objectInstantiated.GetComponent<MovementAI> ().AnimalPath1 = true;
			} else if (Variables.currentLevelType == Variables.LevelType.Stag) {
				objectToInstantiateOthers = developObj.stag;
				InstantiateDataOthers ();
				objectInstantiated.GetComponent<MovementAI> ().AnimalPath2 = true;
			} else if (Variables.currentLevelType == Variables.LevelType.Rabbit) {
				objectToInstantiateOthers = developObj.rabbit;
				if (UserPrefs.currentLevel == 9)
					InstantiateDataOthers (2);
				else
					InstantiateDataOthers ();
				// objectInstantiated holds only the most recent clone, so the flag reaches that
				// one alone: on level 9 two rabbits spawn and only the second gets AnimalPath3.
				objectInstantiated.GetComponent<MovementAI> ().AnimalPath3 = true;
			} else if (Variables.currentLevelType == Variables.LevelType.Wolf) {
				objectToInstantiateOthers = developObj.wolf;
				InstantiateDataOthers ();
				objectInstantiated.GetComponent<MovementAI> ().AnimalPath4 = true;
			} else if (Variables.currentLevelType == Variables.LevelType.Bear) {
				objectToInstantiateOthers = developObj.bear;
				InstantiateDataOthers ();
				objectInstantiated.GetComponent<MovementAI> ().AnimalPath2 = true;
			}

     	}

		void InstantiateDataOthers()
		{
			// The loop runs exactly once, placing one clone at spawn point 0.
			for (int count =0 ; count < 1; count++) {
				objectInstantiated = Instantiate (objectToInstantiateOthers, spawnPoints [count].position, spawnPoints [count].rotation) as GameObject;
			}
		}

		void InstantiateDataOthers(int number)
		{
			for (int count =0 ; count < number; count++) {
				// Each pass overwrites objectInstantiated, leaving it on the clone at spawn point
				// number-1.
				objectInstantiated = Instantiate (objectToInstantiateOthers, spawnPoints [count].position, spawnPoints [count].rotation) as GameObject;
			}
		}

		void InstantiateDataHumans()
		{
			int ranNum = 0;
			for (int count =0 ; count < 1; count++) {
				// Random.Range with int bounds excludes the upper bound, so with three prefabs the
				// index is 0, 1 or 2.
				ranNum = Random.Range (0, objectToInstantiateHumans.Length);
				objectInstantiated = Instantiate (objectToInstantiateHumans[ranNum], spawnPoints [count].position, spawnPoints [count].rotation) as GameObject;
			}
		}
}
