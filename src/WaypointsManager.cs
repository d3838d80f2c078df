/*
 * Rebuilds the waypoint list every frame, in edit mode as well, from all descendant transforms in
 * hierarchy order, then draws blue gizmo lines joining consecutive waypoints.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]

public class WaypointsManager : MonoBehaviour {

	public static WaypointsManager instance;
	public List<Transform> waypoints = new List<Transform>();


	void Awake()
	{
		instance = this;
	}

	void Update () {
		ResetWaypoints ();
	}
	
	void ResetWaypoints(){
		waypoints.Clear ();
		Transform[] transforms = GetComponentsInChildren<Transform> ();
		foreach (Transform current in transforms) {
			// GetComponentsInChildren also returns this object's own transform and nested
			// grandchildren. Only the own transform is skipped.
			if (current != transform) {
				waypoints.Add (current);
			}
		}
	}

	void OnDrawGizmos(){
		Gizmos.color = Color.blue;
		for (int i = 0; i < waypoints.Count-1; i++) {
			Gizmos.DrawLine (waypoints [i].position, waypoints [i+1].position);
		}
	}

}//class
