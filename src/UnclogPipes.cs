/*
 * Runs a pipe minigame as a scene-wide singleton advanced by UnlockNextSlider on each green slider
 * hit. The earned pipe shows, its cross hides and the next slider is enabled. After the last pipe
 * it logs an event, saves completion, clears StartedUnclogPipes, shows Scene4Flow's second story
 * and unloads the UnclogPipes scene.
 */
using UnityEngine;
using Prime31;

/// <summary>
/// Attached with GameObject.
/// </summary>

public class UnclogPipes : MonoBehaviour {
	public static UnclogPipes instance;
	public string variableToSave;
	public GameObject[] pipes;
	public AutoSliders[] autoSliders;
	public GameObject[] cross;
	int pipeCounter = 0;
	public GameObject tutorialMsg;


	// Use this for initialization
	void Awake () {
		instance = this;
	}

	void Start () {

	}

	// Update is called once per frame
	void Update () {
	
	}

	public void UnlockNextSlider(){
		if (pipeCounter < pipes.Length) {
			pipeCounter++;
		}

		tutorialMsg.SetActive (false);
		pipes[pipeCounter - 1].SetActive(true);
		cross[pipeCounter - 1].SetActive(false);

		if (pipeCounter < pipes.Length) {
			//Next slider...
			autoSliders[pipeCounter].gameObject.SetActive(true);
			autoSliders[pipeCounter].canRegisterScore = true;
		} else {
			FacebookCombo.logEvent("task01_04", null);
			SaveData.instance.SetInt("StartedUnclogPipes", 0);
			UIManager.instance.mainPanel.SetActive(false);
			SaveData.instance.SetInt(variableToSave,1);
			GameManager.instance.GetComponent<Scene4Flow>().ShowStory2();			
			PlayerPrefs.Save();
			//Unload scene...
			UnityEngine.SceneManagement.SceneManager.UnloadSceneAsync("UnclogPipes");
		}
	}

}
