/*
 * Applies one of six preset paint colours to a car on the selection screen and marks the chosen
 * swatch. Each button holds a 1-based car number and colour number. changeColor uses them to find
 * the car in carSelectionHandler.mee.playerCarsArray, reset the paint slot's texture, set its base
 * and emission colours from the car's SetCarDefaultColor presets, and record the choice in two
 * statics shared by every instance. The tick markers under ColorApplyBtns must be in the same
 * order as the colour numbers.
 */
using UnityEngine;

public class ChangeColorOfCar : MonoBehaviour
{
    /// <summary>
    /// Both are 1-based and set per button: carValue picks the car and colorValue the preset, which
    /// must be 1 to 6 for a colour to be applied.
    /// </summary>
    public int carValue, colorValue;
    /// <summary>
    /// Static, so they hold the last car and colour applied by any instance; each changeColor call
    /// overwrites both.
    /// </summary>
    public static int StaticColorNum, StaticCarNum;





    void Start()
    {

    }
    public void changeColor()
    {

        // Turns the 1-based car number into an array index: carValue 3 reads playerCarsArray[2],
        // and a carValue of 0 gives -1, so the lookup throws.
        int carIndex = carValue - 1;
        // colorIndex is the material slot on the car body that holds the paint, and only that slot
        // is changed below.
        int colorIndex = carSelectionHandler.mee.playerCarsArray[carIndex].gameObject.GetComponent<GetCarBody>().colorIndex;
        print(colorIndex + "carIndex : " + carIndex);

        // Gives the paint slot the main texture of the car's first wrap material, so any wrap
        // shown before is replaced before the tint is applied.
        carSelectionHandler.mee.playerCarsArray[carIndex].transform.GetComponent<GetCarBody>().carBody.GetComponent<MeshRenderer>().materials[colorIndex].mainTexture = carSelectionHandler.mee.playerCarsArray[carIndex].GetComponent<changeCarDesigns>().carWrapTextures[0].mainTexture;

        //set default color 1
        if (colorValue == 1)
        {
            // Element 0 of each preset pair is the base colour and element 1 the emission colour,
            // and presets 2 to 6 follow the same pattern. A colorValue outside 1 to 6 matches no
            // branch and leaves the colours unchanged.
            carSelectionHandler.mee.playerCarsArray[carIndex].gameObject.GetComponent<GetCarBody>().carBody.materials[colorIndex].SetColor("_Color", carSelectionHandler.mee.playerCarsArray[carIndex].GetComponent<SetCarDefaultColor>().color_1[0]);
            carSelectionHandler.mee.playerCarsArray[carIndex].gameObject.GetComponent<GetCarBody>().carBody.materials[colorIndex].SetColor("_EmissionColor", carSelectionHandler.mee.playerCarsArray[carIndex].GetComponent<SetCarDefaultColor>().color_1[1]);
        }
        //set default color 2
        else if (colorValue == 2)
        {
            carSelectionHandler.mee.playerCarsArray[carIndex].gameObject.GetComponent<GetCarBody>().carBody.materials[colorIndex].SetColor("_Color", carSelectionHandler.mee.playerCarsArray[carIndex].GetComponent<SetCarDefaultColor>().color_2[0]);
            carSelectionHandler.mee.playerCarsArray[carIndex].gameObject.GetComponent<GetCarBody>().carBody.materials[colorIndex].SetColor("_EmissionColor", carSelectionHandler.mee.playerCarsArray[carIndex].GetComponent<SetCarDefaultColor>().color_2[1]);
        }
        //set default color 3
        else if (colorValue == 3)
        {
            carSelectionHandler.mee.playerCarsArray[carIndex].gameObject.GetComponent<GetCarBody>().carBody.materials[colorIndex].SetColor("_Color", carSelectionHandler.mee.playerCarsArray[carIndex].GetComponent<SetCarDefaultColor>().color_3[0]);
            carSelectionHandler.mee.playerCarsArray[carIndex].gameObject.GetComponent<GetCarBody>().carBody.materials[colorIndex].SetColor("_EmissionColor", carSelectionHandler.mee.playerCarsArray[carIndex].GetComponent<SetCarDefaultColor>().color_3[1]);
        }
        //set default color 4
        else if (colorValue == 4)
        {
            carSelectionHandler.mee.playerCarsArray[carIndex].gameObject.GetComponent<GetCarBody>().carBody.materials[colorIndex].SetColor("_Color", carSelectionHandler.mee.playerCarsArray[carIndex].GetComponent<SetCarDefaultColor>().color_4[0]);
            carSelectionHandler.mee.playerCarsArray[carIndex].gameObject.GetComponent<GetCarBody>().carBody.materials[colorIndex].SetColor("_EmissionColor", carSelectionHandler.mee.playerCarsArray[carIndex].GetComponent<SetCarDefaultColor>().color_4[1]);
        }
        //set default color 5
        else if (colorValue == 5)
        {
            carSelectionHandler.mee.playerCarsArray[carIndex].gameObject.GetComponent<GetCarBody>().carBody.materials[colorIndex].SetColor("_Color", carSelectionHandler.mee.playerCarsArray[carIndex].GetComponent<SetCarDefaultColor>().color_5[0]);
            carSelectionHandler.mee.playerCarsArray[carIndex].gameObject.GetComponent<GetCarBody>().carBody.materials[colorIndex].SetColor("_EmissionColor", carSelectionHandler.mee.playerCarsArray[carIndex].GetComponent<SetCarDefaultColor>().color_5[1]);
        }
        //set default color 6
        else if (colorValue == 6)
        {
            carSelectionHandler.mee.playerCarsArray[carIndex].gameObject.GetComponent<GetCarBody>().carBody.materials[colorIndex].SetColor("_Color", carSelectionHandler.mee.playerCarsArray[carIndex].GetComponent<SetCarDefaultColor>().color_6[0]);
            carSelectionHandler.mee.playerCarsArray[carIndex].gameObject.GetComponent<GetCarBody>().carBody.materials[colorIndex].SetColor("_EmissionColor", carSelectionHandler.mee.playerCarsArray[carIndex].GetComponent<SetCarDefaultColor>().color_6[1]);
        }

        // Turns on the emission keyword so that the _EmissionColor set above is rendered.
        carSelectionHandler.mee.playerCarsArray[carIndex].gameObject.GetComponent<GetCarBody>().carBody.materials[colorIndex].EnableKeyword("_EMISSION");
        StaticColorNum = colorValue;
        StaticCarNum = carValue;

        //tick right check 
        foreach (Transform child in carSelectionHandler.mee.ColorApplyBtns.transform)
        {
            child.gameObject.SetActive(false);
        }
        // After every marker is hidden, shows the one at colorValue - 1, so colorValue 2 shows
        // child 1. colorValue must be between 1 and the child count, or GetChild throws.
        carSelectionHandler.mee.ColorApplyBtns.transform.GetChild((colorValue - 1)).gameObject.SetActive(true);
    }


}
