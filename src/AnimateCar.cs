/*
 * On each enable, starts an endless ping-pong iTween move of the object's local y toward EndPos.
 */
using UnityEngine;

public class AnimateCar : MonoBehaviour {
	public float StartPos;
	
		public float EndPos;
		public float delayTime;
		public float time ;
	void OnEnable()
	{
	
		iTween.MoveTo(gameObject, iTween.Hash("y", EndPos, "time",time, "delay", delayTime, "islocal", true,"easetype", iTween.EaseType.easeInOutQuad,"looptype", iTween.LoopType.pingPong));
			
		}
}
