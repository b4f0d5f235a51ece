// Replacement for the Boo / UnityScript runtime, which no registry serves: only the members
// that the scripts in src/ call, written here from their callers.
using System;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// <summary>UnityScript's "+" on mixed operands: with a string on either side, plain concatenation.</summary>
		public static string op_Addition(string lhs, int rhs) { return lhs + rhs; }

		public static string op_Addition(object lhs, string rhs) { return lhs + rhs; }

		public static string op_Addition(string lhs, string rhs) { return lhs + rhs; }

		/// <summary>Unboxes an int held as an object (also one boxed as another number type).</summary>
		public static int UnboxInt32(object value) { return Convert.ToInt32(value); }
	}
}
