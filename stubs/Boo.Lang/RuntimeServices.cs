// Stand-in for Boo's runtime (Boo.Lang.Runtime.RuntimeServices): the two calls the game's scripts make.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// Boo's "+" with a string on either side joins both as text.
		public static string op_Addition(object lhs, object rhs)
		{
			return string.Concat(lhs, rhs);
		}

		// Boo's "==": a destroyed Unity object equals null, as Unity's own operator says.
		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (lhs is UnityEngine.Object || rhs is UnityEngine.Object)
				return (lhs as UnityEngine.Object) == (rhs as UnityEngine.Object);
			return object.Equals(lhs, rhs);
		}
	}
}
