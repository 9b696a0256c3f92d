using Prime31.ZestKit;
using UnityEngine;
using UnityEngine.SceneManagement;

public class EventsUI : MonoBehaviour {

    public EventsUI() { }

	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// This only works when Events was loaded additively. Unity cannot unload the only loaded
    /// scene.
    /// </summary>
    public void Exit() {
        SceneManager.UnloadSceneAsync("Events");
    }
}
