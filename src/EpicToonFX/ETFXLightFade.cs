/*
 * Fades the Light on this object to zero over life seconds. If killAfterLife is set, it then
 * removes the Light component. If no Light is found at start, it prints a message.
 */
using UnityEngine;

namespace EpicToonFX {
	public class ETFXLightFade : MonoBehaviour {
		Light li;
		float initIntensity;

		[Header("Seconds to dim the light")]
		public float life = 0.2f;
		public bool killAfterLife = true;

		void Start () {
			if(gameObject.GetComponent<Light>()) {
				li = gameObject.GetComponent<Light>();
				initIntensity = li.intensity;
			} else {
				print("No light object found on " + gameObject.name);
			}
		}

		void Update () {
			if(gameObject.GetComponent<Light>()) {
				// The light loses initIntensity/life per second, so intensity 2 with life 0.2
				// drops 10 per second and reaches 0 after 0.2 seconds.
				li.intensity -= initIntensity * (Time.deltaTime / life);
				if(killAfterLife == true && li.intensity <= 0)
					Destroy(gameObject.GetComponent<Light> ());
			}
		}
	}
}
