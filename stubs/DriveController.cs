// Stand-in for the bus's drive controller, vehicle physics from outside these scripts: it only
// reports its Rigidbody's speed every frame under the keys that GameplayScript shows.
using UnityEngine;

public class DriveController : MonoBehaviour {
	void Update () {
		float metresPerSecond = GetComponent<Rigidbody> ().velocity.magnitude;
		PlayerPrefs.SetFloat ("BusSpeedInKPH", metresPerSecond * 3.6f);
		PlayerPrefs.SetFloat ("BusSpeedInMPH", metresPerSecond * 2.23694f);
	}
}
