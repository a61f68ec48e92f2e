/*
 * Draws a slime's biomass as a rounded number and as a front bar that shrinks by the missing
 * fraction of BIOMASS_MAX. A null subject shows as 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class Healthbar : MonoBehaviour
{
	public SlimeController subject;

	RectTransform healthbar;
	Text healthLabel;

	RectTransform thisTransform;

    // Start is called before the first frame update
    void Start()
    {
    	thisTransform = gameObject.GetComponent<RectTransform>();
        healthbar = thisTransform.Find("HealthbarFront").GetComponent<RectTransform>();
        healthLabel = thisTransform.Find("HealthLabel").GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        float biomass = 0;
        if (subject != null) {
        	biomass = subject.biomass;
        }
        healthLabel.text = "" + Mathf.Round(biomass);

        float percent = biomass / SlimeController.BIOMASS_MAX;
        // With a 200-wide panel at 25% biomass, sizeDelta.x becomes -150, narrowing the front bar
        // by that amount.
        healthbar.sizeDelta = new Vector2(-thisTransform.rect.size.x * (1 - percent), healthbar.sizeDelta.y);
    }
}
