/*
 * Makes a cat pace between x = target and x = -target, turning at each end, with a random speed
 * and animation and a random meow every 2 to 7 seconds.
 */
using UnityEngine;

public class MyCatController : MonoBehaviour {
	Vector3 target;
	public AudioSource meow_1;
	public AudioSource meow_2;
	public AudioSource meow_3;
	
	float timeMeow;
	float speed;
	
	// Use this for initialization
	void Start () {
		SetInitial();
	}
	
	void FixedUpdate () {
		Move();
		Meow();
	}
	
	void SetInitial(){
		// Integer Random.Range excludes its top value, so x is -3 to 3; the values -1, 0 and 1 are
		// replaced by 1.5 below.
		target = new Vector3(Random.Range(-3,4), transform.position.y, transform.position.z);
		timeMeow = Random.Range(2, 8);
		
		if(Mathf.Abs(target.x) <= 1){
			target = new Vector3(1.5f, transform.position.y, transform.position.z);
		}
		
		// The integer overload gives 2, 3 or 4: 2 sets Walk, 4 sets RunFast, and 3 sets neither
		// flag.
		speed = Random.Range(2,5);
		if(speed <= 2.2f){
			gameObject.GetComponent<Animator>().SetBool("Walk", true);
		}else if(speed >= 3.5f){
			gameObject.GetComponent<Animator>().SetBool("RunFast", true);
		}
		
		
		if(target.x > transform.position.x){
			transform.eulerAngles = new Vector3(0,90,0);
		}else{
			transform.eulerAngles = new Vector3(0,270,0);
		}
	}
	
	void Meow(){
		timeMeow -= Time.deltaTime;
		if( timeMeow < 0){
			timeMeow = Random.Range(2, 8);
			int voice = Random.Range(0, 3);
			if(voice == 0){
				meow_1.Play();
			}else if(voice == 1){
				meow_2.Play();
			}else{
				meow_3.Play();
			}
		}
	}
	void Move(){
		if(Vector3.Distance(transform.position, target) < 0.1f){
			// Mirroring x sends the cat back to the opposite side, for example from 2 to -2.
			target = new Vector3(target.x * -1f, target.y, target.z);
			
			if(target.x > transform.position.x){
			transform.eulerAngles = new Vector3(0,90,0);
			}else{
				transform.eulerAngles = new Vector3(0,270,0);
			}
		}else{
			
			if(target.x > transform.position.x){
				transform.Translate( - transform.right* speed*Time.deltaTime);
			}else{
				transform.Translate(transform.right* speed*Time.deltaTime);
			}
		}
	}
}
