/*
 * Spins the object every frame by rotateVector degrees per second on each axis, in local or world
 * space as rotateSpace selects. Scaling by deltaTime keeps the speed independent of frame rate.
 */
using UnityEngine;

namespace EpicToonFX {
	public class ETFXRotation : MonoBehaviour {
		public enum spaceEnum{
			Local,
			World
		}
		public spaceEnum rotateSpace;
		[Header("Rotate axises by degrees per second")]
		public Vector3 rotateVector = Vector3.zero;
		
		void Start () {
		}
		
		void Update () {
			if(rotateSpace==spaceEnum.Local){
				transform.Rotate (rotateVector * Time.deltaTime);
			}
			if(rotateSpace==spaceEnum.World){
				transform.Rotate (rotateVector * Time.deltaTime,Space.World);
			}
		}
	}
}
