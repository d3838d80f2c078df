using UnityEngine;

public class CameraController : MonoBehaviour 
{
    [SerializeField]
    [Range( 0f, 1f )]
    private float _lerpRate;

    private float _xRotation;
    private float _yRotation;

    private void Rotate( float xMovement , float yMovement )
    {
        this._xRotation += xMovement;
        this._yRotation += yMovement;
    }

    void Start()
    {
        InputManager.MouseMoved += Rotate;
    }

    void Update()
    {
		// Input applies only while the pitch is 50 to 80 degrees; outside that, the pitch is
		// pushed back just inside.
		if(transform.eulerAngles.x>=50)
		{
			if(transform.eulerAngles.x<=80)
			{
				transform.eulerAngles += new Vector3( -this._yRotation , this._xRotation , 0 );
				this._yRotation = Mathf.Lerp( this._yRotation , 0 , this._lerpRate );
			}
		}
        // Pending input decays each frame after it is applied, so the view coasts to a stop; a
        // rate of 1 stops it at once.
        this._xRotation = Mathf.Lerp( this._xRotation , 0 , this._lerpRate );
		if (transform.eulerAngles.x > 80)
		{
			transform.eulerAngles=new Vector3(79.9f,transform.eulerAngles.y,transform.eulerAngles.z);
		}
		if (transform.eulerAngles.x < 50)
		{
			transform.eulerAngles=new Vector3(50.1f,transform.eulerAngles.y,transform.eulerAngles.z);
		}
    }
    void OnDestroy()
    {
        // Removes the handler so the static event stops calling this camera.
        InputManager.MouseMoved -= Rotate;
    }
}
