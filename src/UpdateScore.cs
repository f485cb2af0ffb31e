using UnityEngine;

public class UpdateScore : MonoBehaviour {
		
		public tk2dTextMesh score;
		
		
		// Use this for initialization
		void Start () {
				
				
				
		}
	
		// Update is called once per frame
		void Update () {
	
				// The text is rebuilt every frame from LevelManager, even when unchanged.
				score.text = Manager<LevelManager>.Instance.GetScore().ToString();
	
		}
}
