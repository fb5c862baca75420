/*
 * A selectable UI element for UIControllerManager: activate shows its highlight, plays a scale
 * tween, its button animation and a UI sound, and deActivate hides them again. callEvents fires
 * the tk2dUIItem on the same object, as if it were clicked. The neighbour links, selection ranges
 * and isVisible flag are read by the manager when it moves the highlight, and mask triggers set
 * isVisible.
 */
using UnityEngine; 

public class UIControllerSelector : MonoBehaviour{
 
	//VARIABLES
	public UIControllerSelector leftSelScript; 
	/// <summary>
	/// Explicit neighbours, like leftSelScript above, take precedence over the manager's position
	/// search for that direction.
	/// </summary>
	public UIControllerSelector rightSelScript; 
	public UIControllerSelector topSelScript; 
	public UIControllerSelector bottomSelScript; 
	
	public GameObject highlightObj; 
	public bool takeLocalHighlightSpeedSettings; 
	public bool canHideHighlightObj = true; 
	
	public bool canScaleUIElement = true; 
	
	/// <summary>
	/// Maximum cross-axis offset, in world units, that selectNext accepts when this is the source
	/// selector.
	/// </summary>
	public float selectionRangeX = 650; 
	public float selectionRangeY = 650; 
	
	/// <summary>
	/// Cleared while inside a tk2dUIMask trigger, and selectNext skips selectors with this cleared.
	/// </summary>
	public bool isVisible = true; 
	public bool canPlaySound = true; 
	
	
	//PUBLIC FUNCTIONS 
	public virtual void activate(){
		//ACTIVATE SELECTOR
		
		if (highlightObj != null)
		{
			//check if local flash speed settings are preferred 
			if (takeLocalHighlightSpeedSettings == false)
			{
				// The manager's Instance must exist here, because the flash speed is read from it.
				SpriteColorFader spriteFader = highlightObj.GetComponent<SpriteColorFader>(); 
				
				if (spriteFader != null)
				{
					spriteFader.fadingSpeed = UIControllerManager.Instance.unlockFlashSpeed; 
				}
			}
			
			Vector3 baseScale = transform.localScale; 
			
			if (canScaleUIElement){
			// Passes a 1.2 scale, the current local scale and a 0.13 second linear ease to the
			// tween helper.
			ItweenHelpers.unhideAndScale(gameObject, new Vector3(1.2f, 1.2f, 1.2f), baseScale, 0.13f, iTween.EaseType.linear, string.Empty, gameObject); 		
			}
			highlightObj.SetActive(true); 
			
			animateButton(); 
			
			
			//play select sound 
			if (canPlaySound && (MainMenuBehaviour.Instance != null || UIManager.Instance != null))
			{
				// The main menu's toggle sound is preferred, and UIManager's click sound is used
				// only outside the main menu. Without a highlightObj, none of this activation
				// runs.
				if (MainMenuBehaviour.Instance != null)
				{SoundManager.Instance.playSoundUI(MainMenuBehaviour.Instance.toggleButtonSFX, false, 0f, default(Vector3));}
				else 
				{SoundManager.Instance.playSoundUI(UIManager.Instance.clickSFX, false, 0f, default(Vector3));}
			}
			
		}
	}
	
	
	
	/// <summary>
	/// Hides the highlight if there is one and stops the up-state sprite animation.
	/// </summary>
	public virtual void deActivate(){
		//DEACTIVATE SELECTOR 
		if (highlightObj != null)
		{
			highlightObj.SetActive(false); 
		}
		
		stopButtonAnim(); 
	}
	
	
	public void callEvents(){
		// Does nothing for inactive objects or objects without a tk2dUIItem.
		if(gameObject.activeInHierarchy)
		{
		
		tk2dUIItem uiItem = gameObject.GetComponent<tk2dUIItem>(); 
		
		//call OK Events to select a button 
		if (uiItemExists())
		{	
			if (canHideHighlightObj)
			{deActivate();}
				
			
			// Release is triggered after the highlight is hidden. A text input on the same object
			// then also receives focus.
			uiItem.Release();
			
			//check if it's a textfield
			tk2dUITextInput inputItem = gameObject.GetComponent<tk2dUITextInput>(); 
			if (inputItem != null)
			{inputItem.SetFocus(true); }
			
		}
		
		}
	}
	
	
	
	//CHECK IF FUNCTION EXISTS 
	public bool uiItemExists(){
		tk2dUIItem uiItem = gameObject.GetComponent<tk2dUIItem>(); 
		
		if (uiItem != null)
		{
			return true; 
		}
		
		return false; 
	}
	
	public bool toggleButtonExists(){
		tk2dUIToggleButton toggleButton = gameObject.GetComponent<tk2dUIToggleButton>(); 
		
		if (toggleButton != null)
		{
			print("TOGGLE EXISTS ON OBJ "+gameObject.name); 
			return true; 
		}
		
		print("TOGGLE DOESN'T EXIST ON OBJ "+gameObject.name); 
		
		return false;
	}
	
	
	
	//ANIMATE 
	void animateButton(){
		tk2dSpriteAnimator curButtonAnim = getButtonAnimator();  
		
		if (curButtonAnim != null)
		{curButtonAnim.Play();}
	}
	
	void stopButtonAnim(){
		tk2dUISpriteAnimator curButtonAnim = getButtonAnimator(); 
		
		if (curButtonAnim != null)
		{curButtonAnim.Stop();}
	}
	
	/// <summary>
	/// Finds the animator only on the up-state object of a tk2dUIUpDownButton that sits beside a
	/// tk2dUIItem, and returns null otherwise.
	/// </summary>
	tk2dUISpriteAnimator getButtonAnimator(){
		
		tk2dUISpriteAnimator buttonAnimator = null; 
		
		tk2dUIItem uiItem = gameObject.GetComponent<tk2dUIItem>(); 
		
		if (uiItem != null)
		{
			tk2dUIUpDownButton upDownButton = gameObject.GetComponent<tk2dUIUpDownButton>(); 
			
			if (upDownButton != null 
			&& upDownButton.upStateGO != null)
			{
				tk2dUISpriteAnimator spriteAnimator = upDownButton.upStateGO.GetComponent<tk2dUISpriteAnimator>(); 
				
				if (spriteAnimator != null)
				{
					buttonAnimator = spriteAnimator; 
				}
			}
		}
		
		return buttonAnimator; 
	}
	
	void OnTriggerEnter(Collider coll)
    {   
        tk2dUIMask outlineMask = coll.GetComponent<tk2dUIMask>(); 
        
	    if (outlineMask != null)
        {
                print("MASK: gameobject "+gameObject.name+" entered a mask"); 
                
        	// Any collider carrying a tk2dUIMask hides this selector from selectNext until the
        	// matching exit.
        	isVisible = false; 
            
        }

    }


    void OnTriggerExit(Collider coll)
    {

        tk2dUIMask outlineMask = coll.GetComponent<tk2dUIMask>(); 

        if (outlineMask != null)
        {
                print("MASK: gameobject "+gameObject.name+" exited a mask"); 
            
           	isVisible = true;  
        }

    }
    
	
}//end class 
