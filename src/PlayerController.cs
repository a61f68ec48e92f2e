using UnityEngine;

/// <summary>
/// The class that represents the matriarch.
/// </summary>
public class PlayerController : SlimeController {

	/// <summary>
	/// Calls the SlimeController version Start method.
	/// </summary>
	public override void Start() {
		base.Start();
	}

	// Update is called once per frame
	public override void Update() {
		movement = new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));
		Vector2 mousePosition = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		Vector2 screenSizeHalf = new Vector2(Screen.width, Screen.height) / 2f;
		// Aim is measured in pixels from the screen centre, not from the slime's screen position.
		Vector2 dir = mousePosition - screenSizeHalf;
		if (Input.GetMouseButton(0) && attackElapsed > 1 / AttackSpeedStat) {
			attackElapsed = 0;
			SlimeAttack(dir);
		}
		if (Input.GetMouseButtonDown(1)) {
			SlimeConsolidate(dir);
		}
		if (Input.GetKeyDown(KeyCode.Q)) {
			if (biomass >= SlimeController.DIVISION_BIOMASS_REQUIRED) {
				Divide(dir);
			}
		}
		// base.Update consumes movement and resets it, so it must run after input is read.
		base.Update();
	}

	private void LateUpdate() {
	}

}
