/*
 * Drives the end-of-game panel. Awake caches the title, body and button texts by child name and
 * hides the panel. SetVictory fills them in for a win or a loss and stores the outcome, and the
 * button handler uses that outcome to load the next scene or the main menu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameOverPanelBehavior : MonoBehaviour
{
	Text titleText;
    Text bodyText;
    Text buttonText;
    /// <summary>
    /// Stays null until SetVictory is called, so the button does nothing before the game ends.
    /// </summary>
    bool? victory;

    string[] protips = {
        "Not dying is a great strategy to winning.",
        "To not die, you should avoid taking damage.",
        "Protein is an important part of a balanced diet.",
        "Honestly, how did you even die? This game isn't even that hard!",
        "You can't lose if you don't play the game in the first place."
    };

    void Awake()
    {
        victory = null;

        titleText = transform.Find("Title").gameObject.GetComponent<Text>();
        bodyText = transform.Find("Body").gameObject.GetComponent<Text>();
        buttonText = transform.Find("Button").Find("Text").GetComponent<Text>();
        

        // The panel is hidden only after the lookups, which need Title, Body and Button/Text
        // children to exist.
        gameObject.SetActive(false);
    }

    public void SetVictory(bool won) {
        victory = won;

    	if (won) {
            //You won
            titleText.text = "You won!";
            bodyText.text = "This area has been purged of the evils of humanity thanks to you!\nNow you must continue your crusade into the next region of human oppression.";
            buttonText.text = "Onward!";
    	} else {
            //You lost
            titleText.text = "You lost...";
            bodyText.text =
                "Sadly, you were unable to put a stop to the growing threat of mankind. Without an intelligent nucleus to command them, the other slimes returned to their original, absentminded natures."
                + "\n\nProtip:\n" + protips[Random.Range(0, protips.Length)];
            buttonText.text = "Try again";
        }
    }

    public void NextSceneButton() {
        if (victory != null) {
            // The modulo wraps past the last build index back to 0; with 4 scenes, index 3 loads
            // scene 0.
            if (victory == true) {
                Debug.Log("Moving to next scene");

                //assumes that the game over tripped over the main endless stages
                SceneManager.LoadScene((SceneManager.GetActiveScene().buildIndex + 1) % SceneManager.sceneCountInBuildSettings);
            } else {
                Debug.Log("Returning to Main Menu");
                SceneManager.LoadScene(0); //Main Menu is scene 0
            }
        }
    }
}
