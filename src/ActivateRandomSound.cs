/*
 * On start, activates AudioSources[0] or AudioSources[1] with equal odds, since randomNumber holds
 * eight of each index.
 */
using UnityEngine;

public class ActivateRandomSound : MonoBehaviour {

	[SerializeField]
	private GameObject[] AudioSources;

	int[] randomNumber = new []{1,0,1,0,1,0,1,0,1,0,1,0,1,0,1,0};
	void Awake ()
	{

	}
	void Start () {
		
		AudioSources [randomNumber[Random.Range(0,randomNumber.Length)]].SetActive (true);
	}
	
	

}
