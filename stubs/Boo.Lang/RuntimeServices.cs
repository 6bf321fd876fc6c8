// Small replacement of Boo's runtime library (Boo.Lang.Runtime): only the members that Bacon calls.
using System;
using System.Reflection;

namespace Boo.Lang.Runtime {
	public static class RuntimeServices {
		/// <summary>
		/// Returns value when it already is of type (or is null), else applies a user-defined
		/// implicit or explicit conversion declared on either type.
		/// </summary>
		public static object Coerce(object value, Type type) {
			if (value == null || type.IsInstanceOfType(value)) {
				return value;
			}
			foreach (var owner in new[] { value.GetType(), type }) {
				foreach (var method in owner.GetMethods(BindingFlags.Public | BindingFlags.Static)) {
					if ((method.Name == "op_Implicit" || method.Name == "op_Explicit")
						&& type.IsAssignableFrom(method.ReturnType)
						&& method.GetParameters()[0].ParameterType.IsInstanceOfType(value)) {
						return method.Invoke(null, new[] { value });
					}
				}
			}
			throw new InvalidCastException(value.GetType() + " cannot be converted to " + type);
		}

		public static bool EqualityOperator(object lhs, object rhs) {
			return object.Equals(lhs, rhs);
		}

		public static float UnboxSingle(object value) {
			return Convert.ToSingle(value);
		}
	}
}
