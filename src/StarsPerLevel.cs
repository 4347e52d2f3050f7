using UnityEngine;

/// <summary>
/// Times the play of a level and rates it: 3 stars within threeStarsTime seconds, 2 within
/// twoStarsTime, else 1. Free mode (level -1) gets none.
/// </summary>
public class StarsPerLevel : MonoBehaviour
{
	public bool GameStarted;
	public float threeStarsTime = 60f;
	public float twoStarsTime = 120f;
	float playTime;

	void Update()
	{
		if (GameStarted)
			playTime += Time.deltaTime;
	}

	public void ShowStars()
	{
		int stars = 0;
		if (UserPrefs.currentLevel >= 0)
		{
			stars = playTime <= threeStarsTime ? 3 : playTime <= twoStarsTime ? 2 : 1;
			if (stars > UserPrefs.LevelsStars[UserPrefs.currentLevel])
			{
				UserPrefs.LevelsStars[UserPrefs.currentLevel] = stars;
				UserPrefs.LevelsPrefsSave();
			}
		}
		LevelCompleteListener panel = FindObjectOfType<LevelCompleteListener>();
		panel.LeftStar.enabled = stars >= 1;
		panel.MiddleStar.enabled = stars >= 2;
		panel.RightStar.enabled = stars >= 3;
	}
}
