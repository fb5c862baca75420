/*
 * Holds one upgrade info box's purchase button, box and price label.
 */
using UnityEngine;

public class EndlessUpgradeMenuInfoBox : MonoBehaviour 
{
	public tk2dUIItem purchaseButton;
	public GameObject purchaseBox;
	public tk2dTextMesh priceTextMesh;
}
