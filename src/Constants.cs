/// <summary>
/// Fixed game data: tips, level objectives, targets per level and the players' prices and skills.
/// </summary>
public class Constants
{
	public static string[] TIPS =
	{
		"Move with the joystick on the left of the screen.",
		"Swipe up to jump.",
		"Press the attack button when your target is close.",
		"Kill only the target of the level.",
		"Finish a level quickly to earn three stars."
	};

	/// <summary>
	/// The view point index of the selected player: 3 - playerID.
	/// </summary>
	public static int HorseIndex;

	/// <summary>
	/// Targets of each level, by episode and level index: what LevelsDataListener spawns.
	/// </summary>
	public static int[,] totalFoodPerLevel =
	{
		{ 1, 1, 1, 1, 1, 1, 2, 4, 1, 2, 1, 4, 1, 1, 1, 1, 1, 1 }
	};

	public static string[] LEVEL_DESCRIPTION =
	{
		"Hunt down the human in the village.",
		"Catch the fox before it gets away.",
		"Hunt down the human on the road.",
		"Chase the stag and bring it down.",
		"Hunt down the human near the farm.",
		"Face the bear and kill it.",
		"Two hunters are after you. Kill them both.",
		"Four hunters are in the woods. Kill them all.",
		"Hunt the wolf.",
		"Catch both rabbits.",
		"Hunt down the human by the river.",
		"Four hunters are waiting. Kill them all.",
		"Hunt the wolf in the hills.",
		"Chase the stag through the forest.",
		"Catch the fox near its cave.",
		"Hunt down the human in the town.",
		"Face the bear once more.",
		"Hunt down the last human.",
		"Survive and hunt as many as you can."
	};

	public static int[] Hurdles_per_Level = { 1, 1, 1, 1, 1, 1, 2, 4, 1, 2, 1, 4, 1, 1, 1, 1, 1, 1 };

	public static int[] PLAYER_PRICES = { 0, 5000, 10000, 20000 };
	public static int[] PLAYER_ATTACK = { 4, 6, 8, 10 };
	public static int[] PLAYER_HEALTH = { 5, 6, 8, 9 };
}
