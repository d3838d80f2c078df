// Stand-in for Unity Standard Assets' UnityStandardAssets.Utility waypoint route: WaypointCircuit and WaypointProgressTracker.
using UnityEngine;

namespace UnityStandardAssets.Utility
{
	public class WaypointCircuit : MonoBehaviour { }

	public class WaypointProgressTracker : MonoBehaviour
	{
		public WaypointCircuit circuit;
	}
}
