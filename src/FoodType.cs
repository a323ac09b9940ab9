/// <summary>
/// Whether a Food restores hunger or water, and whether one eating removes it.
/// </summary>
public enum FoodType {
	FoodSingle,
	FoodEndless,
	WaterSingle,
	WaterEndless
}
