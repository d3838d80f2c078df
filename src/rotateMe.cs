/*
 * Rotates by rotateThis degrees every frame, so speed follows frame rate.
 */
using UnityEngine;

public class rotateMe : MonoBehaviour
{
    public Vector3 rotateThis;
    void Start()
    {

    }

    void Update()
    {
        transform.Rotate(rotateThis);
    }
}
