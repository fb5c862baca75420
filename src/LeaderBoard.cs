using UnityEngine;

/// <summary>
/// One board of rank rows (LeaderBoard_rankItem children).
/// </summary>
public class LeaderBoard : MonoBehaviour {

	// A row goes when its player is taken off the friends list.
	public void removeRankItem(LeaderBoard_rankItem rankItem){
		Destroy(rankItem.gameObject);
	}

	public void clearRankItems(){
		foreach(LeaderBoard_rankItem rankItem in GetComponentsInChildren<LeaderBoard_rankItem>(true)){
			Destroy(rankItem.gameObject);
		}
	}
}
