/*
 * Copies names, cars and times from six reference Text fields into the result panel and sets its
 * heading from the player's final rank. Awake stores the instance in the static mee so other code
 * can call UpdateSpecialCar_Results. That call must come after the reference texts are filled.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpecialCarResults : MonoBehaviour
{
    public static SpecialCarResults mee;

    public Text playerName1_Ref, playerName2_Ref;
    public Text playerCar1_Ref, playerCar2_Ref;
    public Text playerTime1_Ref, playerTime2_Ref;

    public Text playerName1, playerName2;
    public Text playerCar1, playerCar2;
    public Text playerTime1, playerTime2;
    public Text levelCompFailTxt;

    void Awake()
    {
        mee = this;
    }

    void OnEnable()
    {

    }

    public void UpdateSpecialCar_Results()
    {
        this.playerName1.text = string.Empty + playerName1_Ref.text;
        this.playerName2.text = string.Empty + playerName2_Ref.text;

        this.playerCar1.text = string.Empty + playerCar1_Ref.text;
        this.playerCar2.text = string.Empty + playerCar2_Ref.text;

        this.playerTime1.text = string.Empty + playerTime1_Ref.text;
        this.playerTime2.text = string.Empty + playerTime2_Ref.text;

        // Only rank 1 counts as completed; any other rank, including 0, shows LEVEL FAILED.
        if (GameController.playerFinalRank_Common == 1)
        {
            this.levelCompFailTxt.text = "LEVEL COMPLETED";
        }
        else
        {
            this.levelCompFailTxt.text = "LEVEL FAILED";
        }
    }
}
