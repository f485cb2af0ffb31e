using UnityEngine;

/// <summary>
/// This component holds no behaviour of its own.
/// </summary>
public class UBestScore : MonoBehaviour {

		// Use this for initialization
		void Start () {
			
		}
	
		// Update is called once per frame
		void Update () {
		
		}
}
