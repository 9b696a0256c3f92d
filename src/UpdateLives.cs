using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Attached with game object with all lives...
/// </summary>
public class UpdateLives : MonoBehaviour {

	public GameObject[] lives;
	
	// Use this for initialization
	void OnEnable () {
		for(int i = 0; i < lives.Length; i++){
			// Animators are reset first so only one entry animates after this pass.
			lives[i].GetComponent<Animator>().enabled = false;
			lives[i].SetActive(true);
		}
		for(int i = 0; i < lives.Length; i++){
			if(i > GameConstants.lifes){
				lives[i].SetActive(false);
			}
			else{
				lives[i].SetActive(true);
				lives[i].GetComponent<Image>().color = Vector4.one;
				lives[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(0,3.2f);
			}

			if(i == GameConstants.lifes){
				lives[i].GetComponent<Animator>().enabled = true;
			}

		}
	}
	
	// Update is called once per frame
	void Update () {

	}
}
