/*
 * Player-controlled slime. Each frame it reads the cursor in world space and maps Shift, Q, E and
 * F to moving, dividing, consolidating and attacking toward it.
 */
using UnityEngine;

public class SlimeUnitBehavior : SlimeController
{

    // Start is called before the first frame update
    public override void Start()
    {
        base.Start(); 

    }

    // Update is called once per frame
    public override void Update()
    {
    	Vector3 movementInput = Camera.main.ScreenToWorldPoint(Input.mousePosition);
    	movementInput = new Vector3(movementInput.x, movementInput.y, 0);
    	Vector3 mouseDirection = movementInput - transform.position;

    	// sqrMagnitude above 1 means the cursor is more than one unit away; a closer cursor leaves
    	// movement unchanged.
    	if (Input.GetKey(KeyCode.LeftShift) && mouseDirection.sqrMagnitude > 1) {
    		movement = mouseDirection;  
    	}

    	if (Input.GetKeyDown(KeyCode.Q) && biomass >= SlimeController.DIVISION_BIOMASS_REQUIRED) {
    		Divide(mouseDirection);
    	}

    	if (Input.GetKeyDown(KeyCode.E)) {
    		SlimeConsolidate(mouseDirection);
    	}

    	base.Update();

    	// The attack fires once attackElapsed exceeds 1/AttackSpeedStat (0.5 at a speed of 2),
    	// then attackElapsed resets.
    	if (Input.GetKey(KeyCode.F) && attackElapsed > 1 / AttackSpeedStat) {
    		attackElapsed = 0;
    		SlimeAttack(mouseDirection);
    	}
    }
}
