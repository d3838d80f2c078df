/*
 * Holds a car body's MeshRenderer and a color index, both assignable in the inspector.
 */
using UnityEngine;

public class GetCarBody : MonoBehaviour
{
	public MeshRenderer carBody;
	public int colorIndex;

}
