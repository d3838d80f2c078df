/*
 * Each time the object is enabled, it slides along local y in three linear legs of random length:
 * up to 1900, back to 0, then to a random multiple of 100. Each leg's oncomplete callback starts
 * the next leg by method name on this same object. After the third leg it picks a random opponent
 * name, shows it, and appends that name's index to GameController.OpponentFinalNames. Re-enabling
 * the object runs the whole chain again and adds another index.
 */
using UnityEngine;
using UnityEngine.UI;

public class SearchingScroll : MonoBehaviour {

    public Text opponentNamrTxt;

    void OnEnable()
    {
        // Float Random.Range includes both ends, so each leg lasts between 2.5 and 5 seconds.
        float tweenTime = Random.Range(2.5f, 5);

        // iTween calls oncomplete by method name on oncompletetarget, so renaming tweenComplete or
        // tweenComplete1 silently breaks the chain.
        iTween.MoveTo(this.gameObject, iTween.Hash(  "y", 1900,
                                                    "easetype", iTween.EaseType.linear,
                                                    "time", tweenTime,
                                                    "islocal", true,
                                                    "oncomplete","tweenComplete",
                                                    "oncompletetarget",this.gameObject));
    }

    void tweenComplete()
    {
        float tweenTime = Random.Range(2.5f, 5);

        iTween.MoveTo(this.gameObject, iTween.Hash(  "y", 0,
                                                    "easetype", iTween.EaseType.linear,
                                                    "time", tweenTime,
                                                    "islocal", true,
                                                    "oncomplete", "tweenComplete1",
                                                    "oncompletetarget", this.gameObject));
    }

    void tweenComplete1()
    {
        float tweenTime = Random.Range(2.5f, 5);

        // Integer Random.Range excludes the max, so step is 5 to 19 and the final y is 500 to 1900;
        // for example, step = 7 gives 700.
        int step = Random.Range(5, 20);
        int y = 100 * step;
        print(step + "-------------" + y);

        iTween.MoveTo(this.gameObject, iTween.Hash(  "y", y,
                                                    "easetype", iTween.EaseType.linear,
                                                    "time", tweenTime,
                                                    "islocal", true,
                                                    "oncomplete", "tweenComplete2",
                                                    "oncompletetarget", this.gameObject));
    }

    void tweenComplete2()
    {
        // Integer Random.Range excludes its max, so the index is always within the names array
        // when the array is non-empty.
        int opponentIndex = Random.Range(0, MenuPageHandler.PvP_OpponentNames.Length);
        this.opponentNamrTxt.text = string.Empty + MenuPageHandler.PvP_OpponentNames[opponentIndex];

        // The list receives the index, not the name text.
        GameController.OpponentFinalNames.Add(opponentIndex);
    }
}
