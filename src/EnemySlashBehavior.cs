using UnityEngine;

public class EnemySlashBehavior : MonoBehaviour {

	/// <summary>
	/// Set externally when an enemy calls its Attack method by default.
	/// The enemy this attack comes from.
	/// </summary>
	public EnemyBehavior enemy;

	// Start is called before the first frame update
	private void Start() {
		
	}

	// Update is called once per frame
	private void Update() {
		
	}

	/// <summary>
	/// When the slash collides with any object, this method is called. If it is a slime, the slime's
	/// Damage method is called with a damage value equal to the source enemy's attack.
	/// </summary>
	/// <param name="collision">The collider the slash has collided with.</param>
	private void OnTriggerEnter2D(Collider2D collision) {
		GameObject hit = collision.gameObject;
		SlimeController controller = hit.GetComponent<SlimeController>();
		if (controller != null) {
			// Reads the enemy's attack at hit time, so enemy must be set before the slash first
			// touches anything. Colliders without a SlimeController are ignored.
			controller.Damage(enemy.attack);
		}
	}

}
