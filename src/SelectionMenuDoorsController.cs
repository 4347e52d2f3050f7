using UnityEngine;

public class SelectionMenuDoorsController : MonoBehaviour
{

	// when we press the arrow button from cave to cave this script is handling the smooth translation of the caves, left side or right.

	public GameObject[] doors;
	Vector3[] positions;
	bool up;
	void Start()
	{
		// Positions recorded at Start are the closed positions that resetDoors and sliding down
		// return to.
		positions = new Vector3[doors.Length];

		for (int i = 0; i < doors.Length; i++)
		{
			positions[i] = doors[i].transform.position;
		}
	}

	void Update()
	{
	}

	public void resetDoors()
	{
		for (int i = 0; i < doors.Length; i++)
		{
			iTween.MoveTo(doors[i], new Vector3(positions[i].x, doors[i].transform.position.y, doors[i].transform.position.z), 3f);
		}
	}

	public void slide(bool direction)
	{

		up = direction;
		slideDoor();
	}

	void slideDoor()
	{
		// The door moved is the one at playerID, so playerID must be within doors.
		int i = UserPrefs.playerID;
		if (up == true)
		{
			// This adds 2 on x to the current position, so repeated slides up keep pushing
			// further.
			iTween.MoveTo(doors[i], new Vector3(doors[i].transform.position.x+2, doors[i].transform.position.y, doors[i].transform.position.z), 3f);
		}
		else
		{
			iTween.MoveTo(doors[i], new Vector3(positions[i].x, doors[i].transform.position.y, doors[i].transform.position.z), 3f);
		}
	}
}
