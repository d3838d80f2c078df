/*
 * On enable, runs a single animation mode. The modes are an endless pulse to 1.05 scale, an
 * endless sideways swing by MovementX, or, by default, hiding the object and giving it a one-shot
 * entrance after the delay.
 */
using UnityEngine;

public class animateUI : MonoBehaviour {

	public float time = 0.25f;
	public bool PositionX;
	public bool PositionY;
	public bool ScaleThis;
	public float delay;

	public float MoveFromX;
	public float MoveFromY;
	public float MovementX;
	public bool loop;
	public bool LoopMovenentX;
	[SerializeField]
	AudioSource audiosource;
	void OnEnable()
	{
		// Loop takes priority over LoopMovenentX. When both are false, the default entrance path
		// runs.
		if (loop) {
			iTween.ScaleTo (gameObject, iTween.Hash ("x",1.05f, "y", 1.05f, "time", time,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong));

		} else if (LoopMovenentX) {
			iTween.MoveTo (gameObject, iTween.Hash ("x",transform.position.x+MovementX,"time", time,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong));

		} else {
			Invoke ("AnimateMe", delay);
			// The scale is zeroed right after scheduling, so the object stays invisible until
			// AnimateMe restores the scale after the delay.
			transform.localScale = Vector3.zero;
		}
	}
	void AnimateMe()
	{
		transform.localScale = Vector3.one;
		// Only the first true flag among PositionX, PositionY and ScaleThis is used. If none is
		// true, the object simply pops to full scale.
		if (PositionX) {
			iTween.MoveFrom (transform.gameObject, iTween.Hash ("x",MoveFromX,"easetype",iTween.EaseType.linear,"time", time));

		} else if (PositionY) {
			iTween.MoveFrom (transform.gameObject, iTween.Hash ("Y",MoveFromY,"easetype",iTween.EaseType.linear,"time", time));

		}else if (ScaleThis) {
			iTween.ScaleFrom (transform.gameObject, iTween.Hash ("x",0.5f,"y",0.5f,"easetype",iTween.EaseType.easeOutBack,"time", time));
		}
		PlaySound ();
	}
	void PlaySound ()
	{
		// Plays only when both a source and a clip are assigned.
		if (audiosource && audiosource.clip) {
			audiosource.Play ();
		}
	}
}
