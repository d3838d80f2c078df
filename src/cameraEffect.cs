/*
 * Every second, picks a random target with x drawn from the range 2 to -2 and y from 0.5 to 0.
 * Update then issues an iTween move toward that target each frame.
 */
using UnityEngine;

public partial class cameraEffect: MonoBehaviour {

	public float randNumX;
	public float randNumY;
	// Use this for initialization
	void Start () {
		InvokeRepeating ("setPos",1f,1f);

	}
	void setPos(){
		randNumX = Random.Range (2f, -2f);
		randNumY = Random.Range (0.5f, 0);
		newPos = new Vector3 (randNumX, randNumY, 0);
	}
	void Update(){
		iTween.MoveTo (this.gameObject, iTween.Hash ("position", new Vector3(randNumX,randNumY,0),
			"speed", 2, "easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong));
	}
}
