// Stand-in for the 2D Toolkit plug-in (tk2d), which can't be had here: a sprite is its colour, a text mesh its
// text. Nothing is drawn; the start prints them.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	public Color color = Color.white;
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";

	/// <summary>Builds the mesh in tk2d; with no mesh here, the text is already what is shown.</summary>
	public void Commit() { }
}
