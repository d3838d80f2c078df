/*
 * Drives the wrap panel for one car: it shows each wrap slot's owned or locked state, previews a
 * clicked wrap on the car shown by carSelectionHandler.mee, and handles buying and applying.
 * Ownership lives in a player-prefs int array per car, where 1 means unlocked and 0 means locked.
 * The applied wrap index is stored under a separate per-car key. selectedWrap has to run before
 * buyWrapClick or ApplyWrapClick, because those act on the WrapClickedNumber it records.
 * CheckAllStatus_UI rebuilds the labels and selection marker from the stored data and runs again
 * after every unlock and apply.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarWrapStatus : MonoBehaviour
{
    /// <summary>
    /// One-based car number that picks this car's player-prefs keys; for example 3 reads
    /// "totalWrapsUnlocked2" and "CarWrapTexture3".
    /// </summary>
    public int carNumber;
    /// <summary>
    /// One UI slot per wrap, indexed by wrap number. In each slot, child 1 holds the status text,
    /// child 2 is shown only while the wrap is locked, and child 3 is the selection marker.
    /// </summary>
    public GameObject[] playerCarWrapssUI;
    public GameObject CarWrapsBuyBtn, CarWrapsPurchaseBtn, CarWrapsApplyBtn;
    /// <summary>
    /// Cash price per wrap number; the entry for wrap 6 is never read here, since that wrap is
    /// bought through an in-app purchase.
    /// </summary>
    public int[] WrapPrices;
    /// <summary>
    /// Last wrap picked by selectedWrap; buying, unlocking and applying all act on this value.
    /// </summary>
    public int WrapClickedNumber;

    /// <summary>
    /// Refreshes labels, marker and cash text each time the panel becomes active.
    /// </summary>
    void OnEnable()
    {
        CheckAllStatus_UI();
    }
    /// <summary>
    /// Records the clicked wrap, shows exactly one of the three action buttons, moves the selection
    /// marker and previews the wrap on the displayed car even when it is locked; nothing is saved
    /// here. The stored unlock array must have an entry at WrapNo.
    /// </summary>
    public void selectedWrap(int WrapNo)
    {
        WrapClickedNumber = WrapNo;
        print("WrapClickedNumber : " + WrapClickedNumber);

        // -1 is because arrays start from 0 and car number starts from 1
        int array_Id = (carNumber - 1);
        int[] allWraps = RCC_PlayerPrefsX.GetIntArray("totalWrapsUnlocked" + array_Id);
        print(WrapNo + " : selected WrapNo Status is : " + allWraps[WrapNo]);

        // All three buttons are hidden first so that only the one chosen below stays visible.
        CarWrapsBuyBtn.gameObject.SetActive(false);
        CarWrapsPurchaseBtn.gameObject.SetActive(false);
        CarWrapsApplyBtn.gameObject.SetActive(false);
        // Locked wrap 6 gets the in-app purchase button, any other locked wrap gets the cash buy
        // button with its price, and an unlocked wrap gets the apply button. For example, a locked
        // wrap 2 with WrapPrices[2] of 1000 shows "1000".
        if (allWraps[WrapNo] == 0)
        {
            if (WrapNo == 6) //InAPP Purchase Always last one
            {
                CarWrapsPurchaseBtn.gameObject.SetActive(true);
                // Updating InApp Purchase Texts
                if (PluginManager.Instance)
                {
                    // The product number passed is carNumber + 18, the same number buyWrapClick
                    // purchases, so the label shows the price of the product that gets bought.
                    PluginManager.Instance.SetProductText((carNumber + 18), CarWrapsPurchaseBtn.gameObject.transform.GetChild(0).GetComponent<Text>(), PluginManager.InAppPriceType.Normal);
                }

            }else
            {
                CarWrapsBuyBtn.gameObject.SetActive(true);
                CarWrapsBuyBtn.gameObject.transform.GetChild(1).GetComponent<Text>().text = "" + WrapPrices[WrapNo];
            }
        }
        else
        {
            CarWrapsApplyBtn.gameObject.SetActive(true);
        }

        // Clears every marker, then marks only the clicked slot.
        foreach (GameObject go in playerCarWrapssUI)
            go.gameObject.transform.GetChild(3).gameObject.SetActive(false);

        playerCarWrapssUI[WrapNo].gameObject.transform.GetChild(3).gameObject.SetActive(true);


        // An unlocked default wrap is previewed with the car's saved albedo and emission colors,
        // keyed by the one-based car index.
        if (allWraps[WrapNo] == 1)
        {
            if(WrapNo == 0)
            {
                print("Default Wrap selected..");

                int carIndex = carSelectionHandler.mee.displayedCar;
                int colorIndex = carSelectionHandler.mee.playerCarsArray[carIndex].gameObject.GetComponent<GetCarBody>().colorIndex;
                // Renderer.materials returns a copy of the array, so the slot at colorIndex is
                // replaced in that copy and the whole array is written back below.
                Material[] allMats = carSelectionHandler.mee.playerCarsArray[carSelectionHandler.mee.displayedCar].transform.GetComponent<GetCarBody>().carBody.GetComponent<MeshRenderer>().materials;
                allMats[carSelectionHandler.mee.playerCarsArray[carSelectionHandler.mee.displayedCar].transform.GetComponent<GetCarBody>().colorIndex] =
                   carSelectionHandler.mee.playerCarsArray[carSelectionHandler.mee.displayedCar].GetComponent<changeCarDesigns>().carWrapTextures[0];
                carSelectionHandler.mee.playerCarsArray[carSelectionHandler.mee.displayedCar].transform.GetComponent<GetCarBody>().carBody.GetComponent<MeshRenderer>().materials = allMats;


                // Emission works
                carSelectionHandler.mee.playerCarsArray[carIndex].gameObject.GetComponent<GetCarBody>().carBody.materials[colorIndex].EnableKeyword("_EMISSION");

                // color index work
                int playerCarIndex = carIndex + 1;
                // The color keys use displayedCar + 1, so car index 0 reads "AlbedoColor1" and
                // "EmissionColor1". Emission on the slot was already enabled before these colors
                // are set.
                carSelectionHandler.mee.playerCarsArray[carIndex].gameObject.GetComponent<GetCarBody>().carBody.materials[colorIndex].SetColor("_Color", RCC_PlayerPrefsX.GetColor("AlbedoColor" + playerCarIndex));
                carSelectionHandler.mee.playerCarsArray[carIndex].gameObject.GetComponent<GetCarBody>().carBody.materials[colorIndex].SetColor("_EmissionColor", RCC_PlayerPrefsX.GetColor("EmissionColor" + playerCarIndex));
              


            }//default wrap;
            else
            {
                print("Wrap Applied..");
                // For other wraps, the slot's current material is first set to white with emission
                // off. The slot is then swapped for the wrap material using the same
                // copy-and-write-back steps.
                carSelectionHandler.mee.playerCarsArray[carSelectionHandler.mee.displayedCar].transform.GetComponent<GetCarBody>().carBody.GetComponent<MeshRenderer>().materials[carSelectionHandler.mee.playerCarsArray[carSelectionHandler.mee.displayedCar].transform.GetComponent<GetCarBody>().colorIndex].SetColor("_Color", Color.white);
             
                carSelectionHandler.mee.playerCarsArray[carSelectionHandler.mee.displayedCar].transform.GetComponent<GetCarBody>().carBody.GetComponent<MeshRenderer>().materials[carSelectionHandler.mee.playerCarsArray[carSelectionHandler.mee.displayedCar].transform.GetComponent<GetCarBody>().colorIndex].DisableKeyword("_EMISSION");

                Material[] allMats = carSelectionHandler.mee.playerCarsArray[carSelectionHandler.mee.displayedCar].transform.GetComponent<GetCarBody>().carBody.GetComponent<MeshRenderer>().materials;
                allMats[carSelectionHandler.mee.playerCarsArray[carSelectionHandler.mee.displayedCar].transform.GetComponent<GetCarBody>().colorIndex] = carSelectionHandler.mee.playerCarsArray[carSelectionHandler.mee.displayedCar].GetComponent<changeCarDesigns>().carWrapTextures
                    [WrapNo];
                carSelectionHandler.mee.playerCarsArray[carSelectionHandler.mee.displayedCar].transform.GetComponent<GetCarBody>().carBody.GetComponent<MeshRenderer>().materials = allMats;
            }


        }//if Wrap If Unlocked, Apply it;
        else// Wrap is Locked by Default
        {

            // Locked wraps, wrap 0 included, are previewed exactly like unlocked non-default
            // wraps.
            print("Wrap Is Locked");


            print("Wrap Applied..");
            carSelectionHandler.mee.playerCarsArray[carSelectionHandler.mee.displayedCar].transform.GetComponent<GetCarBody>().carBody.GetComponent<MeshRenderer>().materials[carSelectionHandler.mee.playerCarsArray[carSelectionHandler.mee.displayedCar].transform.GetComponent<GetCarBody>().colorIndex].SetColor("_Color", Color.white);

            carSelectionHandler.mee.playerCarsArray[carSelectionHandler.mee.displayedCar].transform.GetComponent<GetCarBody>().carBody.GetComponent<MeshRenderer>().materials[carSelectionHandler.mee.playerCarsArray[carSelectionHandler.mee.displayedCar].transform.GetComponent<GetCarBody>().colorIndex].DisableKeyword("_EMISSION");

            Material[] allMats = carSelectionHandler.mee.playerCarsArray[carSelectionHandler.mee.displayedCar].transform.GetComponent<GetCarBody>().carBody.GetComponent<MeshRenderer>().materials;
            allMats[carSelectionHandler.mee.playerCarsArray[carSelectionHandler.mee.displayedCar].transform.GetComponent<GetCarBody>().colorIndex] = carSelectionHandler.mee.playerCarsArray[carSelectionHandler.mee.displayedCar].GetComponent<changeCarDesigns>().carWrapTextures
                [WrapNo];
            carSelectionHandler.mee.playerCarsArray[carSelectionHandler.mee.displayedCar].transform.GetComponent<GetCarBody>().carBody.GetComponent<MeshRenderer>().materials = allMats;
        }

    }// selected Wrap Texture


    /// <summary>
    /// Buys the wrap recorded by selectedWrap. Wrap 6 is requested from PluginManager when an
    /// instance exists; any other wrap is paid for with game cash. The cash check accepts an exact
    /// balance, so 500 cash buys a 500 wrap. With too little cash it opens the shop page and
    /// unlocks nothing.
    /// </summary>
    public void buyWrapClick()
    {
        if (WrapClickedNumber == 6) {
            print("Buy with InApp");
            if (PluginManager.Instance)
            {
                PluginManager.Instance.PurchaseProduct((carNumber + 18), PluginManager.InAppPriceType.Normal);
            }
           
        }
        else
        {
            // Check If Player Has enough Cash to Buy Wrap
            if (RCC_PlayerPrefsX.GetInt(GamePrefs.GAME_CASH) >= WrapPrices[WrapClickedNumber])
            {
                // this will deduct the Wrap buying cash;
                GameController.DeductCash(WrapPrices[WrapClickedNumber]);
                // Updating the Wrap UI;
                WrapUnlockedSucessfully();
              

            }// If Player has Enough Cash;
            else
            {
                carSelectionHandler.mee.show_StoreShopPage("shop");
                print("Not enough Cash");
            }// if Player not Enough cash;
        }

    }//buyWrapClick



    /// <summary>
    /// Marks WrapClickedNumber as unlocked in this car's stored array, writes the array back and
    /// adds one to the overall unlocked count. Calling it for a wrap that is already unlocked still
    /// adds one to that count.
    /// </summary>
    public void WrapUnlockedSucessfully()
    {

        int array_Id = (carNumber - 1);
        // Updating Status in Memory Also
        int[] allWraps = RCC_PlayerPrefsX.GetIntArray("totalWrapsUnlocked" + array_Id);
        // 1 for unlocked;
        allWraps[WrapClickedNumber] = 1;
        RCC_PlayerPrefsX.SetIntArray("totalWrapsUnlocked" + array_Id, allWraps);

        RCC_PlayerPrefsX.SetInt(GamePrefs.OverAllWrapsUnlocked, (RCC_PlayerPrefsX.GetInt(GamePrefs.OverAllWrapsUnlocked) + 1));
        // CheckAllStatus_UI hides the buttons and moves the marker to the applied wrap, so the
        // apply button and the marker on the new wrap have to be set after it.
        CheckAllStatus_UI();

        CarWrapsApplyBtn.gameObject.SetActive(true);

        foreach (GameObject go in playerCarWrapssUI)
            go.gameObject.transform.GetChild(3).gameObject.SetActive(false);

        playerCarWrapssUI[WrapClickedNumber].gameObject.transform.GetChild(3).gameObject.SetActive(true);

    }//UnlockedSucessfully


    /// <summary>
    /// Saves WrapClickedNumber as the displayed car's applied wrap, then puts that wrap on the car.
    /// It does not check ownership itself; selectedWrap and WrapUnlockedSucessfully show the apply
    /// button only once the wrap is marked unlocked.
    /// </summary>
    public void ApplyWrapClick()
    {

        if (WrapClickedNumber == 0)
        {
            print("Default Wrap selected..");

            int carIndex = carSelectionHandler.mee.displayedCar;
            int playerCarIndex = (carSelectionHandler.mee.displayedCar + 1);
            int colorIndex = carSelectionHandler.mee.playerCarsArray[carIndex].gameObject.GetComponent<GetCarBody>().colorIndex;
            // The saved key uses displayedCar + 1, so the wrap is stored for the car currently on
            // screen.
            RCC_PlayerPrefsX.SetInt("CarWrapTexture" + playerCarIndex, WrapClickedNumber);
            Material[] allMats = carSelectionHandler.mee.playerCarsArray[carSelectionHandler.mee.displayedCar].transform.GetComponent<GetCarBody>().carBody.GetComponent<MeshRenderer>().materials;
            allMats[carSelectionHandler.mee.playerCarsArray[carSelectionHandler.mee.displayedCar].transform.GetComponent<GetCarBody>().colorIndex] =
               carSelectionHandler.mee.playerCarsArray[carSelectionHandler.mee.displayedCar].GetComponent<changeCarDesigns>().carWrapTextures[0];
            carSelectionHandler.mee.playerCarsArray[carSelectionHandler.mee.displayedCar].transform.GetComponent<GetCarBody>().carBody.GetComponent<MeshRenderer>().materials = allMats;



            // Emission Active 
            carSelectionHandler.mee.playerCarsArray[carIndex].gameObject.GetComponent<GetCarBody>().carBody.materials[colorIndex].EnableKeyword("_EMISSION");
            // Color Index Work
            carSelectionHandler.mee.playerCarsArray[carIndex].gameObject.GetComponent<GetCarBody>().carBody.materials[colorIndex].SetColor("_Color", RCC_PlayerPrefsX.GetColor("AlbedoColor" + playerCarIndex));
            carSelectionHandler.mee.playerCarsArray[carIndex].gameObject.GetComponent<GetCarBody>().carBody.materials[colorIndex].SetColor("_EmissionColor", RCC_PlayerPrefsX.GetColor("EmissionColor" + playerCarIndex));


        }//default wrap;
        else
        {
            print("Wrap Applied..");
            int playerCarIndex = (carSelectionHandler.mee.displayedCar + 1);
            RCC_PlayerPrefsX.SetInt("CarWrapTexture" + playerCarIndex, WrapClickedNumber);
            carSelectionHandler.mee.playerCarsArray[carSelectionHandler.mee.displayedCar].transform.GetComponent<GetCarBody>().carBody.GetComponent<MeshRenderer>().materials[carSelectionHandler.mee.playerCarsArray[carSelectionHandler.mee.displayedCar].transform.GetComponent<GetCarBody>().colorIndex].SetColor("_Color", Color.white);
          
            carSelectionHandler.mee.playerCarsArray[carSelectionHandler.mee.displayedCar].transform.GetComponent<GetCarBody>().carBody.GetComponent<MeshRenderer>().materials[carSelectionHandler.mee.playerCarsArray[carSelectionHandler.mee.displayedCar].transform.GetComponent<GetCarBody>().colorIndex].DisableKeyword("_EMISSION");

            Material[] allMats = carSelectionHandler.mee.playerCarsArray[carSelectionHandler.mee.displayedCar].transform.GetComponent<GetCarBody>().carBody.GetComponent<MeshRenderer>().materials;
            // The index read back here is the value just saved, which is WrapClickedNumber.
            allMats[carSelectionHandler.mee.playerCarsArray[carSelectionHandler.mee.displayedCar].transform.GetComponent<GetCarBody>().colorIndex] = carSelectionHandler.mee.playerCarsArray[carSelectionHandler.mee.displayedCar].GetComponent<changeCarDesigns>().carWrapTextures
                [RCC_PlayerPrefsX.GetInt("CarWrapTexture"+playerCarIndex)];
            carSelectionHandler.mee.playerCarsArray[carSelectionHandler.mee.displayedCar].transform.GetComponent<GetCarBody>().carBody.GetComponent<MeshRenderer>().materials = allMats;
        }


        // Runs again so the marker moves to the newly saved wrap.
        CheckAllStatus_UI();

    }//ApplyWrapClick



    /// <summary>
    /// Rebuilds the panel from stored data. It hides all action buttons, marks the applied wrap's
    /// slot, refreshes the cash text, and labels each slot OWNED or LOCKED, translating the label
    /// once MenuPageHandler.multiLanguageDone is set. The stored unlock array must be at least as
    /// long as playerCarWrapssUI.
    /// </summary>
    public void CheckAllStatus_UI()
    {
        CarWrapsBuyBtn.gameObject.SetActive(false);
        CarWrapsPurchaseBtn.gameObject.SetActive(false);
        CarWrapsApplyBtn.gameObject.SetActive(false);
        foreach (GameObject go in playerCarWrapssUI)
            go.gameObject.transform.GetChild(3).gameObject.SetActive(false);

        // The saved applied-wrap index is used directly as the slot index, so it must be below
        // playerCarWrapssUI.Length.
        playerCarWrapssUI[RCC_PlayerPrefsX.GetInt("CarWrapTexture" + carNumber)].gameObject.transform.GetChild(3).gameObject.SetActive(true);

        carSelectionHandler.mee.UpdateCashText();

        int array_Id = (carNumber - 1);

        int[] allWraps = RCC_PlayerPrefsX.GetIntArray("totalWrapsUnlocked" + array_Id);
        int noOfWrapsUnlocked = 0;
        for (int i = 0; i < playerCarWrapssUI.Length; i++)
        {
            if (allWraps[i] == 1)
            {
                noOfWrapsUnlocked++;
                if (!MenuPageHandler.multiLanguageDone)
                {
                    playerCarWrapssUI[i].gameObject.transform.GetChild(1).GetComponent<Text>().text = "OWNED";
                }
                else
                {
                    print("2222222222222");
                    playerCarWrapssUI[i].gameObject.transform.GetChild(1).GetComponent<Text>().text = " " + LanguageHandler.GetCurrentLanguageText("OWNED");
                }
                playerCarWrapssUI[i].gameObject.transform.GetChild(2).gameObject.SetActive(false);
            }
            else
            {
                if (!MenuPageHandler.multiLanguageDone)
                {
                    playerCarWrapssUI[i].gameObject.transform.GetChild(1).GetComponent<Text>().text = "LOCKED";
                }
                else
                {
                    playerCarWrapssUI[i].gameObject.transform.GetChild(1).GetComponent<Text>().text = " " + LanguageHandler.GetCurrentLanguageText("LOCKED");
                }
                playerCarWrapssUI[i].gameObject.transform.GetChild(2).gameObject.SetActive(true);
            }

        }//if Wrap Is unlocked;	
        // The count minus one is shown out of 6. For example, owning wraps 0 and 3 gives a count
        // of 2 and a label of "1/6".
        carSelectionHandler.mee.totalWrapsOwned.text = (noOfWrapsUnlocked - 1) + "/6 " + LanguageHandler.GetCurrentLanguageText("OWNED");
    }



}//class end
