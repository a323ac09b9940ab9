/*
 * Keeps current and maximum values per StatType and reports every change through OnValueChanged.
 * Every write clamps the value to 0..max before storing it and passes the stored value to
 * listeners. Both constructors start each stat at its maximum.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PlayerStats{
	
	public event Action<StatType, int> OnValueChanged;

	Dictionary<StatType, int> current_values;
	Dictionary<StatType, int> max_values;



	public PlayerStats(int max_hp, int max_en, int max_hunger, int max_water) {
		max_values = new Dictionary<StatType, int>();
		current_values = new Dictionary<StatType, int>();

		max_values.Add(StatType.health, max_hp);
		max_values.Add(StatType.energy, max_en);
		max_values.Add(StatType.hunger, max_hunger);
		max_values.Add(StatType.water, max_water);

		current_values.Add(StatType.health, max_hp);
		current_values.Add(StatType.energy, max_en);
		current_values.Add(StatType.hunger, max_hunger);
		current_values.Add(StatType.water, max_water);

	}

	/// <summary>
	/// Each supplied value becomes both the maximum and the starting value for that stat.
	/// </summary>
	public PlayerStats(Dictionary<StatType, int> values) {
		max_values = new Dictionary<StatType, int>();
		current_values = new Dictionary<StatType, int>();

		foreach (KeyValuePair<StatType, int> pair in values) {
			current_values.Add(pair.Key, pair.Value);
			max_values.Add(pair.Key, pair.Value);
		}
	}


	public int this[StatType type] {
		get {
			return current_values[type];
		}
		set {
			// For example, with max 500, assigning 520 stores 500 and assigning -10 stores 0;
			// listeners get the clamped number.
			int c_value = Mathf.Clamp(value, 0, max_values[type]);
			current_values[type] = c_value;
			if (OnValueChanged != null)
				OnValueChanged(type, c_value);
		}
	}

	  #region Max value

	public int GetMaxValue(StatType type) {
		return max_values[type];
	}

	#endregion
	#region Current value

	public int GetCurrentValue(StatType type) {
		return current_values[type];
	}

	/// <summary>
	/// Only the cap changes: the current value is not re-clamped and no event is raised.
	/// </summary>
	public void SetMaxValue(StatType type, int value) {
		max_values[type] = value;
	}

	public void SetCurrentValue(StatType type, int value) {
		value = Mathf.Clamp(value, 0, max_values[type]);
		current_values[type] = value;
		if (OnValueChanged != null)
			OnValueChanged(type, value);
	}

	public void AddValue(StatType type, int value) {
		// The delta may be negative; for example, current 3 with -5 stores 0.
		value = Mathf.Clamp(current_values[type] + value, 0, max_values[type]);
		current_values[type] = value;
		if (OnValueChanged != null)
			OnValueChanged(type, value);
	}

	#endregion

	public void Incriment(StatType type) {
		// The event fires even when the value was already at max, or at 0 in Decriment, and did
		// not change.
		current_values[type] = Mathf.Clamp(current_values[type] + 1, 0, max_values[type]);
		if (OnValueChanged != null)
			OnValueChanged(type, current_values[type]);
	}

	public void Decriment(StatType type) {
		current_values[type] = Mathf.Clamp(current_values[type] - 1, 0, max_values[type]);
		if (OnValueChanged != null)
			OnValueChanged(type, current_values[type]);
	}
}
