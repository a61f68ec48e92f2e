/*
 * Keeps a registry of live slimes keyed by game object instance ID and raises SlimeAdded and
 * SlimeRemoved when entries change. Each frame it also checks for the end of the game. Once the
 * Player-tagged object is gone or no Enemy-tagged object remains, it shows the game-over panel
 * with that outcome and stops checking.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SlimeManager : MonoBehaviour
{
	public GameOverPanelBehavior gameOverPanel;
	GameObject player;

	Dictionary<int, SlimeController> slimes = new Dictionary<int, SlimeController>();

	public SlimeController slimePrefab;
	LinkedList<int> addList;
	LinkedList<int> removeList;

	public delegate void SlimeChanged(SlimeController change);

	bool ongoing = true;

    // Start is called before the first frame update
    void Awake()
    {
    }

    void Start()
    {
    	ongoing = true;

    	player = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
    	PerformGameConditionCalculations();
    }

    public SlimeController GetSlime(int id) {
    	SlimeController ans;
    	if (slimes.TryGetValue(id, out ans)) return ans;
    	return null;
    }

    public void AddSlime(SlimeController slime) {
    	int id = slime.gameObject.GetInstanceID();
    	if (!slimes.ContainsKey(id)) {
    		// Duplicate IDs are ignored, so SlimeAdded fires once per slime.
    		slimes[id] = slime;

    		if (SlimeAdded != null) SlimeAdded(slime);
    	}
    }

	public void RemoveSlime(SlimeController slime) {
		int id = slime.gameObject.GetInstanceID();
		SlimeController cont;
		// The entry is removed only when it holds this same controller, and only then does
		// SlimeRemoved fire.
		if (slimes.TryGetValue(id, out cont) && cont == slime) {
			slimes.Remove(id);
			if (SlimeRemoved != null) SlimeRemoved(slime);
		}
	}

	public event SlimeChanged SlimeAdded;

	public event SlimeChanged SlimeRemoved;

	void PerformGameConditionCalculations() {
		//if game isn't over, run condition checks
		if (ongoing) {
			bool? victory = CheckConditions();
			if (victory != null) {
				//display panel
				gameOverPanel.gameObject.SetActive(true);

				//game over if either player has no slimes left
				gameOverPanel.SetVictory((bool)victory);
				ongoing = false;
			}
		}
	}

	bool? CheckConditions() {
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");

		// Loss is tested first, so if the player and the last enemy vanish in the same frame, the
		// result is a loss.
		if (player == null) {
			return false;
		} else if (enemies.Length <= 0) {
			return true;
		} else {
			return null;
		}
	}
}
