/*
 * On contact with an object tagged Player or OpponentCar, hands this object over to physics by
 * clearing isKinematic, then destroys it four seconds later.
 */
using UnityEngine;

public class ActivateRigidBody : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void OnCollisionEnter (Collision col) {
		if(col.transform.tag == "Player"  || col.transform.tag == "OpponentCar" )
		{
			transform.GetComponent<Rigidbody>().isKinematic = false;	
			Invoke("DestroyThis",4);
		}
	}

	void DestroyThis()
	{
		Destroy(this.gameObject);
	}
}
