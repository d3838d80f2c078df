/*
 * Copies the position and rotation of the player's car and the opponent cars onto pointer objects
 * each frame, and moves a minimap camera after the player's pointer. In multiplayer levels,
 * enabling it shows only as many opponents and pointers as GameController.MultiPlayersCount.
 */
using UnityEngine;

public class MiniMapController : MonoBehaviour
{

    public GameObject playerCarRef;
    public GameObject mainCarPointer;
    public GameObject mainCarPointerPos;
    public GameObject[] OppCarList;
    public GameObject[] OppCarPointers;
    public Camera MiniMapCam;

    void OnEnable()
    {
        if (GameController.IsMultiplayerLevel)
        {
            for (int i = 0; i < OppCarList.Length; i++)
            {

                OppCarList[i].gameObject.SetActive(false);
                OppCarPointers[i].gameObject.SetActive(false);

            }

            // Assumes MultiPlayersCount is no larger than either array. For example, a count of 2
            // leaves entries 0 and 1 active.
            for (int i = 0; i < GameController.MultiPlayersCount; i++)
            {

                OppCarList[i].gameObject.SetActive(true);
                OppCarPointers[i].gameObject.SetActive(true);

            }        
        }
    }

    void Update()
    {
        if (!playerCarRef)
        {
            // While the player car reference is unset, it is fetched from the parent's
            // LevelController.
            if (transform.parent.GetComponent<LevelController>() && playerCarRef == null)
            {
                playerCarRef = transform.parent.GetComponent<LevelController>().playerCarCreated.gameObject;
            }

        }


        // Lerp clamps its factor to 1. At 60 fps the factor is about 0.0167 × 105 ≈ 1.75, so the
        // camera lands on mainCarPointerPos every frame.
        MiniMapCam.transform.position = Vector3.Lerp(MiniMapCam.transform.position, mainCarPointerPos.transform.position, Time.deltaTime * 105);
        MiniMapCam.transform.LookAt(mainCarPointer.transform);



        mainCarPointer.transform.position = playerCarRef.transform.position;
        mainCarPointer.transform.eulerAngles = playerCarRef.transform.eulerAngles;


        for (int i = 0; i < OppCarList.Length; i++)
        {
            // Only active pointers copy their car's position and rotation.
            if (OppCarPointers[i].gameObject.activeInHierarchy)
            {
            OppCarPointers[i].transform.position = OppCarList[i].transform.position;
            OppCarPointers[i].transform.eulerAngles = OppCarList[i].transform.eulerAngles;
            }
        }

    }

}
