/*
 * Marks the parking spot at the end of a level. While a Player-tagged collider stays in its
 * trigger, parkingImage fills up over time. When it is full, every bus is snapped onto the spot
 * and frozen, the view switches to ParkingCamera, and 1.5 seconds later three characters start
 * walking. PassengerCount is a public static counter reset in Start. Once it equals 3, the level
 * is reported complete through GameplayScript, one time only.
 */
using UnityEngine;
using UnityEngine.UI;
using SWS;

public class FinalPositionScript : MonoBehaviour {

    bool isInParkingPosition;
    bool isReadyTostartParking;
    public Image parkingImage;
    public GameObject MainCamera, ParkingCamera;
    public GameObject[] Buses;
    public static int PassengerCount;
    bool isPassengerIsInTheBus;
    public GameObject Characters;


	void Start () {
        PassengerCount = 0;
         isPassengerIsInTheBus = false;
        isInParkingPosition = false;
        isReadyTostartParking = false;

        
	}
	
	
	void Update () {
	// fillAmount runs from 0 to 1 and grows by deltaTime, so it fills in about one second at
	// normal time scale. Leaving the trigger resets it.
	if(isInParkingPosition && parkingImage.fillAmount<1 && !isReadyTostartParking){
            parkingImage.fillAmount=parkingImage.fillAmount+Time.deltaTime;
        }
        else if(isInParkingPosition && !isReadyTostartParking){
            ActivateParking();
        }
        // isPassengerIsInTheBus makes sure ShowGameComplete is called only once, even though the
        // count stays at 3.
        if(PassengerCount==3 && !isPassengerIsInTheBus){
            DriveBusAgain();
        }

	}

    void DriveBusAgain()
    {
        isPassengerIsInTheBus = true;
        FindObjectOfType<GameplayScript>().ShowGameComplete();
    }

    void ActivateParking()
    {
        parkingImage.fillAmount = 0;
        isReadyTostartParking = true;
        foreach (GameObject bus in Buses)
        {
            // Each bus keeps its own height but takes the spot's x, z and rotation. Making it
            // kinematic stops physics from moving it off the spot.
            bus.transform.position = new Vector3(transform.position.x, bus.transform.position.y, transform.position.z);
            bus.transform.rotation = transform.rotation;
            bus.GetComponent<Rigidbody>().isKinematic=true;
            
        }
        MainCamera.SetActive(false);
        ParkingCamera.SetActive(true);
        transform.GetChild(0).gameObject.SetActive(false);
        // Invoke calls the method by name, so this string must match the method name exactly.
        Invoke("DoorOpenButtonClicked", 1.5f);
        
        

    }
    public void DoorOpenButtonClicked() {
        Characters.SetActive(true);
        // Needs a child named Characters with at least three children, each with a splineMove and
        // an Animator that has a "walk" bool.
        GameObject charactersObject = transform.FindChild("Characters").gameObject;
        
        charactersObject.transform.GetChild(0).GetComponent<splineMove>().enabled = true;
        charactersObject.transform.GetChild(1).GetComponent<splineMove>().enabled = true;
        charactersObject.transform.GetChild(2).GetComponent<splineMove>().enabled = true;

        charactersObject.transform.GetChild(0).GetComponent<Animator>().SetBool("walk",true);
        charactersObject.transform.GetChild(1).GetComponent<Animator>().SetBool("walk",true);
        charactersObject.transform.GetChild(2).GetComponent<Animator>().SetBool("walk",true);
        
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.tag.Equals("Player"))
        {
            isInParkingPosition = true;
            parkingImage.gameObject.SetActive(true);
           
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.tag.Equals("Player"))
        {
            isInParkingPosition = false;
            // Resetting here means re-entering the trigger starts the fill from empty.
            parkingImage.fillAmount = 0;
            parkingImage.gameObject.SetActive(false);
        }
    }
}
