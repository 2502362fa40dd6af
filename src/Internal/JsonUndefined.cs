/*
 * Sentinel returned for missing values. Converting it gives the target type's default: false, 0,
 * an empty string, an empty array or JsonObject.Empty. As a result, code that reads absent data
 * still gets usable values. Reading any member of the sentinel returns the sentinel itself, so
 * chained reads like a.b.c never fail. Calling a member with a single true argument throws
 * instead.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;

namespace FendaLin.Basic.Internal
{
	internal class JsonUndefined : DynamicObject
	{
		internal static JsonUndefined Value = new JsonUndefined();

		/// <summary>
		/// Lookups match exact types only, so a type not listed here, such as long, falls through
		/// to the base conversion.
		/// </summary>
		static Dictionary<Type, Object> defaultValues =
			new Dictionary<Type, Object> {
				{ typeof(DBNull), DBNull.Value },
				{ typeof(Boolean), false },
				{ typeof(Double), 0.0 },
				{ typeof(Int32), 0 },
				{ typeof(String), String.Empty },
				{ typeof(Object), JsonObject.Empty },
				{ typeof(DBNull[]), new DBNull[0] },
				{ typeof(Boolean[]), new Boolean[0] },
				{ typeof(Double[]), new Double[0] },
				{ typeof(Int32[]), new Int32[0] },
				{ typeof(String[]), new String[0] },
				{ typeof(Object[]), new JsonObject[0] },
				{ typeof(IEnumerable<DBNull>), new DBNull[0] },
				{ typeof(IEnumerable<Boolean>), new Boolean[0] },
				{ typeof(IEnumerable<Double>), new Double[0] },
				{ typeof(IEnumerable<Int32>), new Int32[0] },
				{ typeof(IEnumerable<String>), new String[0] },
				{ typeof(IEnumerable), new JsonObject[0] },
			};
		internal static bool DefaultValue(Type type, out object result)
		{
			if (defaultValues.TryGetValue(type, out result))
				return true;
			result = null;
			return false;
		}

		/// <summary>
		/// The range check comes before the cast because casting an out-of-range double to int
		/// gives an unspecified result. For example, 2.0 becomes 2, while 2.5 and 3e10 stay
		/// doubles.
		/// </summary>
		internal static object IntIfPossible(object value)
		{
			if (value != null && value is Double)
			{
				double d = (double)value;
				if (d <= int.MaxValue && d >= int.MinValue)
				{
					int n = (int)d;
					if (n == d)
						value = n;
				}
			}
			return value;
		}

		public override bool TryConvert(ConvertBinder binder, out object result)
		{
			if (DefaultValue(binder.ReturnType, out result))
				return true;
			return base.TryConvert(binder, out result);
		}

		public override bool TryGetMember(GetMemberBinder binder, out object result)
		{
			result = Value;
			return true;
		}

		public override bool TryInvokeMember(InvokeMemberBinder binder, object[] args, out object result)
		{
			// Only a single argument equal to true throws. Any other arguments return the
			// sentinel.
			if ((args.Length == 1 && args[0].GetType() == typeof(Boolean) && (Boolean)args[0]) == true)
				throw new MissingMemberException();
			result = Value;
			return true;
		}
	}
}
