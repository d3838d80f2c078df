/*
 * Gives an AI car a random look, once, in Awake. It picks a spoiler and a wheel set, then either
 * tints the paint slot with one of six preset colours or replaces that slot with one of six wrap
 * materials, with even odds between the two. The helper methods hide every child of a group before
 * showing one, so only the chosen spoiler and one matching wheel per corner stay active.
 */
using UnityEngine;
public class changeCarDesigns_AI : MonoBehaviour
{
    public int thisCarIndex;
    /// <summary>
    /// The four wheel holders must have matching children in the same order, because one index is
    /// used for all four.
    /// </summary>
    public GameObject FL, FR, RL, RR, SpoilersList;
    public Material[] carWrapTextures;

    /// <summary>
    /// 0 selects a preset colour and 1 selects a wrap material.
    /// </summary>
    private int ColorOrWrap;

    /// <summary>
    /// Both range from 0 to 9, because the integer Random.Range excludes its upper bound, so any
    /// group they index needs at least ten children.
    /// </summary>
    private int randTyre, randSpoiler;
    void Awake()
    {
        ColorOrWrap = Random.Range(0, 2);

        randSpoiler = Random.Range(0, 10);
        randTyre = Random.Range(0, 10);

        //for spoilers
        if (SpoilersList.transform.childCount != 0)
        {
            hideAllSpoilers();
            int randomNumForSpoilers = Random.Range(0, 3);
            // Random.Range(0, 3) yields 0, 1 or 2, so a random spoiler is shown one time in three
            // and child 0 the rest of the time.
            if (randomNumForSpoilers == 1)
            {
                SpoilersList.transform.GetChild(randSpoiler).gameObject.SetActive(true);
            }
            else
            {
                SpoilersList.transform.GetChild(0).gameObject.SetActive(true);
            }
        }


        // Unlike spoilers, wheels have no empty check, so each wheel holder needs at least child
        // 0.
        HideAllWheels();
        int randomNumForWheel = Random.Range(0, 3);
        if (randomNumForWheel == 1)
        {
            // Using the same randTyre on all four corners keeps the wheels matched.
            FL.transform.GetChild(randTyre).gameObject.SetActive(true);
            FR.transform.GetChild(randTyre).gameObject.SetActive(true);
            RL.transform.GetChild(randTyre).gameObject.SetActive(true);
            RR.transform.GetChild(randTyre).gameObject.SetActive(true);
        }
        else
        {
            FL.transform.GetChild(0).gameObject.SetActive(true);
            FR.transform.GetChild(0).gameObject.SetActive(true);
            RL.transform.GetChild(0).gameObject.SetActive(true);
            RR.transform.GetChild(0).gameObject.SetActive(true);
        }

        if (ColorOrWrap == 0)
        {
            // Yields 1 to 6, which covers each preset branch below.
            int presetColor = Random.Range(1, 7);
        
            transform.GetComponent<GetCarBody>().carBody.materials[transform.GetComponent<GetCarBody>().colorIndex].EnableKeyword("_EMISSION");

            // Renderer.materials returns an array, so the slot is replaced in that array and the
            // whole array is assigned back; writing one element alone would not reach the
            // renderer.
            Material[] allMats = transform.GetComponent<GetCarBody>().carBody.GetComponent<MeshRenderer>().materials;
            allMats[transform.GetComponent<GetCarBody>().colorIndex] = carWrapTextures[0];
            transform.GetComponent<GetCarBody>().carBody.GetComponent<MeshRenderer>().materials = allMats;

            // The slot now holds the wrap material's instance, so emission is enabled again on it
            // before the preset emission colour is set.
            transform.GetComponent<GetCarBody>().carBody.materials[transform.GetComponent<GetCarBody>().colorIndex].EnableKeyword("_EMISSION");
        
            if (presetColor == 1)
            {
                //set default color 1
                transform.GetComponent<GetCarBody>().carBody.materials[transform.GetComponent<GetCarBody>().colorIndex].SetColor("_Color", transform.GetComponent<SetCarDefaultColor>().color_1[0]);
                // Element 1 of each preset pair is the emission colour, set after the base colour
                // from element 0; presets 2 to 6 follow the same pattern.
                transform.GetComponent<GetCarBody>().carBody.materials[transform.GetComponent<GetCarBody>().colorIndex].SetColor("_EmissionColor", transform.GetComponent<SetCarDefaultColor>().color_1[1]);
            }
            else if (presetColor == 2)
            {
                //set default color 2
                transform.GetComponent<GetCarBody>().carBody.materials[transform.GetComponent<GetCarBody>().colorIndex].SetColor("_Color", transform.GetComponent<SetCarDefaultColor>().color_2[0]);
                transform.GetComponent<GetCarBody>().carBody.materials[transform.GetComponent<GetCarBody>().colorIndex].SetColor("_EmissionColor", transform.GetComponent<SetCarDefaultColor>().color_2[1]);
            }
            else if (presetColor == 3)
            {
                //set default color 3
                transform.GetComponent<GetCarBody>().carBody.materials[transform.GetComponent<GetCarBody>().colorIndex].SetColor("_Color", transform.GetComponent<SetCarDefaultColor>().color_3[0]);
                transform.GetComponent<GetCarBody>().carBody.materials[transform.GetComponent<GetCarBody>().colorIndex].SetColor("_EmissionColor", transform.GetComponent<SetCarDefaultColor>().color_3[1]);
            }
            else if (presetColor == 4)
            {
                //set default color 4
                transform.GetComponent<GetCarBody>().carBody.materials[transform.GetComponent<GetCarBody>().colorIndex].SetColor("_Color", transform.GetComponent<SetCarDefaultColor>().color_4[0]);
                transform.GetComponent<GetCarBody>().carBody.materials[transform.GetComponent<GetCarBody>().colorIndex].SetColor("_EmissionColor", transform.GetComponent<SetCarDefaultColor>().color_4[1]);
            }
            else if (presetColor == 5)
            {
                //set default color 5
                transform.GetComponent<GetCarBody>().carBody.materials[transform.GetComponent<GetCarBody>().colorIndex].SetColor("_Color", transform.GetComponent<SetCarDefaultColor>().color_5[0]);
                transform.GetComponent<GetCarBody>().carBody.materials[transform.GetComponent<GetCarBody>().colorIndex].SetColor("_EmissionColor", transform.GetComponent<SetCarDefaultColor>().color_5[1]);
            }
            else if (presetColor == 6)
            {
                //set default color 6
                transform.GetComponent<GetCarBody>().carBody.materials[transform.GetComponent<GetCarBody>().colorIndex].SetColor("_Color", transform.GetComponent<SetCarDefaultColor>().color_6[0]);
                transform.GetComponent<GetCarBody>().carBody.materials[transform.GetComponent<GetCarBody>().colorIndex].SetColor("_EmissionColor", transform.GetComponent<SetCarDefaultColor>().color_6[1]);
            } 



        }
        else
        {
            // Yields 0 to 5, so carWrapTextures needs at least six entries.
            int randomTexture = Random.Range(0, 6);
            Material[] allMats = transform.GetComponent<GetCarBody>().carBody.GetComponent<MeshRenderer>().materials;
            allMats[transform.GetComponent<GetCarBody>().colorIndex] = carWrapTextures[randomTexture];
            transform.GetComponent<GetCarBody>().carBody.GetComponent<MeshRenderer>().materials = allMats;

            //make its color whitening
            transform.GetComponent<GetCarBody>().carBody.materials[transform.GetComponent<GetCarBody>().colorIndex].SetColor("_Color", Color.white);
            // White tint and no emission keep the wrap texture showing its own colours once it
            // has replaced the slot.
            transform.GetComponent<GetCarBody>().carBody.materials[transform.GetComponent<GetCarBody>().colorIndex].DisableKeyword("_EMISSION");


        }







    }
    /// <summary>
    /// Loops over FL's child count and uses the same index on FR, RL and RR, so those holders need
    /// at least as many children as FL.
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
    }
    void hideAllSpoilers()
    {
        for (int i = 0; i < SpoilersList.transform.childCount; i++)
        {
            SpoilersList.transform.GetChild(i).gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// selectedWheel must be a valid child index in all four holders; afterwards only that wheel is
    /// shown on each corner.
    /// </summary>
    public void showTheWheel(int selectedWheel)
    {
        HideAllWheels();
        FL.transform.GetChild(selectedWheel).gameObject.SetActive(true);
        FR.transform.GetChild(selectedWheel).gameObject.SetActive(true);
        RL.transform.GetChild(selectedWheel).gameObject.SetActive(true);
        RR.transform.GetChild(selectedWheel).gameObject.SetActive(true);
    }
    /// <summary>
    /// Hides every spoiler first, so only selectedSpoiler stays active; it must be a valid child
    /// index.
    /// </summary>
    public void showTheSpoiler(int selectedSpoiler)
    {
        hideAllSpoilers();
        SpoilersList.transform.GetChild(selectedSpoiler).gameObject.SetActive(true);
    }



}
