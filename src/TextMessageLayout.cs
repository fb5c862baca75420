/*
 * Each time the object is enabled, its text meshes are placed in a row centred on the parent. Any
 * key-binding texts are refreshed first.
 */
using UnityEngine;

public class TextMessageLayout : MonoBehaviour {
	public tk2dTextMesh[] allTexts;
	public float  spacing = 20f;
	
	void OnEnable(){
		foreach(tk2dTextMesh textMesh in allTexts){
			GetAssignedKeyText getKey = textMesh.GetComponent<GetAssignedKeyText>();
			if(getKey != null){
				getKey.updateKeys();
			}
			// Positions are reset to zero first, so every text starts at y 0 before the layout
			// runs.
			textMesh.transform.localPosition = Vector3.zero;
		}
		
		arrangeLayout();
	}
	
	void arrangeLayout(){		
		float totalWidth = 0;
		foreach(tk2dTextMesh t in allTexts){
			// Each text starts at the running width. For example, widths of 100 and 60 with
			// spacing 20 give x values of 0 and 120 and a total of 200, because the trailing
			// spacing is counted. The shift of -100 then moves them to -100 and 20.
			t.transform.localPosition = new Vector3(totalWidth, t.transform.localPosition.y, 0);
			float textWidth = t.GetEstimatedMeshBoundsForString(t.text).size.x;
			totalWidth += textWidth + spacing;
		}		
		foreach(tk2dTextMesh t in allTexts){
			t.transform.localPosition = new Vector3(t.transform.localPosition.x - totalWidth/2, t.transform.localPosition.y, 0);
		}	
	}
}
