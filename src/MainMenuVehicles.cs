/*
 * Spawns four menu vehicles at four spawn points, pairs facing opposite ways, and drives each
 * forward every frame; both arrays need at least four entries.
 */
using UnityEngine;

public class MainMenuVehicles : MonoBehaviour {

	public GameObject[] spawnPoints;
	public GameObject[] vehicles;
	GameObject newVehicle;
	GameObject newVehicle1;
	GameObject newVehicle2;
	GameObject newVehicle3;
	// Use this for initialization
	void Start () {
	
	Vector3 position = spawnPoints[0].transform.position;
	Vector3 position1 = spawnPoints[1].transform.position;
	Vector3 position2 = spawnPoints[2].transform.position;	
	Vector3 position3 = spawnPoints[3].transform.position;	
	// Yaws of 90 and -90 face opposite ways: vehicles 0 and 3 point one way, 1 and 2 the other.
	newVehicle = (GameObject)Instantiate(vehicles[0], position, Quaternion.Euler(0,90,0));
	newVehicle1 = (GameObject)Instantiate(vehicles[1], position1, Quaternion.Euler(0,-90,0));
	newVehicle2 = (GameObject)Instantiate(vehicles[2], position2, Quaternion.Euler(0,-90,0));
	newVehicle3 = (GameObject)Instantiate(vehicles[3], position3, Quaternion.Euler(0,90,0));

	}
	
	// Update is called once per frame
	void Update () {

	  newVehicle.SetActive(true);
	  // Translate moves 0.08 units per frame along the vehicle's own forward axis, so its speed
	  // depends on frame rate.
	  newVehicle.transform.Translate(0, 0, 0.08f);

	newVehicle1.SetActive(true);
	newVehicle1.transform.Translate(0, 0, 0.08f);
	
	newVehicle2.SetActive(true);
	newVehicle2.transform.Translate(0, 0, 0.08f);
		
	newVehicle3.SetActive(true);
	newVehicle3.transform.Translate(0, 0, 0.08f);	
	}
}
