// Stand-in for UnityScript's runtime helper Boo.Lang.Runtime.RuntimeServices: only the string
// joining that the converted scripts call.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, string rhs) { return lhs + rhs; }
	}
}
