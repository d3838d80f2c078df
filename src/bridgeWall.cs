/*
 * When an object tagged Player hits it, the wall becomes non-kinematic so physics moves it, and it
 * destroys itself five seconds later.
 */
using UnityEngine;

public class bridgeWall : MonoBehaviour {

	void Start () {
	
	}

	void OnCollisionEnter(Collision coll)
	{
		print ("================= : "+ coll.gameObject.tag);
		if (coll.gameObject.tag == "Player") {
			print ("================= : "+ coll.gameObject.name);
			transform.GetComponent<Rigidbody> ().isKinematic = false;
			Invoke ("DestroyNow", 5f);
				}
	}

	void DestroyNow()
	{
		Destroy (gameObject);
	}
}
