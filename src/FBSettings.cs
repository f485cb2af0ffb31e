/*
 * Exposes a static AppId whose getter returns a fixed string literal.
 */
using UnityEngine;

public class FBSettings
{
	public static string AppId
	{
		get
		{
			return "";
		}
	}
}
