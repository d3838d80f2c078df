/*
 * Awake takes the car index from changeCarDesigns on a Player-tagged car, else from
 * changeCarDesigns_AI. It saves color_1[0] and color_1[1] as albedo and emission when no albedo
 * key exists for that index, then applies wraps for the player car.
 */
using UnityEngine;

public class SetCarDefaultColor : MonoBehaviour
{

    public Color[] color_1;
    public Color[] color_2;
    public Color[] color_3;
    public Color[] color_4;
    public Color[] color_5;
    public Color[] color_6;

    int carNum;

    void Awake()
    {
        if (tag == "Player")
        {
            carNum = transform.GetComponent<changeCarDesigns>().thisCarIndex;
        }
        else
        {
            carNum = transform.GetComponent<changeCarDesigns_AI>().thisCarIndex;
        }

        if (!PlayerPrefs.HasKey("AlbedoColor" + carNum))
        {
            RCC_PlayerPrefsX.SetColor("AlbedoColor" + carNum, color_1[0]);
            RCC_PlayerPrefsX.SetColor("EmissionColor" + carNum, color_1[1]);
        }

        if (tag == "Player")
        {
            GetComponent<changeCarDesigns>().assiginWraps();
        }
    }
}   
