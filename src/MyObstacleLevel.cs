/*
 * SetAllBall destroys every child object under AllBallLevel.
 */
using UnityEngine;

public class MyObstacleLevel : MonoBehaviour {
	public GameObject AllBallLevel;
	public GameObject[] BallItems;
	
	void SetAllBall(int level){
		foreach(Transform child in AllBallLevel.transform){
			Destroy(child.gameObject);
		}
	}
}
