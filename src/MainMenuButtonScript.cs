/*
 * Main menu button handlers. Start loads the build index after the active one, wrapping to 0, the
 * instructions button flips the panel's active state, and exit quits.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuButtonScript : MonoBehaviour
{
	public GameObject instructionsPanel;

    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < SceneManager.sceneCount; i++) {
        	Debug.Log(i + " " + SceneManager.GetSceneByBuildIndex(i).name);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void StartGame() {
    	Debug.Log("Starting game " + gameObject.name + SceneManager.sceneCount);
    	SceneManager.LoadScene((SceneManager.GetActiveScene().buildIndex + 1) % SceneManager.sceneCountInBuildSettings);
    }

    public void ToggleInstructions() {
    	instructionsPanel.SetActive(!instructionsPanel.activeSelf);
    }

    public void ExitGame() {
    	Debug.Log("Exiting game");
    	// Application.Quit is ignored inside the Unity editor, so there only the log shows.
    	Application.Quit();
    }
}
