using UnityEngine;
using Prime31;

/// <summary>
/// Attached with GameObject.
/// </summary>

public class UnplugAll : MonoBehaviour {
	public static UnplugAll instance;
	public string variableToSave;
	public GameObject[] wires;
	public AutoSliders[] autoSliders;
	int wireCounter = 0;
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
		if (wireCounter < wires.Length) {
			wireCounter++;
		}

		tutorialMsg.SetActive (false);
		// wires and autoSliders share one index: wire i goes with slider i.
		wires[wireCounter - 1].SetActive(false);

		if (wireCounter < wires.Length) {
			//Next slider...
			autoSliders[wireCounter].gameObject.SetActive(true);
			autoSliders[wireCounter].canRegisterScore = true;
		} else {
			FacebookCombo.logEvent("task01_03", null);
			SaveData.instance.SetInt(variableToSave, 1);
			SaveData.instance.SetInt("StartedUnplugDevices", 0);
			UIManager.instance.mainPanel.SetActive(false);
			GameManager.instance.GetComponent<Scene3Flow>().ShowStory2();			
			// Flushes saved progress before the scene unloads.
			PlayerPrefs.Save();
			//Unload scene...
			UnityEngine.SceneManagement.SceneManager.UnloadSceneAsync("UnplugDevices");
		}
	}

}
