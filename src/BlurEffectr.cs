using UnityEngine;

public class BlurEffectr : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

}
