/// <summary>
/// One weapon of the endless upgrade menu: its level per player (indexed by player number 1 or 2,
/// 0 = not owned) and its price in level coins.
/// </summary>
[System.Serializable]
public class EndlessWeaponUnlocks
{
	public HarryController.weaponTypes weaponType;
	public int[] currentLevel = new int[3];
	public int price;
}
