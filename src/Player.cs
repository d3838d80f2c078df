/*
 * Racer name and waypoint progress; ToString gives index and name joined by "__", such as
 * "3__name".
 */
using UnityEngine;

public class Player{

	public string name { get; set; }
	public int activeWaypointIndex { get; set;}
	public float distanceToWaypoint { get; set; }
		
	public override string ToString ()
	{
		return activeWaypointIndex + "__" + name;
	}
}
