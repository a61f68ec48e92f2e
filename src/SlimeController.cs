/*
 * Turns a slime's biomass into its size, attack, attack speed and move speed, and moves it by its
 * movement vector each frame. It also spawns slap hitboxes, splits the slime and removes it when
 * its biomass runs out. UpdateStats recomputes the stats whenever Damage, Heal or Divide changes
 * biomass. Each slime registers with the SlimeManager found by name at Start, and unregisters when
 * its biomass reaches zero.
 */
using UnityEngine;

public class SlimeController : MonoBehaviour {

	public float SizeStat { get; private set; }

	public float AttackStat { get; private set; }

	public float AttackSpeedStat { get; private set; }

	public float MoveSpeedStat { get; private set; }

	public float biomass = 50;

	public const float BIOMASS_MIN = 10;

	public const float BIOMASS_MAX = 300;

	public const float ATTACKSPEED_MIN = 0.2f;

	public const float ATTACKSPEED_MAX = 1f;

	public const float ATTACK_MIN = 10f;

	public const float ATTACK_MAX = 100f;

	public const float MOVESPEED_MIN = 3f;

	public const float MOVESPEED_MAX = 15f;

	public const float DIVISION_FACTOR = 0.33333334f;

	public const float DIVISION_BIOMASS_REQUIRED = 30f;

	public const float SLIME_CONSOLIDATION_DAMAGE = 30f;

	public float attackElapsed;

	public Vector2 movement;

	private SlimeManager manager;

	public SlimeSlapBehavior slapHitbox;

	protected Animator animator;

	protected Rigidbody2D body;

	protected CircleCollider2D collider;

	public virtual void Start() {
		animator = GetComponent<Animator>();
		body = GetComponent<Rigidbody2D>();
		collider = GetComponent<CircleCollider2D>();
		movement = Vector2.zero;
		attackElapsed = 1 / AttackSpeedStat;
		UpdateStats();
		manager = GameObject.Find("SlimeManager").GetComponent<SlimeManager>();
		onBirth();
	}

	public virtual void onBirth() {
		manager.AddSlime(this);
	}

	public virtual void onDeath() {
		manager.RemoveSlime(this);
		Destroy(gameObject);
	}

	public virtual void Update() {
		transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(SizeStat, SizeStat, SizeStat), 0.5f);
		attackElapsed += Time.deltaTime;
		// Movement waits until half the attack cooldown has passed since the last attack; with
		// AttackSpeedStat 1 that is 0.5 seconds.
		if (attackElapsed >= 1 / AttackSpeedStat / 2f && movement.magnitude > 0) {
			animator.SetFloat("Movement", AttackSpeedStat / 0.75f);
			float angle = Mathf.Rad2Deg * Mathf.Atan2(movement.y, movement.x) - 90;
			body.MoveRotation(Mathf.LerpAngle(body.rotation, angle, 0.5f));
			body.MovePosition(body.position + movement.normalized * MoveSpeedStat * Time.deltaTime);
		} else {
			animator.SetFloat("Movement", 0);
		}
		movement = Vector2.zero;
	}

	protected virtual SlimeSlapBehavior SlimeAttack(Vector2 direction) {
		if (direction.sqrMagnitude != 1) {
			direction.Normalize();
		}
		// The slap sits 2.5 units per SizeStat out along the normalized direction. It is turned so
		// its local up faces that direction, and it is destroyed after 0.1 seconds.
		float offsetFactor = 2.5f;
		SlimeSlapBehavior attack = Instantiate(slapHitbox);
		attack.type = SlimeSlapBehavior.SlapType.Damage;
		Vector2 offset = direction * offsetFactor * SizeStat;
		attack.transform.position = transform.position + new Vector3(offset.x, offset.y, 0);
		attack.transform.rotation = Quaternion.Euler(0, 0, (Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg - 90f));
		attack.transform.localScale = transform.localScale;
		attack.parent = this;
		Destroy(attack.gameObject, 0.1f);
		return attack;
	}

	protected virtual SlimeSlapBehavior SlimeConsolidate(Vector2 direction) {
		SlimeSlapBehavior attack = SlimeAttack(direction);
		// Uses the same hitbox as a normal slap, retyped after it is created.
		attack.type = SlimeSlapBehavior.SlapType.Consolidate;
		return attack;
	}

	public void Damage(float damage) {
		biomass = Mathf.Max(biomass - damage, 0);
		if (biomass <= 0) {
			onDeath();
		}
		UpdateStats();
	}

	public void Heal(float heals) {
		biomass = Mathf.Min(biomass + heals, BIOMASS_MAX);
		UpdateStats();
	}

	public SlimeController Divide(Vector2 dir) {
		if (biomass >= DIVISION_BIOMASS_REQUIRED) {
			if (dir.sqrMagnitude > 1) {
				dir.Normalize();
			}
			SlimeController controller = Instantiate(manager.slimePrefab, manager.transform);
			// The child takes a third and the parent keeps two thirds, so biomass is about
			// conserved: 60 becomes 20 and 40.
			controller.biomass = biomass * DIVISION_FACTOR;
			biomass *= 0.6666666f;
			controller.UpdateStats();
			UpdateStats();
			Rigidbody2D b = controller.GetComponent<Rigidbody2D>();
			// Places the child along dir, spaced from the parent by the collider radius times the
			// two slimes' summed sizes.
			b.position = body.position + dir * collider.radius * (SizeStat + controller.SizeStat);
			return controller;
		}
		return null;
	}

	public virtual void UpdateStats() {
		SizeStat = CalculateSize(biomass);
		AttackStat = CalculateAttack(biomass);
		AttackSpeedStat = CalculateAttackSpeed(biomass);
		MoveSpeedStat = CalculateMoveSpeed(biomass);
		// A slime just created by Instantiate in Divide has not run Start yet, so body can still
		// be null here.
		if (body != null) {
			body.mass = biomass / 4f;
		}
	}

	/// <summary>
	/// Grows with the square root of biomass: 50 gives about 0.83 and 72 gives 1.
	/// </summary>
	public static float CalculateSize(float biom) {
		return Mathf.Sqrt(biom / 50f) / 1.2f;
	}

	/// <summary>
	/// The bounds are passed high-then-low, so attack speed and move speed fall as biomass rises:
	/// 10 biomass gives 1 and 15, while 300 gives 0.2 and 3.
	/// </summary>
	public static float CalculateAttackSpeed(float biom) {
		return calcPointSlopeTotal(biom, BIOMASS_MIN, BIOMASS_MAX, ATTACKSPEED_MAX, ATTACKSPEED_MIN);
	}

	public static float CalculateAttack(float biom) {
		return calcPointSlopeTotal(biom, BIOMASS_MIN, BIOMASS_MAX, ATTACK_MIN, ATTACK_MAX);
	}

	public static float CalculateMoveSpeed(float biom) {
		return calcPointSlopeTotal(biom, BIOMASS_MIN, BIOMASS_MAX, MOVESPEED_MAX, MOVESPEED_MIN);
	}

	public static float pointSlope(float x1, float x2, float y1, float y2) {
		return (y2 - y1) / (x2 - x1);
	}

	/// <summary>
	/// Evaluates the straight line through (x1, y1) and (x2, y2) at x, with no clamping;
	/// CalculateAttack(155) uses slope 90/290 and gives about 55.
	/// </summary>
	public static float calcPointSlopeTotal(float x, float x1, float x2, float y1, float y2) {
		float m = pointSlope(x1, x2, y1, y2);
		float b = y1 - m * x1;
		return m * x + b;
	}

}
