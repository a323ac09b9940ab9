/// <summary>
/// What lives across scenes: the chosen mission, the player's level and experience, the herd.
/// </summary>
public static class StaticData {

	// 0 is free play.
	public static int MissionLevel = 0;
	public static int PlayerLevel = 1;
	public static int experience = 0;
	public static AllyInfo ally_info = new AllyInfo();

	public const int base_stat = 100;
	public const int stat_per_level = 10;
	public const int experience_per_level = 100;

	/// <summary>
	/// A stat's max at the current level, e.g. 100 at level 1 and 110 at level 2.
	/// </summary>
	public static int GetStatValue(StatType type) {
		return base_stat + (PlayerLevel - 1) * stat_per_level;
	}

	/// <summary>
	/// Each level takes experience_per_level times the level, e.g. 100 from level 1 to 2. Every
	/// level-up raises the player's energy, hunger and water maxima.
	/// </summary>
	public static void AddExperience(int exp) {
		experience += exp;
		while (experience >= PlayerLevel * experience_per_level) {
			experience -= PlayerLevel * experience_per_level;
			PlayerLevel++;
			PlayerController.Instance.StatIncreased(StatType.energy);
			PlayerController.Instance.StatIncreased(StatType.hunger);
			PlayerController.Instance.StatIncreased(StatType.water);
		}
	}
}
