using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the walls (colliders tagged "wall") the player's collider touches, so movement can ask
/// whether a side is free.
/// </summary>
public class CharCollBehaviour : MonoBehaviour {

	private List<Collider> touchedWalls = new List<Collider>();

	void OnTriggerEnter(Collider coll) {
		if(coll.tag == "wall" && !touchedWalls.Contains(coll)) {
			touchedWalls.Add(coll);
		}
	}

	void OnTriggerExit(Collider coll) {
		touchedWalls.Remove(coll);
	}

	/// <summary>
	/// False when a touched wall lies on the side that the x of the direction points to. A wall
	/// turned off since (an opened door) no longer counts.
	/// </summary>
	public bool canMoveToSide(Vector3 direction) {
		touchedWalls.RemoveAll(wall => wall == null || !wall.enabled || !wall.gameObject.activeInHierarchy);

		foreach (Collider wall in touchedWalls) {
			float wallSide = wall.transform.position.x - transform.position.x;
			if((direction.x < 0f && wallSide < 0f) || (direction.x > 0f && wallSide > 0f)) {
				return false;
			}
		}
		return true;
	}
}
