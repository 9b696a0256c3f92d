/*
 * Runs a pipe-laying minigame as a scene-wide singleton. Each green slider hit calls
 * UnlockNextSlider, which shows the next pipe, hides its cross and enables the following slider.
 * After the last pipe it logs an analytics event, saves completion, shows the next story, makes
 * the toilet button unlockable in Scene4Flow and unloads the DigADrain scene.
 */
using UnityEngine;
using Prime31;

/// <summary>
/// Attached with GameObject.
/// </summary>

public class DigADrain : MonoBehaviour {
	public static DigADrain instance;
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
		// The guard keeps pipeCounter at most pipes.Length, so index pipeCounter - 1 stays in
		// range. pipes, cross and autoSliders share one index.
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
			FacebookCombo.logEvent("task09_04", null);
			print("deleting key");
			SaveData.instance.SetInt(variableToSave, 1);
			SaveData.instance.SetInt("StartedDigADrain", 0);
			UIManager.instance.mainPanel.SetActive(false);
			GameManager.instance.GetComponent<Scene4Flow>().ShowStory3();
			SaveData.instance.SetInt(variableToSave,1);
			PlayerPrefs.Save();
		
			GameManager.instance.GetComponent<Scene4Flow>().toilet.isEligibleToUnlock = 1;
			GameManager.instance.GetComponent<Scene4Flow>().toilet.isEligibleForUnlocking = true;
			GameManager.instance.GetComponent<Scene4Flow>().toilet.GetComponent<UnityEngine.UI.Image>().enabled = true;
			GameManager.instance.GetComponent<Scene4Flow>().toilet.GetComponent<UnityEngine.UI.Button>().interactable = true;

			//Unload scene...
			UnityEngine.SceneManagement.SceneManager.UnloadSceneAsync("DigADrain");
		}
	}

}
