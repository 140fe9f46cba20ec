/*
 * After each ActiveMove, eases the terrain back to its starting offset from the player at 5 *
 * deltaTime per step; on arrival it snaps into place and spawns the next cat.
 */
using UnityEngine;

public class MyTerrainMove : MonoBehaviour {
	bool isActive;
	
	public GameObject[] cats;
	public GameObject player;
	public GameObject GenatarorPosition;
	
	Vector3 myTarget;
	Vector3 myDistance;
	
	void Start () {
		myDistance = player.transform.position - transform.position;
		GenerateCat();
	}
	
	void GenerateCat(){
		// The prefab is random, x is 5.5 or -5.5 depending on the side, and z is the generator's z
		// plus an integer from -7 to 7, so a z of 40 gives 33 to 47.
		int catIndex = Random.Range(0, cats.Length);
		int position = Random.Range(0, 2);
		
		if(position == 0){
			Instantiate(cats[catIndex], new Vector3(5.5f, 0, GenatarorPosition.transform.position.z + Random.Range(-7, 8)), transform.rotation);
		}else{
			Instantiate(cats[catIndex], new Vector3(-5.5f, 0, GenatarorPosition.transform.position.z + Random.Range(-7, 8)), transform.rotation);
		}
	}
	
	void FixedUpdate () {
		if(isActive){
			if(Vector3.Distance(transform.position, myTarget) <0.01f){
				isActive = false;
				transform.position = myTarget;
				GenerateCat();
			}else{
				transform.position = Vector3.Lerp(transform.position, myTarget, 5 * Time.deltaTime);
			}
		}
	}
	
	void ActiveMove(){
		isActive = true;
		myTarget = player.transform.position - myDistance;
	}
}
