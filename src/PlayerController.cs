/*
 * Drives the player: joystick input, moving, turning, jumping, attacking, eating and recruiting
 * allies, and the survival stats. Init must run first; it builds the stat model and indicator map,
 * hooks the interactable searcher and starts the energy, hunger and water coroutines. Objects that
 * come into range go into linked_ojects, which decides whether the eat and ally buttons show and
 * what Attack, Eat and AddAlly act on. Stat changes reach the UI through
 * PlayerStats.OnValueChanged into UpdateIndicator, and health hitting zero ends the game through
 * Death.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using System;
using System.Linq;
using System.Timers;

public class PlayerController : MonoBehaviour {

	#region Singltone

	static PlayerController instance = null;

	/// <summary>
	/// Looked up lazily in the scene on first access and cached after that; it stays null if no
	/// PlayerController exists.
	/// </summary>
	public static PlayerController Instance{
		get{
			if (instance == null) {
				instance = FindObjectOfType<PlayerController> ();
			}
			return instance;
		}
	}

	#endregion

	/// <summary>
	/// Raised with the target when the player hits an enemy, and with the attacker when an enemy
	/// damages the player.
	/// </summary>
	public event Action<NPCBehaviour> OnAttackEnemy;

	#region Player Parameters

	[Header("Stats")]
    public float normal_energy_consume_time = 1f;
    public float energy_refill_time = 0.1f;
    public float hunger_consume_time = 2f;
    public float water_consume_time = 5f;
	public int out_of_food_damage = 5;
	public int damage = 5;
    public float ally_info_popup_delay = 15f;

	/// <summary>
	/// Only forward speed is scaled by this; backward speed ignores it.
	/// </summary>
	private float speed_multipler = 1f;
    /// <summary>
    /// Cleared for ally_info_popup_delay seconds after a level-requirement popup, so that popup
    /// cannot repeat every time an ally comes into range.
    /// </summary>
    private bool ally_info_popup_enable = true;

    #endregion
    #region Other Scripts Links

    [Header("Motion")]
	public float base_speed;
    public float back_speed;
	public float rotation_speed;
    public float jump_speed;
    public float maxVelocityChange;

    [Header("Aux Objects")]
    public Transform jump_target;
    public InterractableSercher inter_serch;
    public Camera camera;
    public Animator anim;
    public DamagePopup damage_popup;
    

    #endregion
    #region UI Links

    [Header("Jump Parameters")]
    public float maxHeight;
    public LayerMask ground;
    public float jumpForce;

    private float startHeight;
    private bool isUp;
    private float jumpDelay;
    

    
    [Header("UI")]
	public Image btn_eat_image;
    public Image btn_ally_image;
    public Indicator hp_indicator;
    public Indicator enrg_indicator;
    public Indicator hunger_indicator;
    public Indicator water_indicator;
    public CD_Button attack_button;
    public CD_Button jump_button;
    public Sprite drink_spr;
    public Sprite eat_spr;
    public Sprite ally_spr;
    public Sprite baby_spr;




    [Header("Abilites")]
	public float attack_cd;

	[Header("Abilites")]
	public float jump_cd;

	public int attack_energy_price;

    #endregion

    [Header("Sounds")]
    public AudioSource step_snd;
    public AudioClip attack_snd;
    public AudioClip eat_snd;
    public AudioClip drink_snd;
    public AudioClip jump_snd;

	/// <summary>
	/// Read from the cross-platform input axes in Update, then used by Rotation in Update and by
	/// Motion in FixedUpdate.
	/// </summary>
	public Vector2 joystic_value;

    #region Private Variables

    /// <summary>
    /// Signed units per second worked out in Motion; it is negative when reversing, and the energy
    /// coroutine uses it to choose between refilling and draining.
    /// </summary>
    private float motion_speed;

    #endregion


    #region MonoBehaviour

    Transform _trans;
	public Transform trans{
		get{
			if (_trans == null) {
				_trans = GetComponent<Transform> ();
			}
			return _trans;
		}
	}

	Rigidbody _rb;
	public Rigidbody rb{
		get{
			if (_rb == null) {
				_rb = GetComponent<Rigidbody> ();
			}
			return _rb;
		}
	}

    #endregion
    #region Public Functions

    public bool jumping;
	/// <summary>
	/// Interactables currently in range, with no duplicates, in the order they arrived; Attack
	/// takes the last enemy, and Eat and AddAlly take the first match.
	/// </summary>
	private List<IInterractable> linked_ojects;

    private Dictionary<StatType, Indicator> indicators;

	public void Init(){
        linked_ojects = new List<IInterractable>();
        indicators = new Dictionary<StatType, Indicator>();

        indicators.Add(StatType.health, hp_indicator);
        indicators.Add(StatType.energy, enrg_indicator);
        indicators.Add(StatType.hunger, hunger_indicator);
        indicators.Add(StatType.water, water_indicator);

        // Max health is fixed at 500, while energy, hunger and water maxima come from StaticData;
        // every stat starts full.
        stats = new PlayerStats(500, StaticData.GetStatValue(StatType.energy)
            , StaticData.GetStatValue(StatType.hunger), StaticData.GetStatValue(StatType.water));

        stats.OnValueChanged += UpdateIndicator;

        inter_serch.Init(Interractable_Enter, Interractable_Exit);

        // The coroutines are started by name, so they run until the component stops them or is
        // disabled.
        StartCoroutine("cr_EnergyConsume");
        StartCoroutine("cr_HungerConsume");
        StartCoroutine("cr_WaterConsume");

        attack_button.Init(attack_cd);
        jump_button.Init(jump_cd);

        // When a spawned object dies and leaves an eatable corpse, the eat button may appear, but
        // EatableFound only acts if that object is already linked.
        MainConroller.Instance.spawn_controller.OnDeath += (obj) => {
            if (obj.eatable_corpse)
                EatableFound(obj);
        };
    }

	public void Gain(){

	}
	/// <summary>
	/// Shows the eat button for a linked, edible Food, using the eat sprite for either food type
	/// and the drink sprite otherwise.
	/// </summary>
	private void EatableFound(IInterractable sender){
		if (!linked_ojects.Contains (sender)) {
			return;
		}
		if (!(sender is Food))
			return;
		if (!(sender as Food).enable_to_eat)
			return;
		
		FoodType type = (sender as Food).TypeOfFood;
		btn_eat_image.sprite = ((type == FoodType.FoodEndless || type == FoodType.FoodSingle)) ? eat_spr : drink_spr;
		btn_eat_image.gameObject.SetActive (true);
	}

	#region Properties

	public Vector3 position{
		get{
			return trans.position;
		}
	}
	PlayerStats stats;
	public PlayerStats Stats{
		get{ 
			return stats;
		}
	}
		
	#endregion

	/// <summary>
	/// The attack animation and sound play even when no enemy is in range; damage is dealt only if
	/// a linked enemy exists.
	/// </summary>
	public void Attack(){
		NPCBehaviour n = (NPCBehaviour)linked_ojects.FindLast (x => (x.interractale_type == InterractableType.Enemy));
		anim.SetTrigger ("Attack");

        Sounder.Instance.Play(attack_snd.name);
        

        if (n == null)
			return;
		
		// For example, on mission level 0 with damage 5 the hit is 5, or 10 if the level 21+ bonus
		// rolls. On any other mission level it is 110, or 220.
		int dmg = damage;

		if (StaticData.MissionLevel != 0) {
			dmg = 110;
		}
	
		// Random.value falls in [0,1], so the doubled hit happens about one time in five.
		if (StaticData.PlayerLevel >= 21 && UnityEngine.Random.value < 0.2f)
			dmg *= 2;

		n.TakeDamage (dmg);
		if (OnAttackEnemy != null)
			OnAttackEnemy (n);
	}
	
    /// <summary>
    /// jumping blocks a new jump until ResetJump runs jump_cd seconds later, whether or not the player
    /// has landed.
    /// </summary>
    public void Jump()
    {
        if (!jumping)
        {
            isUp = true;
            startHeight = transform.position.y;
            anim.SetTrigger("Jump");
            // An upward impulse applied once; after that, gravity alone decides how high and how
            // long the jump is.
            rb.AddForce(Vector3.up * jumpForce, ForceMode.Impulse);
            jumpDelay = 0.05f;
            jumping = true;
            Sounder.Instance.Play(jump_snd.name);
            // The lock clears after jump_cd on a timer, not when the player lands.
            Invoke("ResetJump", jump_cd);

        }
    }

    void ResetJump()
    {
        jumping = false;
    }

	public void Eat(){
		IInterractable[] food = linked_ojects.Where (x => (x.interractale_type == InterractableType.Food)).ToArray();
		
		// Only the first linked food is eaten, even when several are in range.
		Food f = (Food)food [0];
        Debug.Log(f);

		// Each stat gain from the food goes through AddValue, so it is clamped to that stat's
		// maximum; for example, hunger at 95 of 100 plus 10 gives 100.
		foreach (StatValuePair stats_p in f.values) {
			stats.AddValue (stats_p.type, stats_p.value);
		}
		switch (f.TypeOfFood) {
		case FoodType.WaterSingle:
            Sounder.Instance.Play(drink_snd.name);
            break;
		case FoodType.WaterEndless:
                Sounder.Instance.Play(drink_snd.name);
            if (StaticData.MissionLevel == 2)
            {
                MainConroller.Instance.task_controller.CompleteMission();
            }
            break;
		case FoodType.FoodSingle:
			// Single-use food is consumed and unlinked. The button is hidden here only when this
			// food was the sole linked object of any kind.
			if (linked_ojects.Count == 1) {
				btn_eat_image.gameObject.SetActive (false);
			}
			f.Eated ();
			linked_ojects.Remove (f);
            Sounder.Instance.Play(eat_snd.name);
            if (StaticData.MissionLevel == 1)
            {
                MainConroller.Instance.task_controller.CompleteMission();
            }
            break;
		case FoodType.FoodEndless:
                Sounder.Instance.Play(eat_snd.name);
            break;
		default:
			break;
		}
		anim.SetTrigger ("Event");
		// food was collected before the removal above, so eating one of two single foods keeps the
		// button visible.
		btn_eat_image.gameObject.SetActive (food.Length > 1 ? true : false);

		// Endless water keeps the button on no matter how many foods were counted.
		if (f.TypeOfFood == FoodType.WaterEndless)
			btn_eat_image.gameObject.SetActive (true);
	}

	private void AllyFound(Ally ally){
        // A herd member that already has a child, or is itself a child, offers no action.
        if (ally.ally && ally.child_flag)
            return;
        if (!ally.ally)
        {
            if (StaticData.ally_info.AllyAllowed)
            {
                btn_ally_image.sprite = ally_spr;

                
                btn_ally_image.gameObject.SetActive(true);
            }
            else
            {
                // When the ally or breeding level is not reached, a popup names the required
                // level, at most once per delay window.
                if (ally_info_popup_enable)
                {
                    MainConroller.Instance.popup.Show(string.Format("You must be at lest level {0} to get a new ally", StaticData.ally_info.NextAllyLevel));
                    StartCoroutine("cr_AllyPopupInfoTimer");
                }
            }
        }
        else
        {
            if (StaticData.ally_info.ChildAllowed)
            {
                btn_ally_image.sprite = baby_spr;

             
                btn_ally_image.gameObject.SetActive(true);
            }
            else
            {
                if (ally_info_popup_enable)
                {
                    MainConroller.Instance.popup.Show(string.Format("You must be at lest level {0} to breed", StaticData.ally_info.NextChildLevel));
                    StartCoroutine("cr_AllyPopupInfoTimer");
                }
            }
        }
	}

	public void AddAlly(){
		// The first linked ally is chosen: a wild one joins the herd and raises AllyCount, while a
		// herd member breeds and raises ChildCount.
		Ally ally = (Ally)linked_ojects.First (x => (x.interractale_type == InterractableType.Ally));
		if (!ally.ally) {
			ally.AddToHerd ();
            StaticData.ally_info.AllyCount++;
		} else {
            MakeBaby(ally);
            StaticData.ally_info.ChildCount++;
        }
		btn_ally_image.gameObject.SetActive (false);
	}

	/// <summary>
	/// Spawns a half-scale copy of the ally's prefab 5 units to the player's right, under the same
	/// parent. The copy joins the herd, and both parent and child are flagged so that AllyFound
	/// ignores them.
	/// </summary>
	public Ally MakeBaby(Ally ally){
		ally.child_flag = true;
		GameObject baby = Instantiate (ally.prefab);
		baby.transform.position = position + Vector3.right * 5;
		baby.transform.SetParent (ally.transform.parent);
		baby.transform.localScale = baby.transform.localScale * 0.5f;
		baby.name = "Child";


		Ally baby_ally = baby.GetComponent<Ally> ();
		baby_ally.AddToHerd ();
		baby_ally.child_flag = true;
		return baby_ally;
	}

	#endregion
	#region Movement

	/// <summary>
	/// Moving and the energy drain read motion_speed, so it is refreshed at the physics rate.
	/// </summary>
	void FixedUpdate(){
		Motion ();
        JumpUpdate();
    }

	/// <summary>
	/// Moves the transform directly along its local forward axis, not through the rigidbody, and
	/// feeds the step sound and the animator.
	/// </summary>
	void Motion(){
		
		float y_val = joystic_value.y;
		motion_speed = 0;
		// For example, y 0.5 with base_speed 4 and multiplier 1 gives 2 units/s; the step pitch is
		// then clamp(2/4*1.5) = 0.75 and animator Speed clamp(2/4*1.2) = 0.6.
		if (y_val > 0) {
			motion_speed = y_val * base_speed *speed_multipler;
		} 
		// y is negative here, so motion_speed is negative and Translate moves the player backward.
		if (y_val < 0) {
			motion_speed = y_val * back_speed;
		}

		step_snd.mute = motion_speed == 0;
        // The pitch stays between 0.1 and 2; when reversing the ratio is negative, so the pitch
        // drops to 0.1.
        step_snd.pitch = Mathf.Clamp(motion_speed / base_speed * 1.5f, 0.1f, 2);

		trans.Translate (0, 0, motion_speed * Time.fixedDeltaTime);

		anim.SetBool ("Moving", (joystic_value.x != 0 || joystic_value.y != 0));
		// MotionSpeedSMB copies this Speed parameter into animator.speed while a state using it is
		// active, so walk playback follows the movement speed.
		anim.SetFloat ("Speed", Mathf.Clamp(motion_speed / base_speed * 1.2f,0.3f,2));
		// While Attack1 is playing, Speed is forced to 1 so the attack runs at normal rate.
		if (anim.GetCurrentAnimatorStateInfo(0).IsName("Attack1"))
			anim.SetFloat ("Speed", 1f);

		SetSpeedOfAnimation ();
	}

	void SetSpeedOfAnimation(){
	}

	//Rotate Player with joystick
	void Rotation(){
		float x_val = joystic_value.x;
		// Input at or below 0.5 in magnitude is ignored. Above that it is pulled 0.3 toward zero,
		// so 0.8 turns at 0.5 of rotation_speed and -0.6 at -0.3.
		if (x_val != 0  &&  Mathf.Abs(x_val) > 0.5) {							//	Мёртвая зона джойстика
			if (x_val > 0)
				x_val -= 0.3f;
			else
				x_val += 0.3f;
			trans.Rotate (0, rotation_speed * x_val * Time.deltaTime, 0);		//	Поворот
		}
	}

	void Update(){
		joystic_value.Set (CrossPlatformInputManager.GetAxis ("Horizontal"),CrossPlatformInputManager.GetAxis("Vertical"));

        Rotation ();
	}

    void JumpUpdate()
    {
    }
    #endregion
    #region Events

    /// <summary>
    /// Adds the object to linked_ojects without duplicates, then offers the eat or ally button
    /// according to its type.
    /// </summary>
    void Interractable_Enter(IInterractable interractable){
		if (!linked_ojects.Contains (interractable)) {
			linked_ojects.Add (interractable);
		}
		if (interractable.interractale_type == InterractableType.Food) {
			EatableFound (interractable);
		}
		if (interractable.interractale_type == InterractableType.Ally) {
			AllyFound ((Ally)interractable);
		}

	}

	/// <summary>
	/// A button is hidden only after the last linked object of its type has left.
	/// </summary>
	void Interractable_Exit(IInterractable interractable){
		if (linked_ojects.Contains (interractable)) {
			linked_ojects.Remove (interractable);
		}
		if (interractable.interractale_type == InterractableType.Food) {
			if (linked_ojects.FindAll (x => (x.interractale_type == InterractableType.Food)).Count == 0) {
				btn_eat_image.gameObject.SetActive (false);
			}
		}
		if (interractable.interractale_type == InterractableType.Ally) {
			if (linked_ojects.FindAll (x => (x.interractale_type == InterractableType.Ally)).Count == 0) {
				btn_ally_image.gameObject.SetActive (false);
			}
		}

	}

    /// <summary>
    /// Blocks the level-requirement popup for ally_info_popup_delay seconds, then allows it again.
    /// </summary>
    IEnumerator cr_AllyPopupInfoTimer()
    {
        ally_info_popup_enable = false;
        yield return new WaitForSeconds(ally_info_popup_delay);
        ally_info_popup_enable = true;
    }


    #endregion

    /// <summary>
    /// The indicator shows the fraction of max, e.g. 250 of 500 is 0.5. Only health reaching zero
    /// calls Death.
    /// </summary>
    void UpdateIndicator(StatType type, int val){
        indicators[type].Value = (float)val / stats.GetMaxValue(type);
        if (type == StatType.health && val == 0)
        {
            Death();
        }
    }

   

    /// <summary>
    /// t adds up frame time and resets on each change, so energy moves by at most 1 per frame.
    /// </summary>
    IEnumerator cr_EnergyConsume() {

        float t = 0;

        Action refill = () => {
            // When standing still, energy rises by 1 each time more than energy_refill_time
            // seconds have built up.
            if (t > energy_refill_time) {
                stats.Incriment(StatType.energy);
                t = 0;
            }
        };

        Action consume = () => {
            // The drain interval shrinks as speed grows; with normal_energy_consume_time 1 and
            // half of base_speed, energy drops by 1 every 2 seconds.
            if (t > normal_energy_consume_time / (Mathf.Abs(motion_speed) / base_speed)) {
                stats.Decriment(StatType.energy);
                t = 0;
            }
        };

        while (true) {
            yield return null;
            t += Time.deltaTime;

            if (motion_speed == 0) {
                refill();
            } else {
                consume();
            }
        }
        
    }

    IEnumerator cr_HungerConsume() {

        // The interval is read once when the coroutine starts, so later changes to
        // hunger_consume_time have no effect.
        WaitForSeconds wfs = new WaitForSeconds(hunger_consume_time);

        while (true) {
            yield return wfs;
            // Once hunger is at 0, each tick takes out_of_food_damage health instead and sets the
            // indicator to panic.
            if (stats.GetCurrentValue(StatType.hunger) == 0) {
                stats.AddValue(StatType.health, -out_of_food_damage);
                indicators[StatType.hunger].Panic = true;
            } else {
                stats.Decriment(StatType.hunger);
                indicators[StatType.hunger].Panic = false;
            }
        }
    }

    IEnumerator cr_WaterConsume() {
        // Works like the hunger loop, on water_consume_time, and its damage comes from the same
        // out_of_food_damage.
        WaitForSeconds wfs = new WaitForSeconds(water_consume_time);

        while (true) {
            yield return wfs;
            if (stats.GetCurrentValue(StatType.water) == 0) {
                stats.AddValue(StatType.health, -out_of_food_damage);
                indicators[StatType.water].Panic = true;
            } else {
                stats.Decriment(StatType.water);
                indicators[StatType.water].Panic = false;
            }
        }
    }

    #region On Level Up

    //Вызывается в StaticData при повышении уровня игрока
    public void StatIncreased(StatType s_type) {
        // SetMaxValue raises no event, but the indexer set below does, so the indicator refreshes
        // with the stat refilled to its new maximum.
        stats.SetMaxValue(s_type, StaticData.GetStatValue(s_type));
        stats[s_type] = StaticData.GetStatValue(s_type);
    }

    #endregion


    public void TakeDamege(int dmg, NPCBehaviour sender = null) {
        // The indexer clamps health at 0 and raises OnValueChanged, and UpdateIndicator calls
        // Death when health reaches 0.
        stats[StatType.health] -= dmg;
        if (stats[StatType.health] <= 0)
        {
            Death();
        }
        // Passing the attacker lets OnAttackEnemy listeners react to the enemy that hit the
        // player.
        if (sender != null)
            if(OnAttackEnemy != null)
                OnAttackEnemy(sender);
        damage_popup.Show();
    }

    /// <summary>
    /// Mutes the footsteps, shows the lose screen and pauses the game through MainConroller.
    /// </summary>
    void Death() {
        step_snd.mute = true;
        MainConroller.Instance.lose_screen.SetActive(true);
        MainConroller.Instance.Pause();
        GMHZ_Show.Instance.ShowNow(); 
    }
}
