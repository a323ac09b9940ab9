using UnityEngine;
using System;

/// <summary>
/// An animal that fights. Alive it is an Enemy: inside agro_radius it closes in on the player and,
/// within attack_range, attacks every attack_cd seconds. Dead it is Food, eatable only if
/// eatable_corpse is set.
/// </summary>
public class NPCBehaviour : Food {

	public event Action<NPCBehaviour> OnDeath;

	public int max_health = 100;
	public int health;
	public int damage = 10;
	public int experience = 100;
	public bool eatable_corpse;
	public float speed = 3f;
	public float agro_radius = 15f;
	public float attack_range = 2f;
	public float attack_cd = 2f;
	public Animator anim;

	private bool dead;
	private float attack_t;

	public override InterractableType interractale_type {
		get {
			return dead ? InterractableType.Food : InterractableType.Enemy;
		}
	}

	public void Init() {
		health = max_health;
		dead = false;
		enable_to_eat = false;
	}

	public void TakeDamage(int dmg) {
		if (dead)
			return;
		anim.SetTrigger("DamageTaken");
		health -= dmg;
		if (health > 0)
			return;

		dead = true;
		enable_to_eat = eatable_corpse;
		StaticData.AddExperience(experience);
		if (OnDeath != null)
			OnDeath(this);
	}

	void Update() {
		if (dead)
			return;
		Vector3 target = PlayerController.Instance.position;
		float distance = Vector3.Distance(transform.position, target);
		attack_t -= Time.deltaTime;
		if (distance > agro_radius)
			return;
		if (distance > attack_range) {
			transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
		} else if (attack_t <= 0) {
			anim.SetTrigger("Attack");
			attack_t = attack_cd;
		}
	}

	// Sent by NPCAttackSMB when the attack animation starts.
	void HitPlayer() {
		if (!dead && Vector3.Distance(transform.position, PlayerController.Instance.position) <= attack_range)
			PlayerController.Instance.TakeDamege(damage, this);
	}
}
