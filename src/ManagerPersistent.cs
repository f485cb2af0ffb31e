using UnityEngine;

/// <summary>
/// This is a singleton base kept across scene loads. The first Awake claims the instance, and any
/// later copy destroys its whole GameObject.
/// </summary>
public class ManagerPersistent<T> : MonoBehaviour where T : MonoBehaviour
{
		/// <summary>
		/// The static field is separate for each closed generic type, so each T has its own
		/// instance.
		/// </summary>
		protected static T instance;
		
		
		// The following code statement reduces the verbosity of invoking a singleton by allowing you to get the singletonInstance with just ClassName.Instance
		// rather than Class.Object.Instance each time
		
		public static T Instance {
				get {
		   			
						// The lookup covers access before Awake has run. It stays null when no T
						// exists in the loaded scenes.
						if (instance == null) 	{
		       					instance = GameObject.FindObjectOfType<T>();
		   					}	
   					return instance;	
				}
		}
		
		
		/*
		   Awake is used to initialize any variables or game state before the game starts. 
		   Awake is called only once during the lifetime of the script instance. 
		   Awake is called after all objects are initialized so you can safely speak to other objects or 
		   queries using e.g. GameObject.FindWithTag. Each GameObject's Awake is called in a random order between objects. 
		   Because of this, you should use Awake to set up references between scripts, and use Start to pass any information back and forth. 
		   Awake is always called before any Start functions. This allows you to order initialization of scripts. 
		   
		   This function is only called if the Object is active.
		   */
		private void Awake(){
				
				// checks to see if the singleton instance has been assigned
				if (instance == null || instance == this){
						// it hasn't, or an early lookup found this one, so it sets the static singletonInstance variable to this instantiation of the class
						instance = this as T;
						// this keeps the game object from being destroyed a new scene is loaded
						DontDestroyOnLoad(gameObject);
				} else{
						//if the singleton variable has already been set, this second instantiation has to be destroyed
						Destroy(gameObject);
				}
				
		}
}
