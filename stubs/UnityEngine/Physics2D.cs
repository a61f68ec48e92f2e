// Stand-in for the Unity engine, not the engine: plain 2D physics with circles only, no collision response,
// with only the members that the game's scripts and the example call.
using System.Linq;

namespace UnityEngine {

	/// <summary>
	/// Its position and rotation are its transform's; moves are made at once.
	/// </summary>
	public class Rigidbody2D : Component {

		public float mass = 1;

		public Vector2 position {
			get => transform.position;
			set => transform.position = new Vector3(value.x, value.y, transform.position.z);
		}

		public float rotation {
			get => transform.rotation.angle;
			set => transform.rotation = Quaternion.Euler(0, 0, value);
		}

		public void MovePosition(Vector2 p) {
			position = p;
		}

		public void MoveRotation(float angle) {
			rotation = angle;
		}
	}

	public class Collider2D : Component {

		public bool isTrigger;
	}

	public class CircleCollider2D : Collider2D {

		public float radius = 0.5f;

		internal float WorldRadius => radius * transform.localScale.x;
	}

	public struct RaycastHit2D {

		public Collider2D collider;
	}

	public static class Physics2D {

		/// <summary>
		/// The nearest circle on a layer of the mask that the ray meets within the distance; a ray that
		/// starts inside a circle meets it at once.
		/// </summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) {
			RaycastHit2D hit = new RaycastHit2D();
			float nearest = float.PositiveInfinity;
			Vector2 d = direction.normalized;
			foreach (CircleCollider2D c in Object.FindObjectsOfType<CircleCollider2D>().Where(c => (layerMask & 1 << c.gameObject.layer) != 0)) {
				Vector2 to = (Vector2)c.transform.position - origin;
				float r = c.WorldRadius, along = to.x * d.x + to.y * d.y, miss = to.sqrMagnitude - along * along;
				if (miss > r * r) {
					continue;
				}
				float enter = to.sqrMagnitude <= r * r ? 0 : along - Mathf.Sqrt(r * r - miss);
				if (enter >= 0 && enter <= distance && enter < nearest) {
					nearest = enter;
					hit.collider = c;
				}
			}
			return hit;
		}
	}
}
