/*
 * Completion sets LEVELCOMPLETE and shows its panel; failure shows its panel and leaves the state.
 */
using UnityEngine;

public class GameOverManager : MonoBehaviour
{
	public void LevelComplete()
	{
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.LEVELCOMPLETE);
		Instantiate(Resources.Load("uGUIMenus/LevelComplete"));
	}

	public void LevelFail()
	{
		Instantiate(Resources.Load("uGUIMenus/LevelFail"));
	}
}
