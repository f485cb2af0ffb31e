using UnityEngine;

/// <summary>
/// This makes sure GetComponent&lt;SimpleTap&gt; below finds a component.
/// </summary>
[RequireComponent(typeof(SimpleTap))]
public class GoToScene : MonoBehaviour {
	
		
		public string scene = "MainMenu";
		
		
		/// <summary>
		/// Pairing this with OnDisable keeps Go from running while the object is disabled.
		/// </summary>
		void OnEnable () {		
				GetComponent<SimpleTap>().evtClickEvent += Go;
		}
		
		
		void OnDisable () {
				GetComponent<SimpleTap>().evtClickEvent -= Go;
		}
		
		

		// Use this for initialization
		void Start () {
		
		}
		
		void Go() {
				Application.LoadLevel (scene);
		}
		
		// Update is called once per frame
		void Update () {
	
		}
}
