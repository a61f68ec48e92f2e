using UnityEngine;

public class ItemBehavior : MonoBehaviour {

	/// <summary>
	/// Additional flag. Should be set to true in the derived type to allow flight for inherited easing purposes.
	/// </summary>
	public bool flying = false;

	/// <summary>
	/// Used to determine what fraction of a slime's worth of biomass this item should be worth.
	/// </summary>
	public float nutritionFactor;

	/// <summary>
	/// The maximum health of the item. Should never be used externally. Use a variable name such as maxHealth
	/// when initializing the value, typically in Start.
	/// </summary>
	public float maxItemHealth = 50f;

	/// <summary>
	/// The current health of the item. Initialized in the Start method,
	/// may be externally modified using the Damage method. Should never exceed
	/// the value of maxItemHealth and never be less than zero.
	/// </summary>
	public float itemHealth = 50f;

	/// <summary>
	/// When false, the item will halt all processing in its Update method.
	/// After no further processing should be done, this value should be
	/// set to false, and never reset.
	/// </summary>
	public bool itemEnabled = true;

	/// <summary>
	/// Initializes itemHealth to maxItemHealth.
	/// Should be called in practically all derived types.
	/// </summary>
	public virtual void Start() {
		// Overwrites any inspector value of itemHealth, so the starting value comes only from
		// maxItemHealth.
		itemHealth = maxItemHealth;
	}

	/// <summary>
	/// Called once per frame. Should be called by the derived type when it overrides this method.
	/// </summary>
	public virtual void Update() {
	}

	/// <summary>
	/// The method to use when attempting to damage the item.
	/// The item is destroyed once its health becomes zero or less.
	/// </summary>
	/// <param name="amount">The amount to decrement itemHealth by.</param>
	public virtual void Damage(float amount) {
		// Clamped so itemHealth never drops below zero. Destroy takes effect at the end of the
		// frame, so the object stays usable for the rest of this frame.
		itemHealth = Mathf.Max(itemHealth - amount, 0);
		if (itemHealth <= 0) {
			Destroy(gameObject);
		}
	}

}
