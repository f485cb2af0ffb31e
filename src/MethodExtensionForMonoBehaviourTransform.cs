/*
 * Lets any component fetch a component of type T from its GameObject, adding one when none exists.
 */
using UnityEngine;

public static class MethodExtensionForMonoBehaviourTransform
{
		public static T GetOrAddComponent<T>(this Component child) where T : Component {
     		T result = child.GetComponent<T>();
     		if (result == null) {
		         result = child.gameObject.AddComponent<T>();
     		}
     		return result;
 		}

}
