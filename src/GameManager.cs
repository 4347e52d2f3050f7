/*
 * Sound requests go to the SoundManager singleton and do nothing else, while game states are
 * stored in a static field. Because that field is static, the recorded state outlives the
 * GameManager object, which a scene change destroys and the next Instance call remakes. The
 * two-argument overload plays the sound first, then records the state.
 */
using UnityEngine;

/// <summary>
/// Plays the sound of a SoundState and records the GameState, opening the panel of a menu state.
/// </summary>
public class GameManager : SingeltonBase<GameManager>
{
	public enum SoundState
	{
		NONE, BUTTONCLICKSOUND, NEIGHSOUND, GAMEPLAYSOUND, PLAYERATTACKSOUND, PLAYERDEATHSOUND,
		RAABITDEATHSOUND, WOLFDEATHSOUND, FOXDEATHSOUND, STAGDEATHSOUND, BEARDEATHSOUND,
		WOMENDEATHSOUND, HUMANMALEKILLSOUND
	}

	public enum GameState
	{
		MAINMENU, VEHICLESELECTIONMENU, LOADING, GAMEPLAY, TUTORIAL, PAUSEMENU, LEVELSETTINGS, STORE,
		CAMERAROTATION, LEVELCOMPLETE, RATEUS, CRASHED, TIMEOVER
	}

	static GameState currentGameState = GameState.MAINMENU;

	public void ChangeState(SoundState sound)
	{
		if (sound != SoundState.NONE)
			SingeltonBase<SoundManager>.Instance.PlaySound(sound);
	}

	public void ChangeState(GameState state)
	{
		currentGameState = state;
		// Only these three states instantiate a menu prefab from Resources; any other state is
		// only recorded. Each call makes another copy of the prefab.
		if (state == GameState.PAUSEMENU)
			Instantiate(Resources.Load("uGUIMenus/LevelExit"));
		else if (state == GameState.LEVELSETTINGS)
			Instantiate(Resources.Load("uGUIMenus/Settings"));
		else if (state == GameState.STORE)
			Instantiate(Resources.Load("uGUIMenus/Store"));
	}

	public void ChangeState(SoundState sound, GameState state)
	{
		ChangeState(sound);
		ChangeState(state);
	}

	public GameState GetCurrentGameState()
	{
		return currentGameState;
	}
}
