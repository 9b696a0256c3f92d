/*
 * Moves a UI Slider back and forth between its ends and grades a tap or Space press by the zone
 * its value is in. Update steps the value and, while canRegisterScore is set, calls
 * EvaluateCurrentPos. A green hit stops Update and asks whichever minigame singleton exists to
 * unlock its next slider.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Attached with GameObject.
/// </summary>

public class AutoSliders : MonoBehaviour {

	private Slider mySlider;
	private float t;
	public float duration = 5;
	public Vector2 greenZoneLimits, orangeZoneLimits, redZoneLimits;

	public enum AllDirections{
		Forward,
		Backward
	}

	private AllDirections curDirection;
	public bool canRegisterScore;
	private bool scoreRegistered;

	// Use this for initialization
	void Start () {
		mySlider = GetComponent<Slider>();
		curDirection = AllDirections.Forward;
	}
	
	// Update is called once per frame
	void Update () {
		if(scoreRegistered == true)
			return;

		// Exact equality holds because Lerp clamps t, so an overshoot lands exactly on an end.
		if(mySlider.value == mySlider.maxValue)
			curDirection = AllDirections.Backward;
		else if(mySlider.value == mySlider.minValue)
			curDirection = AllDirections.Forward;

		if(curDirection == AllDirections.Forward){
			// Each sweep from end to end takes duration seconds.
			t += Time.deltaTime / duration;
			mySlider.value = Mathf.Lerp(0,mySlider.maxValue,t);
		}else{
			t -= Time.deltaTime / duration;
			mySlider.value = Mathf.Lerp(0,mySlider.maxValue,t);
		}


		//On touch?
		if(Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(0)){
			if(canRegisterScore == true){
				EvaluateCurrentPos();
			}
		}
	}

	public void EvaluateCurrentPos(){
		// Green is tested first, so it wins where ranges overlap, and only green advances the
		// game.
		if(mySlider.value >=greenZoneLimits.x && mySlider.value <= greenZoneLimits.y){
			print("Green zone!!!");

			scoreRegistered = true;

			//Next slider, if available...
			if (DigADrain.instance != null)
				DigADrain.instance.UnlockNextSlider();

			if (UnplugAll.instance != null)
				UnplugAll.instance.UnlockNextSlider();			

			if (UnclogPipes.instance != null)
				UnclogPipes.instance.UnlockNextSlider();

			if (DigADrainRoom7.instance != null)
				DigADrainRoom7.instance.UnlockNextSlider();

			canRegisterScore = false;
		}
		else if (mySlider.value >= orangeZoneLimits.x && mySlider.value <= orangeZoneLimits.y )
			print("Orange zone!!!");
		else if (mySlider.value >= redZoneLimits.x && mySlider.value <= redZoneLimits.y )
			print("Red zone!!!");
	}
}
