using UnityEngine;

public class MyDogController : MonoBehaviour {
	public AudioSource Dog_RunSound;
	public AudioSource Dog_FailSound;
	public AudioSource Cat_CatchSound;
	public AudioSource Hit_WoodSound;
	public AudioSource Get_ScoreSound;
	
	public GameObject Dog_Fail;
	public GameObject Dog_Success;
	public GameObject TapToPlay;
	public GameObject GameController;
	public GameObject myTerrain;
	Animator myAnimator;
	bool isActive;
	/// <summary>
	/// Tracks a touch so one held finger does not start the dog again on later frames.
	/// </summary>
	bool isTap;		// Check When Chạm tay vào màn hình, an sang touch
	bool isGameOver;
	bool isNotFirst;
	
	// Use this for initialization
	void Start () {
		myAnimator = gameObject.GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		if(isActive && !isGameOver){
			// Moves 13 units per second along the negative forward axis until a catch or a barrier
			// stops it.
			transform.Translate(-transform.forward* Time.deltaTime * 13f);
		}
		
		// The G key starts the run the same way a tap does.
		if(Input.GetKeyDown(KeyCode.G) && !isActive && !isGameOver){
			Dog_RunSound.Play();
			myAnimator.SetBool("Run", true);
			// The timer bar stops draining while the dog is running.
			GameController.SendMessage("DisableHeart");
			isActive = true;
			if(!isNotFirst){
				isNotFirst = true;
				TapToPlay.SetActive(false);
			}
		}
		
		// isTap is cleared only once the finger is lifted, so a held touch does not start the dog
		// again after a catch.
		if(Input.touchCount > 0  && !isActive && !isTap && !isGameOver){
			Dog_RunSound.Play();
			myAnimator.SetBool("Run", true);
			GameController.SendMessage("DisableHeart");
			isActive = true;
			isTap = true;
			if(!isNotFirst){
				isNotFirst = true;
				TapToPlay.SetActive(false);
			}
		}else if(Input.touchCount == 0){
			isTap = false;
		}
	}
	/// <summary>
	/// Called by the game controller when the timer bar runs empty; it ends the round like a
	/// barrier hit.
	/// </summary>
	void FailTimeOut(){
		myAnimator.SetBool("Fail", true);
		isActive = false;
		isGameOver = true;
		Dog_FailSound.Play();
		Hit_WoodSound.Play();
		GameController.SendMessage("GameOver");
	}
	
	void OnTriggerEnter(Collider col){
		if(col.tag == "Block"){	//bi chan
			Instantiate(Dog_Fail, transform.position + new Vector3(0, 1, -3), transform.rotation);
			myAnimator.SetBool("Fail", true);
			isActive = false;
			isGameOver = true;
			Dog_FailSound.Play();
			Hit_WoodSound.Play();
			GameController.SendMessage("GameOver");
		}else if(col.tag == "Cat"){	// dop duoc meo
			Destroy(Instantiate(Dog_Success, transform.position + new Vector3(0, 1, -1.5f), transform.rotation), 2);
			myAnimator.SetBool("Run", false);
			isActive = false;
			Destroy(col.gameObject);
			
			// Catching a cat advances the terrain and camera, refills the timer bar and adds a
			// point.
			myTerrain.SendMessage("ActiveMove");
			Camera.main.SendMessage("ActiveMove");
			GameController.SendMessage("ActiveHeart");
			GameController.SendMessage("CheckScore");
			Cat_CatchSound.Play();
			Get_ScoreSound.Play();
		}
	}
}
