using UnityEngine;

/// <summary>
/// A selector for endless-mode upgrade icons that also shows the icon's info box when highlighted.
/// </summary>
public class UIControllerSelectorEndlessUpgradeIcons : UIControllerSelector { 
	
		//PUBLIC FUNCTIONS 
	public override void activate(){
		base.activate(); 
		
		//Show InfoBox when Icon is hovered 
		GetComponent<UpgradeIconEndless>().showInfoBox();
		
	}
}
