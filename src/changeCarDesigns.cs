/*
 * Restores and switches one car's saved look: on Awake it shows the saved spoiler and wheel model,
 * then puts on the saved wrap. Spoiler and wheel keys use thisCarIndex - 1, while wrap and color
 * keys use thisCarIndex itself, so car 1 reads "selectedCarWheel_0" but "CarWrapTexture1". The
 * four wheel holders share one child layout, so a single index selects the same model at every
 * corner. Switching either part always hides every option first and then shows the chosen child.
 */
using UnityEngine;

public class changeCarDesigns : MonoBehaviour
{
    /// <summary>
    /// One-based index of this car.
    /// </summary>
    public int thisCarIndex;
    //Main References 
    [SerializeField]
    public GameObject FL, FR, RL, RR, SpoilersList;
    /// <summary>
    /// Wrap materials by wrap number; entry 0 is the default body material, which takes the saved
    /// colors.
    /// </summary>
    public Material[] carWrapTextures;

    void Awake()
    {

        int car_Id = (thisCarIndex - 1);
        // Cars with no spoiler children skip the spoiler step.
        if (SpoilersList.transform.childCount != 0)
        {
            hideAllSpoilers();
            SpoilersList.transform.GetChild(RCC_PlayerPrefsX.GetInt("selectedCarSpoiler_" + car_Id)).gameObject.SetActive(true);
        }
        HideAllWheels();

        // Front Left Wheel
        FL.transform.GetChild(RCC_PlayerPrefsX.GetInt("selectedCarWheel_" + car_Id)).gameObject.SetActive(true);

        // Front Rigt
        FR.transform.GetChild(RCC_PlayerPrefsX.GetInt("selectedCarWheel_" + car_Id)).gameObject.SetActive(true);

        //Rear left
        RL.transform.GetChild(RCC_PlayerPrefsX.GetInt("selectedCarWheel_" + car_Id)).gameObject.SetActive(true);

        // Rear Right
        RR.transform.GetChild(RCC_PlayerPrefsX.GetInt("selectedCarWheel_" + car_Id)).gameObject.SetActive(true);


        assiginWraps();

    }//AWake


    /// <summary>
    /// Puts the saved wrap into the body slot at colorIndex. Wrap 0 gets the saved albedo and
    /// emission colors with emission on; other wraps are set white with emission off after the
    /// swap. The array is changed in a copy and written back, because Renderer.materials returns a
    /// copy.
    /// </summary>
    public void assiginWraps() {
        if (RCC_PlayerPrefsX.GetInt("CarWrapTexture" + thisCarIndex) == 0)
        {
            transform.GetComponent<GetCarBody>().carBody.materials[transform.GetComponent<GetCarBody>().colorIndex].EnableKeyword("_EMISSION");

            Material[] allMats = transform.GetComponent<GetCarBody>().carBody.GetComponent<MeshRenderer>().materials;
            allMats[transform.GetComponent<GetCarBody>().colorIndex] =
               carWrapTextures[0];
            transform.GetComponent<GetCarBody>().carBody.GetComponent<MeshRenderer>().materials = allMats;

            // The colors are set after the swap so that they land on the new material.
            transform.GetComponent<GetCarBody>().carBody.materials[transform.GetComponent<GetCarBody>().colorIndex].SetColor("_Color", RCC_PlayerPrefsX.GetColor("AlbedoColor" + thisCarIndex));
            transform.GetComponent<GetCarBody>().carBody.materials[transform.GetComponent<GetCarBody>().colorIndex].EnableKeyword("_EMISSION");
            transform.GetComponent<GetCarBody>().carBody.materials[transform.GetComponent<GetCarBody>().colorIndex].SetColor("_EmissionColor", RCC_PlayerPrefsX.GetColor("EmissionColor" + thisCarIndex));

        }
        else
        {
            Material[] allMats = transform.GetComponent<GetCarBody>().carBody.GetComponent<MeshRenderer>().materials;
            allMats[transform.GetComponent<GetCarBody>().colorIndex] = carWrapTextures
                [RCC_PlayerPrefsX.GetInt("CarWrapTexture" + thisCarIndex)];
            transform.GetComponent<GetCarBody>().carBody.GetComponent<MeshRenderer>().materials = allMats;

            transform.GetComponent<GetCarBody>().carBody.materials[transform.GetComponent<GetCarBody>().colorIndex].SetColor("_Color", Color.white);
            transform.GetComponent<GetCarBody>().carBody.materials[transform.GetComponent<GetCarBody>().colorIndex].DisableKeyword("_EMISSION");
        }

    }//assignWraps


    void hideAllSpoilers()
    {
        for (int i = 0; i < SpoilersList.transform.childCount; i++)
            SpoilersList.transform.GetChild(i).gameObject.SetActive(false);

    }//hide All Spoilers


    public void showTheSpoiler(int selectedSpoiler)
    {

        hideAllSpoilers();
        // Hiding every spoiler first leaves only the chosen child visible.
        SpoilersList.transform.GetChild(selectedSpoiler).gameObject.SetActive(true);

    }// show this Spoiler

    public void showTheWheel(int selectedWheel)
    {

        HideAllWheels();
        // Front Left Wheel
        FL.transform.GetChild(selectedWheel).gameObject.SetActive(true);
        // Front Rigt
        FR.transform.GetChild(selectedWheel).gameObject.SetActive(true);
        //Rear left
        RL.transform.GetChild(selectedWheel).gameObject.SetActive(true);
        // Rear Right
        RR.transform.GetChild(selectedWheel).gameObject.SetActive(true);

    }// show this Wheel
    /// <summary>
    /// The loop runs over FL's child count, so FR, RL and RR need at least as many children.
    /// </summary>
    public void HideAllWheels()
    {
        for (int i = 0; i < FL.transform.childCount; i++)
        {
            FL.transform.GetChild(i).gameObject.SetActive(false);
            FR.transform.GetChild(i).gameObject.SetActive(false);
            RL.transform.GetChild(i).gameObject.SetActive(false);
            RR.transform.GetChild(i).gameObject.SetActive(false);
        }
    }//hide All Wheels






}//Class
