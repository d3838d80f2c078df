/*
 * On each frame that the left mouse button is held, raises MouseMoved with the Mouse X and Mouse Y
 * axes, when there are listeners.
 */
using System;
using UnityEngine;

public class InputManager : MonoBehaviour
{
	public static event Action<float, float> MouseMoved;

	void Update()
	{
		if (Input.GetMouseButton(0) && MouseMoved != null)
		{
			MouseMoved(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"));
		}
	}
}
