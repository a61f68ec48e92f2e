using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Health is tracked here, separate from the base item health, and spills into it once it runs out.
/// </summary>
public class EnemyBehavior : ItemBehavior {

	/// <summary>
	/// The maximum possible health of the enemy. Used to initialize health upon call to Start.
	/// </summary>
	public float maxHealth = 50;
	
	/// <summary>
	/// The current enemy health.
	/// </summary>
	public float health;

	/// <summary>
	/// The damage stat of the enemy. Should be subtracted from biomass when making an attack.
	/// </summary>
	public float attack = 10f;

	/// <summary>
	/// The time required between attacks.
	/// </summary>
	public float attackSpeed = 0.25f;

	/// <summary>
	/// The maximum travel speed of the enemy.
	/// </summary>
	public float moveSpeed = 5f;

	/// <summary>
	/// This value is initialized when the Start method is called, but first adjusted
	/// to the inverse of attackSpeed.
	/// </summary>
	protected float elapsedAttackTime;

	/// <summary>
	/// How close a slime must be to the enemy for it to seek an attack.
	/// </summary>
	public float aggroDistance = 20f;

	/// <summary>
	/// How close a slime must be to the enemy for it to attack.
	/// </summary>
	public float attackDistance = 5f;

	/// <summary>
	/// The current movement of the enemy. Reset to zero after every update.
	/// </summary>
	public Vector2 movement;

	/// <summary>
	/// The cached animator component attached to the enemy.
	/// </summary>
	private Animator animator;

	/// <summary>
	/// The cached 2d physics body component attached to the enemy.
	/// </summary>
	private Rigidbody2D body;

	public override void Start() {
		base.Start();
		health = maxHealth;
		nutritionFactor = 0.33333333f;
		// Counts a full cooldown as already passed, so the first attack needs no wait. With
		// attackSpeed 0.25 that is 4 seconds.
		elapsedAttackTime = 1f / attackSpeed;
		body = GetComponent<Rigidbody2D>();
		animator = GetComponent<Animator>();
	}

	public override void Update() {
		base.Update();
		elapsedAttackTime += Time.deltaTime;
		if (itemEnabled) {
			EnemyDo();
			if (movement.sqrMagnitude > 0) {
				LookTo(movement);
				body.MovePosition(body.position + movement * moveSpeed * Time.deltaTime);
			}
		}
		// Cleared every frame, enabled or not, so EnemyDo must set movement each frame or the
		// enemy stops.
		movement = Vector2.zero;
	}

	/// <summary>
	/// Called in the Update method by default. Describes the logic of the enemy.
	/// </summary>
	public virtual void EnemyDo() {
	}

	/// <summary>
	/// Causes the enemy to look towards the position hinted at.
	/// Roughly lerps the value of the body's rotation towards the angle described in the hint. Not a smooth lerp.
	/// </summary>
	/// <param name="pos">The position to look towards.</param>
	public void LookTo(Vector3 pos) {
		// Atan2 measures from +x while the enemy faces along transform.up, hence the 90 degree
		// shift. Each call turns halfway, so turning speed depends on frame rate.
		float angle = Mathf.Rad2Deg * Mathf.Atan2(pos.y, pos.x) - 90;
		body.MoveRotation(Mathf.LerpAngle(body.rotation, angle, 0.5f));
	}

	/// <summary>
	/// Should be called from the Update method if a condition deemed suficient to enter an attack state is met.
	/// </summary>
	/// <param name="direction">The direction in which the attack should be made (as a Vector).</param>
	public virtual void Attack(Vector2 direction) {
	}

	/// <summary>
	/// Attempts to find the closest target. The closest target by default is the player, if possible, and any
	/// slimes that may be close to the enemy.
	/// </summary>
	/// <returns>The closest target. Null if there is no valid target.</returns>
	public GameObject FindClosestTarget() {
		GameObject target = GameObject.FindGameObjectWithTag("Player");
		float currentDistance = float.PositiveInfinity;
		// The player, if present, is the starting pick whatever its range. A slime replaces it
		// only when strictly closer. Squared distances order the same as distances.
		if (target != null) {
			currentDistance = (target.transform.position - transform.position).sqrMagnitude;
		}
		foreach (GameObject e in GameObject.FindGameObjectsWithTag("Slime")) {
			float tempDistance = (e.transform.position - transform.position).sqrMagnitude;
			if (tempDistance < currentDistance) {
				target = e;
				currentDistance = tempDistance;
			}
		}
		return target;
	}

	/// <summary>
	/// Obtains a list of all valid targets in range. Targets consist of slimes (and any possible derived types) and the player.
	/// In order to be a valid target, all the potential targets must be within aggro range.
	/// </summary>
	/// <returns>The list of valid targets.</returns>
	public virtual List<GameObject> GetCandidateTargets() {
		List<GameObject> candidates = new List<GameObject>();
		foreach (GameObject p in GameObject.FindGameObjectsWithTag("Slime")) {
			if (p.GetComponent<SlimeController>() != null && InRange(transform.position, p.transform.position, aggroDistance)) {
				candidates.Add(p);
			}
		}
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		if (player != null && InRange(transform.position, player.transform.position, aggroDistance)) {
			candidates.Add(player);
		}
		return candidates;
	}

	public override void Damage(float amount) {
		// Equal damage also kills, since only health strictly above the amount survives. The
		// overflow goes to item health: health 5 hit for 20 passes 15 on. Once health is 0, every
		// later hit passes in full until base Damage destroys the object.
		if (health > amount) {
			health -= amount;
			animator.SetTrigger("Damaged");
		} else {
			float amountToPass = amount - health;
			itemEnabled = false;
			// The Dead trigger fires only once, because health is zeroed and later hits skip this
			// branch.
			if (health > 0) {
				animator.SetTrigger("Dead");
				health = 0;
			}
			base.Damage(amountToPass);
		}
	}

	/// <summary>
	/// Sends a raycast to attempt to find if there is anything between the enemy and the slime in front of it.
	/// The maximum distance between the enemy and it's "target" for a ray to be cast is attackDistance.
	/// </summary>
	/// <returns>If there is a slime in line of sight and in range to attack.</returns>
	public bool SlimeInLineOfSight() {
		// Only colliders on layer 9 count. The ray follows the enemy's facing, not the direction
		// to any target.
		int mask = 1 << 9;
		RaycastHit2D inLineOfSight = Physics2D.Raycast(body.position, transform.up, attackDistance, mask);
		return inLineOfSight.collider != null;
	}

	/// <summary>
	/// Returns if the distance between the two points is less than the given range.
	/// </summary>
	/// <param name="p1">The first point.</param>
	/// <param name="p2">The second point.</param>
	/// <param name="range">The maximum distance required to return true.</param>
	/// <returns>If the distance between the points is less than the given range.</returns>
	public static bool InRange(Vector3 p1, Vector3 p2, float range) {
		// The squared comparison avoids a square root. A point exactly at range counts as out.
		return (p2 - p1).sqrMagnitude < Mathf.Pow(range, 2);
	}

}
