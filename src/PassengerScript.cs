using UnityEngine;

/// <summary>
/// On each passenger under a stop's "Characters": reaching the bus counts it aboard once for
/// FinalPositionScript, and it hides.
/// </summary>
public class PassengerScript : MonoBehaviour {
	bool isInTheBus;

	void OnTriggerEnter (Collider other) {
		if (other.tag.Equals ("Player") && !isInTheBus) {
			isInTheBus = true;
			FinalPositionScript.PassengerCount++;
			gameObject.SetActive (false);
		}
	}
}
