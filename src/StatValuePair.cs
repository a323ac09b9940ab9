using System;

/// <summary>
/// What eating one Food adds to one stat.
/// </summary>
[Serializable]
public class StatValuePair {
	public StatType type;
	public int value;
}
