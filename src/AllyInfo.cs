/// <summary>
/// The herd's size and what the player's level allows: one ally from level 1 and one more every
/// level_step levels, one child at level level_step and one more every level_step levels.
/// </summary>
public class AllyInfo {

	public const int level_step = 5;

	public int AllyCount;
	public int ChildCount;

	public bool AllyAllowed {
		get {
			return StaticData.PlayerLevel >= NextAllyLevel;
		}
	}

	public bool ChildAllowed {
		get {
			return StaticData.PlayerLevel >= NextChildLevel;
		}
	}

	public int NextAllyLevel {
		get {
			return AllyCount * level_step + 1;
		}
	}

	public int NextChildLevel {
		get {
			return (ChildCount + 1) * level_step;
		}
	}
}
