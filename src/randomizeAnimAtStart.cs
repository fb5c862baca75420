using UnityEngine;

public class randomizeAnimAtStart : MonoBehaviour {
	private tk2dSpriteAnimator	anim;
	
	public int offsetRange = 1; // to what frame offset can max go..
	
	void Awake () {
		anim = (tk2dSpriteAnimator) gameObject.GetComponent(typeof(tk2dSpriteAnimator));
	}
	
	void OnEnable () {
		anim.Stop();
		
		// Integer Random.Range excludes the top, so the start frame is 0 up to offsetRange-1; 1
		// always gives frame 0.
		anim.PlayFromFrame(Random.Range(0, offsetRange));
	}
}
