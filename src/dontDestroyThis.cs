using UnityEngine;

public class dontDestroyThis : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Keeps this object alive across scene loads; a copy placed in a scene that is loaded
        // again gives a second instance.
        DontDestroyOnLoad(gameObject);
	}
}
