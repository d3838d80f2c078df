/*
 * Holds a public colorIndex and logs one line on Awake.
 */
using UnityEngine;

public class setCarSelectedColor : MonoBehaviour
{
    public int colorIndex;

    void Awake()
    {
        print("wwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwwww");
    }
}
