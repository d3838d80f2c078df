/*
 * Runs one race level from spawn to result. Awake spawns the player car, registers it and the
 * opponents with GameController, starts the 3-2-1-Go countdown and sets up the dashboard for the
 * level's mode. The countdown sets ActivateAllCars, and only after that do the mode timers run
 * down. Update runs a handler for each enabled mode flag until GameController reports failure or
 * completion. Each handler ends the race by setting LevelFailedBool or LevelCompletBool and
 * calling LevelFailed or LevelCompleted, which stops further updates.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelController : MonoBehaviour {
    public static LevelController mee;

    public GameObject miniMapGroup;

    private GameObject NormalTimer;
    private GameObject CountDownTimer;
    private GameObject mantainSpeedTimer;

    public GameObject showcamEff1;
    public GameObject showcamEff2;
    public GameObject showcamEff3;
    public GameObject showcamEff_Go;

    public GameObject createPlayerCarHear;
    public RCC_AIWaypointsContainer PlayerWaypointsContainer;
    public UnityStandardAssets.Utility.WaypointCircuit wayPointCircu;

    public bool NormalRacingLevel;

    public bool TimerLevel;
    public float totalTime = 120;
    /// <summary>
    /// Keeps the starting totalTime, because totalTime itself counts down; showTimeinLC shows both
    /// values.
    /// </summary>
    float tempTotal_Time;
    public bool EliminationLevel;

    public bool mantainLimitSpeedLevel;
    public float ChangeSpeedLimitTimer = 15f;
    public int[] playerSpeedLimitValues = new int[] { 80, 100 };
    public int IncreaseSpeedLimitBy = 20;

    /// <summary>
    /// The live speed band. ResetMaxAndMinSpeedValues rebuilds it from playerSpeedLimitValues
    /// shifted by speedLimitStep steps of IncreaseSpeedLimitBy.
    /// </summary>
    int speedLimit_Min = 80;
    int speedLimit_Max = 100;
    int speedLimitStep = 0;
    /// <summary>
    /// The speed meter runs from 100 down; the level fails once it reaches 0.
    /// </summary>
    float SpeedDamagePercent = 100f;
    float Consumption = 5;
    float RegenerateTime = 0;
    float saveSpeedLimitTimer = 0;

    public float EliminationTime = 120;

    public bool TimeCollectionLevel;
    public float TimeColl_RemainingTime = 10f;

    public bool CheckpointsCollectionLevel;
    public int totalCheckPoints = 4;
    public int totalCollectedCheckPoints;
    public float Time_CheckPointLevel = 120f;

    public bool RaceWithSpecialCarLevel;
    public bool MultiplayerLevel;

    public GameObject CelebrateParticles;

    [HideInInspector]
    public GameObject playerCarCreated;

    /// <summary>
    /// Seconds left at which the countdown text turns red and pulses. It is 10, 5 or 7 depending on
    /// the mode and stays 0 for the others.
    /// </summary>
    int timerAlert;
    bool textUnderAnim;
    
    void Awake () {
        mee = this;
        
        saveSpeedLimitTimer = ChangeSpeedLimitTimer;

        GameController.stopCamAfterLC = false;

        // Chooses the car prefab: PlayerCar_1 on the help level, otherwise PlayerCar_ with
        // GameController.currentCar appended. When a super car is selected, the stored super car
        // number is used instead.
        if ( !( RCC_PlayerPrefsX.GetBool ( GamePrefs.SuperCarSelected ) ) ) {
            if ( RCC_PlayerPrefsX.GetBool ( GamePrefs.ShowHelpLevel) )
                playerCarCreated = Instantiate(Resources.Load("Car_Prefabs/PlayerCar_Prefabs/PlayerCar_1")) as GameObject;
            else
                playerCarCreated = Instantiate(Resources.Load("Car_Prefabs/PlayerCar_Prefabs/PlayerCar_" + GameController.currentCar)) as GameObject;
        } else {
            int superCarNum = RCC_PlayerPrefsX.GetInt ( GamePrefs.SuperCarNumber );
            playerCarCreated = Instantiate(Resources.Load("Car_Prefabs/SuperCars_Prefabs/SuperCar_" + superCarNum)) as GameObject;
        }

        playerCarCreated.transform.parent = transform;
        // Copies the spawn marker's world position into the car's local position and gives the car
        // the marker's rotation.
        playerCarCreated.transform.localPosition = createPlayerCarHear.transform.position;
        playerCarCreated.transform.eulerAngles = createPlayerCarHear.transform.eulerAngles;
        playerCarCreated.GetComponent<CarDetails>().waypointsContainer = PlayerWaypointsContainer;
        playerCarCreated.GetComponent<UnityStandardAssets.Utility.WaypointProgressTracker>().circuit = wayPointCircu;

        miniMapGroup.gameObject.SetActive(true);

        showcamEff1.gameObject.SetActive ( true );
        showcamEff2.gameObject.SetActive ( false );
        showcamEff3.gameObject.SetActive ( false );
        showcamEff_Go.gameObject.SetActive ( false );

        StartCoroutine ( "RaceCountDown" );

        // Opponents and their minimap pointers are appended in step, with the player last.
        // TotalRacingCars[i] and TotalCarsPointers[i] must stay paired, and elimination removes
        // both at the same index. OppCarPointers must be at least as long as OppCarList.
        for ( int j = 0; j < miniMapGroup.GetComponent < MiniMapController > ().OppCarList.Length; j ++ ) {
            GameController.mee.TotalRacingCars.Add ( miniMapGroup.GetComponent < MiniMapController > ().OppCarList [j] );
            GameController.mee.TotalCarsPointers.Add ( miniMapGroup.GetComponent < MiniMapController > ().OppCarPointers [j] );
        }

        GameController.mee.TotalRacingCars.Add ( playerCarCreated );
        GameController.mee.TotalCarsPointers.Add ( miniMapGroup.GetComponent < MiniMapController > ().mainCarPointer );

        tempTotal_Time = totalTime;

        StartIt();
    }

    /// <summary>
    /// Hides all four dashboard timers, then shows one chosen by mode in this order: timer,
    /// checkpoints, elimination or time collection, speed limit, and the normal timer otherwise. If
    /// several flags are set, the first match wins here, but Update still runs each enabled mode.
    /// </summary>
    void StartIt () {
        RCC_UIDashboardDisplay.mee.NormalTimer.gameObject.SetActive(false);
        RCC_UIDashboardDisplay.mee.mantainSpeedTimer.gameObject.SetActive(false);
        RCC_UIDashboardDisplay.mee.CountDownTimer.gameObject.SetActive(false);
        RCC_UIDashboardDisplay.mee.CheckPointsTarget.gameObject.SetActive(false);

        if ( TimerLevel ) {
            RCC_UIDashboardDisplay.mee.CountDownTimer.gameObject.SetActive ( true );
        } else if ( CheckpointsCollectionLevel ) {
            RCC_UIDashboardDisplay.mee.CountDownTimer.gameObject.SetActive ( true );
            RCC_UIDashboardDisplay.mee.CheckPointsTarget.gameObject.SetActive ( true );
            RCC_UIDashboardDisplay.mee.Position_Display.gameObject.SetActive ( false );

            // Checkpoint levels show "collected/total" in place of the race position.
            GameController.mee.TotalCheckpointsTxt.text = "/" + totalCheckPoints.ToString ();
            GameController.mee.CollectedCheckpointsTxt.text = "" + totalCollectedCheckPoints.ToString ();
            
        } else if ( EliminationLevel || TimeCollectionLevel ) {
            RCC_UIDashboardDisplay.mee.CountDownTimer.gameObject.SetActive ( true );
        } else if ( mantainLimitSpeedLevel ) {
            RCC_UIDashboardDisplay.mee.mantainSpeedTimer.gameObject.SetActive ( true );
        } else {
            RCC_UIDashboardDisplay.mee.NormalTimer.gameObject.SetActive(true);
        }
        ResetMaxAndMinSpeedValues ();
    }

    void OnEnable () {
        // With timerAlert left at 0 in other modes, UpdateLevelTimer alerts only once the value
        // passed to it is 0 or less.
        if ( TimerLevel || CheckpointsCollectionLevel )
            timerAlert = 10;
       else if ( EliminationLevel ) {
            timerAlert = 5;
        } else if ( TimeCollectionLevel ) {
            timerAlert = 7;
        }
    }

    /// <summary>
    /// Only RunTimeCollectionLevel reads TimeColl_RemainingTime, so extra time matters only on
    /// time-collection levels.
    /// </summary>
    public void addExtraTime ( int timeIncrease ) {
        TimeColl_RemainingTime += timeIncrease;
    }

    /// <summary>
    /// Started from Awake with the race camera off. Each image of 3, 2, 1 and Go shows for 1.5
    /// seconds after a first-frame yield, so cars are released about 6 seconds in.
    /// </summary>
    public IEnumerator RaceCountDown () {
        GameController.mee.Rcc_Camera.GetComponent < Camera > ().enabled = false;
        yield return new WaitForSeconds(0);
        showcamEff1.gameObject.SetActive ( true );
        showcamEff2.gameObject.SetActive ( false );
        showcamEff3.gameObject.SetActive ( false );
        showcamEff_Go.gameObject.SetActive ( false );

        yield return new WaitForSeconds(1.5f);
        showcamEff1.gameObject.SetActive ( false );
        showcamEff2.gameObject.SetActive ( true );
        showcamEff3.gameObject.SetActive ( false );
        showcamEff_Go.gameObject.SetActive ( false );

        yield return new WaitForSeconds(1.5f);
        showcamEff1.gameObject.SetActive ( false );
        showcamEff2.gameObject.SetActive ( false );
        showcamEff3.gameObject.SetActive ( true );
        showcamEff_Go.gameObject.SetActive ( false );

        yield return new WaitForSeconds(1.5f);
        showcamEff1.gameObject.SetActive ( false );
        showcamEff2.gameObject.SetActive ( false );
        showcamEff3.gameObject.SetActive ( false );
        showcamEff_Go.gameObject.SetActive ( true );

        yield return new WaitForSeconds(1.5f);
        // Until this is set, every mode timer holds its value, so no time is lost during the
        // countdown.
        GameController.mee.ActivateAllCars = true;

        showcamEff_Go.gameObject.SetActive ( false );
        GameController.mee.Rcc_Camera.GetComponent < Camera > ().enabled = true;
        GameController.mee.MobileButtons.gameObject.transform.localScale = Vector3.one;
        // Turning the buttons off and on again runs OnDisable and OnEnable on their components
        // after the scale reset.
        GameController.mee.MobileButtons.gameObject.SetActive ( false );
        GameController.mee.MobileButtons.gameObject.SetActive ( true );
    }

    void Update () {
        // This guard stops the handlers from calling LevelFailed or LevelCompleted a second time
        // once either flag is set.
        if ( GameController.LevelFailedBool || GameController.LevelCompletBool ) {
            return;
        }

        if ( TimerLevel ) {
            RunTimerLevel();
        }
        if ( EliminationLevel ) {
            RunEliminationTimer ();
        }
        if ( mantainLimitSpeedLevel ) {
            RunSpeedLimitLevel ();
        }

        if ( TimeCollectionLevel ) {
            RunTimeCollectionLevel ();
        }

        if ( CheckpointsCollectionLevel ) {
            RunTimer_CheckPointLevel ();
        }
    }

    /// <summary>
    /// Counts totalTime down, redrawing it each frame. At 0 it clamps, sets LevelFailedBool and
    /// calls LevelFailed, and Update's guard stops it from repeating.
    /// </summary>
    void RunTimerLevel () {
        if ( totalTime > 0 ) {
            if ( GameController.mee.ActivateAllCars )
                totalTime -= Time.deltaTime;
            UpdateLevelTimer(totalTime);
        } else {
            if ( GameController.LevelCompletBool )
                return;

            totalTime = 0;
            print("You didnt react in Given Time....Level Failed....");
            GameController.LevelFailedBool = true;
            GameController.mee.LevelFailed();
        }
    }

    void RunTimer_CheckPointLevel () {
        if ( Time_CheckPointLevel > 0 ) {
            if ( GameController.mee.ActivateAllCars )
                Time_CheckPointLevel -= Time.deltaTime;
            UpdateLevelTimer ( Time_CheckPointLevel );
        } else {
            if ( GameController.LevelCompletBool )
                return;

            Time_CheckPointLevel = 0;
            print ( "You didnt react in Given Time....Level Failed...." );
            GameController.LevelFailedBool = true;
            // This extra flag marks a checkpoint-level failure as a time-out.
            GameController.TimeUp_CheckPointLevel = true;
            GameController.mee.LevelFailed();
        }
    }

    void RunTimeCollectionLevel () {
        if ( TimeColl_RemainingTime > 0 ) {
            if ( GameController.mee.ActivateAllCars )
                TimeColl_RemainingTime -= Time.deltaTime;
            UpdateLevelTimer ( TimeColl_RemainingTime );
        } else {
            if ( GameController.LevelCompletBool )
                return;

            TimeColl_RemainingTime = 0;
            print ( "Out Of Time....Level Failed...." );
            GameController.LevelFailedBool = true;
            GameController.mee.LevelFailed ();
        }
    }

    /// <summary>
    /// Shows the starting time as the target and the time left in totalTime as the player's time.
    /// </summary>
    public void showTimeinLC () {
        show_Timerlevel_Time ( tempTotal_Time, totalTime );
        print ("--------------" + totalTime);
    }

    /// <summary>
    /// When the clock runs out, the car in last place, whose MyRank_Number is at least the car
    /// count, is removed. If that car is the player, the level fails. Any other car is hidden and
    /// unregistered, and the clock restarts at 15 seconds. Once only one car remains, the race is
    /// won.
    /// </summary>
    void RunEliminationTimer () {
        if ( EliminationTime > 0 ) {
            if ( GameController.mee.ActivateAllCars )
                EliminationTime -= Time.deltaTime;
            UpdateLevelTimer(EliminationTime);
        } else {
            print("Last person Eliminated..");
            for ( int i = 0; i < GameController.mee.TotalRacingCars.Count; i ++ ) {
                // After a removal EliminationTime is 15 again, so this return ends the scan after
                // a single elimination. If no car matches, the time stays at 0 or below and the
                // scan repeats next frame.
                if ( EliminationTime > 0 )
                    return;
                if ( GameController.mee.TotalRacingCars [i].gameObject.GetComponent < CarDetails > ().MyRank_Number >= GameController.mee.TotalRacingCars.Count ) {
                    if ( GameController.mee.TotalRacingCars [i].gameObject.tag == "Player" ) {
                        print ( "You Are Eleminated" );
                        GameController.mee.EleminatedBg.gameObject.SetActive ( true );
                        if ( !( MenuPageHandler.multiLanguageDone ) )
                            GameController.mee.EleminatedTxt.text = "You Are Eliminated";
                        else
                            GameController.mee.EleminatedTxt.text = LanguageHandler.GetCurrentLanguageText("You Are Eliminated");

                        GameController.LevelFailedBool = true;
                        GameController.mee.LevelFailed ();
                        GameController.mee.playerCarRef.transform.GetComponent < CarDetails > ().CanRunTimer = false;
                    } else {
                        EliminationTime = 15;
                        print(GameController.mee.TotalRacingCars[i].gameObject.name + " Eleminated..");
                        GameController.mee.EleminatedBg.gameObject.SetActive(true);

                        // Car names may carry a suffix after "&", and only the part before it is
                        // shown. "Blaze&2" shows as "Blaze".
                        string [] splitTxt = GameController.mee.TotalRacingCars [i].gameObject.name.Split("&"[0]);
                        if ( !( MenuPageHandler.multiLanguageDone ) )
                            GameController.mee.EleminatedTxt.text = "" + splitTxt [0] + " Eleminated";
                        else
                            GameController.mee.EleminatedTxt.text = "" + splitTxt [0] + " " + LanguageHandler.GetCurrentLanguageText ( "Eliminated" );

                        GameController.mee.TotalRacingCars [i].gameObject.SetActive ( false );
                        // The car and its pointer are removed at the same index to keep both lists
                        // paired.
                        GameController.mee.TotalRacingCars.RemoveAt ( i );
                        GameController.mee.TotalCarsPointers [i].gameObject.SetActive ( false );
                        GameController.mee.TotalCarsPointers.RemoveAt ( i );

                        if ( GameController.mee.TotalRacingCars.Count == 1 ) {
                            GameController.mee.playerCarRef.transform.GetComponent < CarDetails > ().CanRunTimer = false;
                            print ( "You won the Elimination Race...." );
                            GameController.LevelCompletBool = true;
                            GameController.mee.LevelCompleted();

                            // The winner's row takes the dashboard's elapsed game time, and every
                            // other row is marked ELIMINATED.
                            for (int l = 0; l < GameController.mee.PlayerTime.Length; l++)
                            {
                                if (l == 0)
                                {
                                    GameController.mee.PlayerTime[l].text =
                                        " " + RCC_UIDashboardDisplay.mee.Car_GameTime.text + " Sec";
                                }
                                else
                                {
                                    GameController.mee.PlayerTime[l].text = "ELIMINATED";
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Outside the band the meter drains only once RegenerateTime exceeds 3 seconds. It drains
    /// Consumption a second: 5.
    /// </summary>
    public void RunSpeedLimitLevel () {
        // RegenerateTime grows only while the speed is outside the band and the cars are active.
        // Because this class never resets it, the 3-second grace is counted over all time spent
        // outside the band. The meter can dip just below 0 on its last step, which the check at
        // the end catches.
        if ( GameController.PlayerCarSpeed > speedLimit_Max || GameController.PlayerCarSpeed < speedLimit_Min ) {
            if ( GameController.mee.ActivateAllCars ) {
                if ( RegenerateTime > 3 && SpeedDamagePercent >= 0 )
                    SpeedDamagePercent -= ( Consumption ) * Time.deltaTime;
                RegenerateTime += Time.deltaTime;
            }
            RCC_UIDashboardDisplay.mee.speedLimitSlider.value = ( SpeedDamagePercent )/100;
        
            // Under 40 the meter fill turns red. At 5 a second, a full meter takes 12 seconds of
            // draining to reach 40 and 20 seconds to reach 0.
            if ( SpeedDamagePercent < 40 ) {
                RCC_UIDashboardDisplay.mee.speedLimitSlider.fillRect.GetComponent < Image > ().color = Color.red;
            } else {
                RCC_UIDashboardDisplay.mee.speedLimitSlider.fillRect.GetComponent < Image > ().color = Color.green;
            }
        }
        // Every saveSpeedLimitTimer seconds (15 by default) the band moves up one step. With the
        // defaults {80, 100} and steps of 20, step 1 gives 100–120 and step 2 gives 120–140.
        if ( ChangeSpeedLimitTimer > 0 ) {
            if ( GameController.mee.ActivateAllCars ) {
                ChangeSpeedLimitTimer -= Time.deltaTime;
                UpdateSpeedLimitTimer ( ChangeSpeedLimitTimer );
            }
            // The speed-limit countdown also goes through UpdateLevelTimer. Its timerAlert stays
            // 0, so the red pulse starts only once the value reaches 0.
            UpdateLevelTimer ( ChangeSpeedLimitTimer );
        } else {
            print ( "speedLimit Changed........" );
            speedLimitStep ++;
            ResetMaxAndMinSpeedValues ();
            ChangeSpeedLimitTimer = saveSpeedLimitTimer;

            RCC_UIDashboardDisplay.mee.SpeedLimitChangedUI.gameObject.SetActive(true);
        }

        if ( SpeedDamagePercent <= 0 ) {
            print ( "You Did'nt mantain speed Limit....Level Failed" );
            GameController.LevelFailedBool = true;
            GameController.mee.LevelFailed();
        }
    }

    /// <summary>
    /// On other levels this only hides the speed-limit UI. Otherwise playerSpeedLimitValues needs
    /// at least two entries, minimum then maximum.
    /// </summary>
    void ResetMaxAndMinSpeedValues () {
        if(!mantainLimitSpeedLevel)
        {
            RCC_UIDashboardDisplay.mee.MantainSpeedLimitUI.gameObject.SetActive(false);
            return;
        }

        speedLimit_Min = playerSpeedLimitValues [0] + speedLimitStep * IncreaseSpeedLimitBy;
        speedLimit_Max = playerSpeedLimitValues [1] + speedLimitStep * IncreaseSpeedLimitBy;

        RCC_UIDashboardDisplay.mee.carMinSpeed.text = LanguageHandler.GetCurrentLanguageText ( "Minimum Speed" ) + " : " + speedLimit_Min;
        RCC_UIDashboardDisplay.mee.carMaxSpeed.text = LanguageHandler.GetCurrentLanguageText("Maximum Speed") + " : " + speedLimit_Max;
    }

    /// <summary>
    /// Floors the minutes and rounds the remaining seconds, which can give 60. 119.6 gives 1 minute
    /// and 59.6, rounded to 60, so the value shows as 02:00.
    /// </summary>
    public void UpdateLevelTimer(float totalSeconds) {
        int minutes = Mathf.FloorToInt(totalSeconds / 60f);
        int seconds = Mathf.RoundToInt(totalSeconds % 60);

        if (seconds == 60) {
            seconds = 0;
            minutes++;
        }

        if ( totalSeconds <= timerAlert ) {
            // textUnderAnim starts the ping-pong tween only once when crossing into the alert
            // range and stops it once when leaving it, instead of restarting every frame.
            if ( !textUnderAnim ) {
                textUnderAnim = true;
                print("Animate Text Hear");
                GameController.mee.CountDownTimerTxt.GetComponent<Text>().color = Color.red;
                iTween.ScaleTo ( GameController.mee.CountDownTimerTxt.gameObject, iTween.Hash ( "x", 1.2f, "y", 1.2f, "time", 0.2f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong ) );
            }
        } else {
            if ( textUnderAnim ) {
                print("Stop Anim Hear");
                textUnderAnim = false;
                GameController.mee.CountDownTimerTxt.GetComponent<Text>().color = Color.white;
                iTween.ScaleTo ( GameController.mee.CountDownTimerTxt.gameObject, iTween.Hash ( "x", 1f, "y", 1f, "time", 0.3f, "easetype", iTween.EaseType.linear ) );
                GameController.mee.CountDownTimerTxt.transform.localScale = Vector3.one;
            }
        }

        // Only positive values are written, so the text keeps the last value shown before the time
        // reaches zero.
        if ( totalSeconds > 0 )
            GameController.mee.CountDownTimerTxt.text = string.Format("{0:00}" + ":" + "{1:00}", minutes, seconds);
    }

    /// <summary>
    /// Uses the same minute and second rounding as UpdateLevelTimer to fill the target and player
    /// times on the level-complete timer page.
    /// </summary>
    void show_Timerlevel_Time(float tempSeconds, float totalT)
    {
        int minutes1 = Mathf.FloorToInt(tempSeconds / 60f);
        int seconds1 = Mathf.RoundToInt(tempSeconds % 60);

        if (seconds1 == 60)
        {
            seconds1 = 0;
            minutes1++;
        }

        LevelComplete_Timer.mee.TargetTime.text = minutes1.ToString("00") + ":" + seconds1.ToString("00");

        int minutes2 = Mathf.FloorToInt(totalT / 60f);
        int seconds2 = Mathf.RoundToInt(totalT % 60);

        if (seconds2 == 60)
        {
            seconds2 = 0;
            minutes2++;
        }

        LevelComplete_Timer.mee.YourTime.text = minutes2.ToString("00") + ":" + seconds2.ToString("00");
    }

    /// <summary>
    /// Writes the time left until the next speed-limit change, with the same rounding as
    /// UpdateLevelTimer.
    /// </summary>
    public void UpdateSpeedLimitTimer(float totalSeconds) {
        int minutes = Mathf.FloorToInt(totalSeconds / 60f);
        int seconds = Mathf.RoundToInt(totalSeconds % 60);

        if (seconds == 60) {
            seconds = 0;
            minutes++;
        }
        RCC_UIDashboardDisplay.mee.speedLimitCountDownTimer.text = minutes.ToString("00") + ":" + seconds.ToString("00");
    }
}
