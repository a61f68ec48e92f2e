/*
 * Follows the player with the main camera. The camera's orthographic size grows with the player's
 * biomass, and while Space is held the camera slides toward the mouse. Both run in LateUpdate,
 * after the player has moved for the frame, and both ease by a fixed fraction each frame instead
 * of snapping.
 */
using UnityEngine;

public class PlayerCameraController : MonoBehaviour {

	public static float MAX_CAM_DISP = 15f;
	public const float SIZE_MIN = 20f;
	public const float SIZE_MAX = 30f;

    public const float MAX_MOUSE_DISP_FACTOR = 0.8f;

    /// <summary>
	/// Cached main camera so we don't need to call Camera.main every update
	/// </summary>
    public Camera cam;

	private PlayerController player;

	// Start is called before the first frame update
	private void Start() {
        cam = Camera.main;
		player = GetComponent<PlayerController>();
	}

	// Update is called once per frame
	private void Update() {
	}

	private void LateUpdate() {
		// Maps biomass linearly onto SIZE_MIN..SIZE_MAX, so 10 gives 20 and 300 gives 30; biomass
		// outside that range extrapolates past those limits.
		float size = SlimeController.calcPointSlopeTotal(
            player.biomass,
            SlimeController.BIOMASS_MIN,
            SlimeController.BIOMASS_MAX,
            SIZE_MIN,
            SIZE_MAX
        );
		cam.orthographicSize = Mathf.Lerp(
			cam.orthographicSize,
			size,
			0.5f
		);

        Vector2 mousePos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        Vector2 screenSizeHalf = new Vector2(Screen.width, Screen.height) / 2;
        if (Input.GetKey(KeyCode.Space)) {
            screenSizeHalf = CalculateCameraDisplacement(
                mousePos,
                screenSizeHalf,
                MAX_MOUSE_DISP_FACTOR,
                MAX_CAM_DISP
                );
        } else {
            screenSizeHalf = Vector2.zero;
        }
        cam.transform.position = Vector3.Lerp(
			cam.transform.position,
			transform.position + new Vector3(screenSizeHalf.x, screenSizeHalf.y, cam.transform.position.z),
			0.25f
		);
	}

    /// <summary>
    /// The offset is the mouse's distance from screen center over the shorter half-side, capped at
    /// maxMouseDispFactor. On 1920x1080, a mouse at the right edge gives 960/540 = 1.78, which is
    /// capped to 0.8, so the camera shifts 12 units right.
    /// </summary>
    private Vector2 CalculateCameraDisplacement(Vector2 p1, Vector2 p2, float maxMouseDispFactor, float maxCamDisp) {
        Vector2 mouseDisp = p1 - p2;
        float actualMouseDisp = mouseDisp.magnitude / Mathf.Min(p2.x, p2.y);
        return mouseDisp.normalized * (Mathf.Min(actualMouseDisp, maxMouseDispFactor) * maxCamDisp);
    }

}
