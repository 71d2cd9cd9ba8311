// Stand-in for Boo.Lang.Runtime.RuntimeServices, the part of UnityScript's runtime that converted
// scripts call for truth tests and loose equality. No registry serves it.
using System;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// False for null, false, numeric zero and the empty string; true for anything else.
		public static bool ToBool(object value)
		{
			if (value == null) return false;
			if (value is bool b) return b;
			if (value is string s) return s.Length > 0;
			return !IsNumber(value) || Convert.ToDouble(value) != 0;
		}

		// Numbers are equal by value across types; anything else by Equals; null equals only null.
		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (lhs == null || rhs == null) return lhs == rhs;
			if (IsNumber(lhs) && IsNumber(rhs)) return Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
			return lhs.Equals(rhs);
		}

		static bool IsNumber(object value)
		{
			var code = Convert.GetTypeCode(value);
			return code >= TypeCode.SByte && code <= TypeCode.Decimal;
		}
	}
}
