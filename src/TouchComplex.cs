using UnityEngine;

/// <summary>
/// The object a finger began on.
/// </summary>
public class TouchComplex {
	public int fingerID;
	public GameObject go;
}
