using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Start and Update are empty, so this component has no effect at runtime.
/// </summary>
public class XmasDeals : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}
}
