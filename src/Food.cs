using UnityEngine;
using System;

public class Food : MonoBehaviour, IInterractable {

	public event Action<Food> OnEat;

	public FoodType TypeOfFood;
	public StatValuePair[] values;
	public bool enable_to_eat = true;

	public virtual InterractableType interractale_type {
		get {
			return InterractableType.Food;
		}
	}

	/// <summary>
	/// Called once single food has been eaten: listeners hear of it and the object is removed.
	/// </summary>
	public void Eated() {
		if (OnEat != null)
			OnEat(this);
		Destroy(gameObject);
	}
}
