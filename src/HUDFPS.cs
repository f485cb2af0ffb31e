using UnityEngine;

public class HUDFPS : MonoBehaviour {
	
		public tk2dTextMesh tm;
	
		//print frame rate information on screen
		private float accum = 0; // FPS accumulated over the interval
		private int frames = 0; // Frames drawn over the interval
		private float timeleft; // Left time for current interval
		public float updateInterval = 0.5f;  
		
		void Start() {
				timeleft = updateInterval;  
		}
		
		void Update() {
				// Interval ended - update GUI text and start new interval
				timeleft -= Time.unscaledDeltaTime;
				// Each frame adds its own rate, scaled by timeScale, so pausing reads as 0.
				accum += Time.timeScale / Time.unscaledDeltaTime;
				++frames;
				if( timeleft <= 0.0 ) {
						// This is the mean of per-frame rates: frames of 0.02s and 0.04s give
						// (50+25)/2 = 37.5.
						float fps = accum / frames;
						tm.text = string.Format("{0:F2} FPS",fps);
						// A tk2dTextMesh shows the new text only after Commit.
						tm.Commit();
						timeleft = updateInterval;
						accum = 0.0F;
						frames = 0;
				}   
		}
	
}
