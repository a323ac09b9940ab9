/// <summary>
/// The player's four stats; StaticData.GetStatValue gives all four the same max.
/// </summary>
public enum StatType {
	health,
	energy,
	hunger,
	water
}
