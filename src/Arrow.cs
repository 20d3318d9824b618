/*
 * Destroys an arrow 0.05 seconds after its first collision, unless the object's name is one of the
 * five listed names, in which case it stays in the scene.
 */
using UnityEngine;

public class Arrow : MonoBehaviour {

	public void OnCollisionEnter (Collision collision) {
		if ( ! ((gameObject.name).Equals ("DivineArrow")
			     || (gameObject.name).Equals ("ArcaneArrow")
		        || (gameObject.name).Equals ("CrossBowArrow")
		        || (gameObject.name).Equals ("DualCrossBowArrow1")
		        || (gameObject.name).Equals ("DualCrossBowArrow2"))) {
			Invoke("DestroyArrow", 0.05f);
		}
	}

	private void DestroyArrow() {
		Destroy (gameObject);
	} //end of DestroyArrow()
}
