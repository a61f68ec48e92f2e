/*
 * A slap hitbox belonging to a parent slime, with its colour set by its type. On contact, a Damage
 * slap hurts items and heals the parent, and a Consolidate slap moves biomass from another slime
 * into the parent.
 */
using UnityEngine;

public class SlimeSlapBehavior : MonoBehaviour
{
	public static Color DAMAGE_COLOR = Color.white;
	public static Color CONSOLIDATE_COLOR = Color.green;

	public SlimeController parent;
	public SlapType type;

    // Start is called before the first frame update
    void Start()
    {
        SpriteRenderer sprite = GetComponent<SpriteRenderer>();
        switch (type) {
        	case SlapType.Damage:
        		sprite.color = DAMAGE_COLOR;
        		break;
        	case SlapType.Consolidate:
        		sprite.color = CONSOLIDATE_COLOR;
        		break;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter2D(Collider2D collision) {
    	//include healing
    	if (collision.isTrigger) return;

    	// Trigger colliders were rejected above, so only solid colliders reach this point.
    	GameObject obj = collision.gameObject;

    	switch (type) {
    		case SlapType.Damage:
    			ItemBehavior item = obj.GetComponent<ItemBehavior>();
    			if (item != null) {
    				// Healing is capped by the item's remaining health before being scaled by
    				// nutritionFactor, and it is applied before the item takes damage.
    				parent.Heal(Mathf.Min(parent.AttackStat, item.itemHealth) * item.nutritionFactor);
    				item.Damage(parent.AttackStat);
    			}
    			break;
    		case SlapType.Consolidate:
    			SlimeUnitBehavior slime = obj.GetComponent<SlimeUnitBehavior>();
    			if (slime != null && slime != parent) {
    				// Say the target has 30, SLIME_CONSOLIDATION_DAMAGE is 20 and the parent has
    				// 10 left below BIOMASS_MAX: then 10 is moved, so the parent never exceeds the
    				// maximum.
    				float transferred = Mathf.Min(slime.biomass, SlimeController.SLIME_CONSOLIDATION_DAMAGE, SlimeController.BIOMASS_MAX - parent.biomass);
    				slime.Damage(transferred);
    				parent.Heal(transferred);
    			}
    			break;
    	}
    }

    public enum SlapType { Damage, Consolidate };
}
