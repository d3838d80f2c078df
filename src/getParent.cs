using UnityEngine;

/// <summary>
/// On a car's child collider: the car it belongs to.
/// </summary>
public class getParent : MonoBehaviour {

	public GameObject myParent;
}
