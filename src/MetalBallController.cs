/*
 * Moves a ball sideways from device tilt each physics step. Collisions play a hit sound and a
 * timed effect. Touched ItemLevel items are sent to the score position, and a Dead trigger ends
 * the game.
 */
using UnityEngine;

public class MetalBallController : MonoBehaviour {
	public AudioSource getBallSound;
	public AudioSource hitSound;
	public GameObject hit_Effect;
	public GameObject Dead_Effect;
	
	public GameObject Score_Position;
	public GameObject GameController;
	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate () {
		Move();
	}
	
	void Move(){
		// A tilt of 0.2 gives x = 2, which moves the ball 2 * 3 = 6 units per second.
		float x = Input.acceleration.x *10f;
		if(x == 0 ){
			// With no tilt and no vertical motion, leftover velocity is cleared so the ball comes
			// to rest.
			if(gameObject.GetComponent<Rigidbody>().velocity.y == 0){
				gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
			}
		}
		transform.Translate(new Vector3(x, 0, 0) * 3f * Time.deltaTime);
	}
	
	void OnCollisionEnter(Collision col){
		hitSound.Play();
		Destroy(Instantiate(hit_Effect, col.contacts[0].point + new Vector3(0, 0, -0.3f), transform.rotation), 2);
	}
	
	
	
	void OnTriggerEnter (Collider col){
		if(col.tag.Contains("ItemLevel")){
			getBallSound.Play();
			col.gameObject.SendMessage("SetActive", Score_Position.transform.position);
		}else if(col.tag == "Dead"){
			Instantiate(Dead_Effect, transform.position, transform.rotation);
			GameController.SendMessage("GameOver");
			Destroy(gameObject);
		}
	}
}
