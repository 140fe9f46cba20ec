/*
 * Keeps obstacles ahead of the player. While the player is within 20 units, each frame spawns one
 * random obstacle here and moves this spawner 2 units down, until the gap reaches 20 again.
 */
using UnityEngine;

public class MyObstacleGenerator : MonoBehaviour {
	public GameObject player;
	public GameObject[] Obstacles;
	
	int count ;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		GenerateObstacle();
	}
	
	void GenerateObstacle(){
		
			if(Vector3.Distance(transform.position, player.transform.position) < 20){
				int rand = Random.Range(0, Obstacles.Length);
				Instantiate(Obstacles[rand], transform.position, transform.rotation);
				count ++;
				
				transform.position += new Vector3(0, -2f, 0);
			}
	}
}
