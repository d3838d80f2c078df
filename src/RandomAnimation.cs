/*
 * Loops without end: hides glowObject, waits a random whole 1 to 14 seconds, shows it for 3
 * seconds, then starts over.
 */
using UnityEngine;
using UnityEngine.UI;

public class RandomAnimation : MonoBehaviour
{
    public GameObject glowObject;

    void OnEnable()
    {
        glowObject.gameObject.SetActive(false);
    }
    void Start()
    {
        startAnim();
    }

    void startAnim()
    {
        glowObject.gameObject.SetActive(false);
        float randomTime = Random.Range(1, 15);
        Invoke("showAnim", randomTime);
    }

    void showAnim()
    {
        glowObject.gameObject.SetActive(true);
        Invoke("startAnim", 3);
    }

}
