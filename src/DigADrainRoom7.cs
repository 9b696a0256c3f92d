/*
 * Runs a pipe minigame as a scene-wide singleton that each green AutoSliders hit advances through
 * UnlockNextSlider. The earned pipe appears, its cross hides, and the next slider is enabled and
 * allowed to score. After the last pipe it logs an event, saves completion, clears the
 * StartedDigADrainRoom7 flag, shows Scene7Flow's story, makes digDrainPipes unlockable, shows its
 * unlock button and unloads its scene.
 */
using UnityEngine;
using Prime31;

/// <summary>
/// Attached with GameObject.
/// </summary>

public class DigADrainRoom7 : MonoBehaviour {
	public static DigADrainRoom7 instance;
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

		// pipeCounter now counts finished pipes, so while it is below pipes.Length it also indexes
		// the next slider. For example, with 3 pipes the first hit shows pipe 0 and enables slider
		// 1.
		if (pipeCounter < pipes.Length) {
			//Next slider...
			autoSliders[pipeCounter].gameObject.SetActive(true);
			autoSliders[pipeCounter].canRegisterScore = true;
		} else {
			FacebookCombo.logEvent("task09_07", null);
			print("deleting key");
			SaveData.instance.SetInt(variableToSave, 1);
			SaveData.instance.SetInt("StartedDigADrainRoom7", 0);
			UIManager.instance.mainPanel.SetActive(false);
			GameManager.instance.GetComponent<Scene7Flow>().ShowStory3();
			SaveData.instance.SetInt(variableToSave,1);
			PlayerPrefs.Save();

			GameManager.instance.GetComponent<Scene7Flow>().digDrainPipes.isEligibleToUnlock = 1;
			GameManager.instance.GetComponent<Scene7Flow>().digDrainPipes.isEligibleForUnlocking = true;
			GameManager.instance.GetComponent<Scene7Flow>().digDrainPipes.GetComponent<UnityEngine.UI.Image>().enabled = true;
			GameManager.instance.GetComponent<Scene7Flow>().digDrainPipes.GetComponent<UnityEngine.UI.Button>().interactable = true;
			GameManager.instance.GetComponent<Scene7Flow>().digDrainPipes.unlockButton.SetActive(true);
			//Unload scene...
			UnityEngine.SceneManagement.SceneManager.UnloadSceneAsync("DigADrainRoom7");
		}
	}

}
