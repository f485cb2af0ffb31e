/*
 * Rescales the object so its bounds width equals XMaxSize percent of Screen.width. This runs once
 * on Awake and on each FixedUpdate unless calulateStartOnly is set.
 */
using UnityEngine;

public  class XScaleModifayer:MonoBehaviour {
	public bool scaleDownOnly;
	public bool calulateStartOnly;
	
	public float XMaxSize=10f;
	
	void Awake() {
	    Calculate();
	}	
	
	void FixedUpdate () { 
		if(!calulateStartOnly) { 
			Calculate();
		}
	}
	
	public void Calculate() {
	   var bounds =  PreviewScreenUtil.getObjectBounds(gameObject);
		var newScreentSize = Screen.width /100f * XMaxSize;
		
		if(bounds.width < newScreentSize && scaleDownOnly) { 
			return;
		}
		
		// Example: a width of 800 and XMaxSize 10 give 80, so bounds 40 wide multiply localScale
		// by 2, unless scaleDownOnly returned above.
		var scale = newScreentSize / bounds.width;
	    	
		transform.localScale = transform.localScale * scale;
	}
}
