using UnityEngine;
using UnityEngine.UI;

public class Fading : MonoBehaviour {
	public Image fadeImage;
	public float fadeTime = 0.8f;
	
	float alpha;
	int fadeDir = -1;
	
	void Update () {
		// Moves the overlay's alpha by the share of the fade time that passed this frame.
		alpha = Mathf.Clamp01(alpha + fadeDir * Time.deltaTime / fadeTime);
		fadeImage.color = new Color(0, 0, 0, alpha);
	}
	
	public float BeginFade(int direction){
		fadeDir = direction;
		return fadeTime;
	}
}
