/*
 * On Awake, turns off this object's MeshRenderer and, if HideGameObject is set, deactivates the
 * object.
 */
using UnityEngine;

public class HideMesh : MonoBehaviour {

	public bool HideGameObject;

	void Awake (){

		transform.GetComponent<MeshRenderer>().enabled = false;

		if (HideGameObject) {
			transform.gameObject.SetActive (false);
		}
	}
}
