/// <summary>
/// Game state shared by the scenes. Career is set as CAREERMODE and read under its other names.
/// Human-target levels are read as Classic and ShooterNormal.
/// </summary>
public class Variables
{
	public enum ModeType { CAREERMODE, CAMPAIGN = CAREERMODE, LEVELMODE = CAREERMODE, ADVENTURE = CAREERMODE, ELIMINATION = CAREERMODE, FREEMODE }

	public enum LevelType { Humans, Classic = Humans, ShooterNormal = Humans, Shooter, Fox, Stag, Rabbit, Wolf, Bear }

	public static ModeType currentModeType = ModeType.CAREERMODE;
	public static LevelType currentLevelType = LevelType.Humans;
	public static int currentMissionCount;
	public static bool freeModeEnabled;
	public static bool isBtnRestoreSource;
	public static bool isFreeCoinsBtnSource;
	public static bool isFreeModeBtnSource;
	public static bool isPlayerUnlockBtnSource;
	public static bool isLevelUnlockBtnFreeSource;
	public static bool isLevelSuccessfull;
	public static bool isPaused;
	public static bool isLevelComplete;
	public static bool isEnemyHealthBarShowing;
	public static float cameraDistance;
	public static float cameraHeight;
}
