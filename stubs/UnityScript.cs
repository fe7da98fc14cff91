// Stand-in for UnityScript's runtime (Boo.Lang.dll and UnityScript.Lang.dll): the two helpers
// that the compiled GlobalGameManager calls. NuGet serves neither.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, object rhs) => lhs + rhs;
	}
}

namespace UnityScript.Lang
{
	public static class Extensions
	{
		public static int get_length(System.Array array) => array.Length;
	}
}
