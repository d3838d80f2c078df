using UnityEngine;

/// <summary>
/// Garage camera: keeps distance behind and height above the target (the stand the shown car sits
/// on), turned around it by rotationOffSet, and looks at it.
/// </summary>
public class CameraSmoothFollowWithRotation : MonoBehaviour
{
	public static CameraSmoothFollowWithRotation Instance;

	public Transform target;
	public float distance = 6.5f;
	public float height = 1.5f;
	public Vector3 rotationOffSet;

	void Awake()
	{
		Instance = this;
	}

	void LateUpdate()
	{
		Vector3 wantedPosition = target.position + Quaternion.Euler(target.eulerAngles + rotationOffSet) * new Vector3(0f, height, -distance);
		transform.position = Vector3.Lerp(transform.position, wantedPosition, 5f * Time.deltaTime);
		transform.LookAt(target);
	}

	/// <summary>
	/// Frames the part that the open design page changes.
	/// </summary>
	public void adjustCamera()
	{
		switch (carSelectionHandler.mee.cameraViewType)
		{
		case "color":
			rotationOffSet = new Vector3(0f, 135f, 0f);
			height = 2f;
			break;
		case "spoiler":
			rotationOffSet = Vector3.zero;
			height = 2.5f;
			break;
		case "wrap":
			rotationOffSet = new Vector3(0f, 270f, 0f);
			height = 1.5f;
			break;
		default:
			// "rim" and "tyre": low, beside the wheels.
			rotationOffSet = new Vector3(0f, 60f, 0f);
			height = 0.5f;
			break;
		}
	}
}
