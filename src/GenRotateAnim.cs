using UnityEngine;using System.Collections;

public class GenRotateAnim : MonoBehaviour {

	public Vector3  rotAxis;
	public float    rotSpeed;                           
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Multiplying by deltaTime makes rotSpeed degrees per second, independent of frame rate.
		// For example, an axis of (0,1,0) with a speed of 90 turns a quarter turn each second
		// about the local y axis.
		transform.Rotate(rotAxis * rotSpeed * Time.deltaTime);
	}
}
