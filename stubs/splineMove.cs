// Stand-in for the path mover SWS.splineMove of an asset package: the scripts only enable it.
using UnityEngine;

namespace SWS {
	public class splineMove : MonoBehaviour {
	}
}
