using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A racing car's timer, rank and progress along its route.
/// </summary>
public class CarDetails : MonoBehaviour {

	public bool CanRunTimer = true;
	public float MyTimeIs;
	public int MyRank_Number;
	public RCC_AIWaypointsContainer waypointsContainer;
	public Player progress = new Player ();

	/// <summary>
	/// A waypoint is passed once the car is beyond it on the way to the next one; the distance is
	/// then measured to the waypoint the car drives to.
	/// </summary>
	public void UpdateProgress () {
		List<Transform> w = waypointsContainer.waypoints;
		progress.name = name;
		int i = progress.activeWaypointIndex;
		while (i < w.Count - 1 && Vector3.Dot (transform.position - w [i].position, w [i + 1].position - w [i].position) > 0)
			i ++;
		progress.activeWaypointIndex = i;
		progress.distanceToWaypoint = Vector3.Distance (transform.position, w [i].position);
	}
}
