/*
 * Shows the current and best score in two tk2dTextMesh labels, which are rewritten each time
 * GameManager raises evtScoreUpdated.
 */
using UnityEngine;

public class UScore : MonoBehaviour {
	
		public tk2dTextMesh score;
		public tk2dTextMesh bestScore;
		
		
		
		// Use this for initialization
		void Start () {
				Manager<GameManager>.Instance.evtScoreUpdated += UpdateScore;
		}
	
		
		void UpdateScore() {
				
				score.text = "SCORE " + Manager<GameManager>.Instance.GetCurrentScore();
				bestScore.text = "Best " + Manager<GameManager>.Instance.GetBestScore();
				
		}
		
}
