// Stand-in for the Boo runtime helpers that UnityScript-compiled scripts call (Boo.Lang.Runtime).
using System;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, object rhs) { return lhs + rhs; }
		public static object Coerce(object value, Type toType) { return Convert.ChangeType(value, toType); }
	}
}
