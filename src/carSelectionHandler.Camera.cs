/*
 * Adds a private serialized CameraResetOffset to carSelectionHandler, so it can be set from the
 * inspector.
 */
using UnityEngine;

public partial class carSelectionHandler {
	[SerializeField]
	private Vector3 CameraResetOffset;
}
