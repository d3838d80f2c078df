/*
 * Adds a private newPos vector to the partial cameraEffect class.
 */
using UnityEngine;

public partial class cameraEffect {
	Vector3 newPos;
}
