/*
 * Chooses a spawn pose, instantiates the player prefab there and points the SmoothFollow on this
 * object at it. Awake fixes the order: spawn points are gathered from spawningPositionParent, the
 * pose is picked by mode, and then the player is spawned.
 */
using UnityEngine;

public class PlayerSpawner : MonoBehaviour 
{
	public Transform spawningPositionParent;
	public Material[] playerMaterials;

	private Transform[] spawningPoints;
	private Refrences refObj;
	private GameObject Player;
	private Vector3 playerPosition;
	private Quaternion playerRotation;
	private int randomNumber;
	void Awake()
	{
        refObj = GameObject.FindWithTag("Manager").GetComponent<Refrences>();
        spawningPoints = refObj.GetPoints(spawningPositionParent, spawningPoints);
        PlayerPositionAccordingToLevel();
        spawnPlayer();
	}

    void PlayerPositionAccordingToLevel()
    {
        if (Variables.currentModeType == Variables.ModeType.CAMPAIGN)
        {
            // The level number is used directly as an index, so level 3 takes the fourth spawn
            // point, and there must be more points than the highest level.
            playerPosition = spawningPoints[UserPrefs.currentLevel].position;
			playerRotation = spawningPoints[UserPrefs.currentLevel].rotation;
        }
        else if (Variables.currentModeType == Variables.ModeType.FREEMODE)
        {
			// Free mode always uses the third spawn point, whatever the level.
			playerPosition = spawningPoints[2].position;
			playerRotation = spawningPoints[2].rotation;
        }
    }

	void spawnPlayer()
	{
		Player = Instantiate(Resources.Load("Player/Player"), playerPosition, playerRotation) as GameObject;
        // From level 7 on, a Lioness spawns 4 units off on x and z with the player's rotation.
        if (UserPrefs.currentLevel > 6){
            Instantiate(Resources.Load("Player/Lioness"), playerPosition + new Vector3(4, 0, 4), playerRotation);
        }
        // A playerID from 0 to 3 picks the matching material, and any other ID keeps the prefab's
        // own material.
        if (UserPrefs.playerID == 0){
            Player.GetComponentInChildren<SkinnedMeshRenderer>().material = playerMaterials[0];
        }
        else if (UserPrefs.playerID == 1){
            Player.GetComponentInChildren<SkinnedMeshRenderer>().material = playerMaterials[1];
        }
        else if (UserPrefs.playerID == 2){
            Player.GetComponentInChildren<SkinnedMeshRenderer>().material = playerMaterials[2];
        }
        else if (UserPrefs.playerID == 3){
            Player.GetComponentInChildren<SkinnedMeshRenderer>().material = playerMaterials[3];
        }
		// The camera follows the new player's child named EmptyBody, not the player's root.
		GetComponent<SmoothFollow>().target = Player.transform.FindChild("EmptyBody").transform;
        SingeltonBase<SoundManager>.Instance.setGameLevelSounds(GameManager.SoundState.GAMEPLAYSOUND);
	}
}
