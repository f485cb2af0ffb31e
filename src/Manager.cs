/*
 * Lazy singleton base: Instance finds and caches a scene object of type T, and searches again on
 * each read while none is found.
 */
using UnityEngine;

public class Manager<T> : MonoBehaviour where T : MonoBehaviour
{
    protected static T instance;
    #region Singleton
    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
            }
            return instance;
        }
    }
    #endregion
}
