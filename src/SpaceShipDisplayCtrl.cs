using UnityEngine;

/// <summary>
/// Slides its own transform along local X every frame; the default of -200 moves it left at 200
/// units per second.
/// </summary>
public class SpaceShipDisplayCtrl : MonoBehaviour {

	public Transform moveCtrlA;
	public Transform moveCtrlB;
	public float moveSpeed = -200f;
	
	// Update is called once per frame
	void Update () {

		transform.Translate(Vector3.right * moveSpeed * Time.deltaTime);
	}
}
