// Stand-in for an outside build tool's variant flag (Unity.Lang.Utils): this build is not that variant.
namespace Unity.Lang
{
	public static class Utils
	{
		public static bool isC4Mod() { return false; }
	}
}
