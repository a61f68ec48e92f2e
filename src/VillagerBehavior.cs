/*
 * Drives a melee villager that locks onto the nearest player or slime within aggro range and
 * chases it. Once something is in its forward ray, it swings a short-lived slash. EnemyDo only
 * sets movement and facing; the inherited Update applies them.
 */
using UnityEngine;

public class VillagerBehavior : EnemyBehavior {

	/// <summary>
	/// The prefab the villager should use for its attack. The villager will instantiate this prefab
	/// when conditions dictate it should attack.
	/// </summary>
	public GameObject slash;

	/// <summary>
	/// The current target of the villager. May be null.
	/// </summary>
	private GameObject target;

	public override void Start() {
		base.Start();
		// Set after base.Start so it replaces the inherited value of 5.
		attackDistance = 4;
	}

	public override void Update() {
		base.Update();
	}

	public override void EnemyDo() {
		base.EnemyDo();
		if (target != null && !InRange(transform.position, target.transform.position, aggroDistance)) {
			target = null;
		}
		if (target == null) {
			GameObject tank = FindClosestTarget();
			if (tank != null && InRange(transform.position, tank.transform.position, aggroDistance)) {
				target = tank;
			} else {
				movement = Vector2.zero;
			}
		} else {
			Vector3 direction = target.transform.position - transform.position;
			if (SlimeInLineOfSight()) {
				LookTo(direction);
				movement = Vector2.zero;
				// With the default attackSpeed of 0.25, the cooldown between swings is 4 seconds.
				if (elapsedAttackTime > 1 / attackSpeed) {
					Attack(direction);
					elapsedAttackTime = 0;
				}
			} else {
				// The villager chases only once the cooldown has passed; before that it turns in
				// place toward the target.
				if (elapsedAttackTime > 1 / attackSpeed) {
					movement = direction.normalized;
				} else {
					LookTo(direction);
					movement = Vector2.zero;
				}
			}
		}
	}

	public override void Attack(Vector2 direction) {
		base.Attack(direction);
		if (direction.sqrMagnitude != 1) {
			direction.Normalize();
		}
		// Unlike the slime slap, the offset is a fixed 3 units regardless of scale. The slash
		// lasts 0.1 seconds and holds this villager, so a hit reads its attack.
		float offsetFactor = 3.0f;
		GameObject attack = Instantiate(slash);
		Vector2 offset = direction * offsetFactor;
		attack.transform.position = transform.position + new Vector3(offset.x, offset.y, 0);
		attack.transform.rotation = Quaternion.Euler(0, 0, (Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg - 90f));
		attack.transform.localScale = transform.localScale;
		EnemySlashBehavior behavior = attack.GetComponent<EnemySlashBehavior>();
		behavior.enemy = this;
		Destroy(attack, 0.1f);
	}

}
