/*
 * Shows a floating biomass number over each slime. It subscribes to the manager's add and remove
 * events to keep one Text per slime, keyed by the slime object's instance ID, and each late update
 * moves every label to its slime's screen position.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BiomassDisplayScript : MonoBehaviour
{
	public SlimeManager manager;
	public Text textPrefab;

	Dictionary<int, Text> texts;
    
    // Start is called before the first frame update
    void Awake()
    {
        texts = new Dictionary<int, Text>();
        // manager must be assigned before Awake runs, or these subscriptions throw.
        manager.SlimeAdded += OnSlimeAdd;
        manager.SlimeRemoved += OnSlimeRemove;
    }

    // Update is called once per frame
    void LateUpdate()
    {
    	foreach (var pair in texts) {
			int id = pair.Key;
			Text text = pair.Value;
    		RectTransform textRect = text.GetComponent<RectTransform>();
    		SlimeController slime = manager.GetSlime(id);

    		// A label whose ID no longer maps to a slime keeps its last position and value.
    		if (slime != null) {
    			textRect.position = Camera.main.WorldToScreenPoint(slime.transform.position);
    			text.text = Mathf.Round(slime.biomass).ToString();
    		}
    	}
    }

    public void OnSlimeAdd(SlimeController slime) {
    	int id = slime.gameObject.GetInstanceID();

    	Text txt = Instantiate(textPrefab, gameObject.transform);

    	if (!texts.ContainsKey(id)) {
    		texts.Add(id, txt);
    	}
    }

    public void OnSlimeRemove(SlimeController slime) {
    	int id = slime.gameObject.GetInstanceID();

    	if (texts.ContainsKey(id)) {
    		Text txt = texts[id];
    		texts.Remove(id);
    		Destroy(txt.gameObject);
    	}
    }
}
