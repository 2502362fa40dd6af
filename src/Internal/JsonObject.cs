/*
 * Wraps a string-keyed dictionary as a dynamic object, so that member access, indexing and calls
 * on it all read the stored values. Every read goes through GetValue. A missing key yields the
 * shared JsonUndefined sentinel, unless the caller passes true, in which case
 * MissingMemberException is thrown. Stored doubles that hold whole numbers come back as ints.
 * Converting the object to bool tests whether it has any keys, and converting it to IEnumerable
 * gives its key names.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;

namespace FendaLin.Basic.Internal
{
	internal class JsonObject : DynamicObject
	{
		private Dictionary<string, object> values;

		internal JsonObject(Dictionary<string, object> values)
		{
			this.values = values;
		}

		/// <summary>
		/// Shared empty instance, also handed out by JsonUndefined when a missing value is
		/// converted to object.
		/// </summary>
		internal static JsonObject Empty = new JsonObject(new Dictionary<string, object>());

		/// <summary>
		/// Found values pass through IntIfPossible, so a stored 3.0 is returned as int 3, while 3.5
		/// stays a double.
		/// </summary>
		internal object GetValue(string name, bool throwexception)
		{
			if (values.TryGetValue(name, out object result))
				return JsonUndefined.IntIfPossible(result);

			if (throwexception)
				throw new MissingMemberException();
			else
				return JsonUndefined.Value;
		}

		public override IEnumerable<string> GetDynamicMemberNames()
		{
			return values.Keys;
		}

		public override bool TryConvert(ConvertBinder binder, out object result)
		{
			// Casting to IEnumerable yields the key collection, and casting to bool is true only
			// when at least one key is stored.
			if (binder.ReturnType == typeof(IEnumerable) || binder.ReturnType == typeof(IEnumerable<string>))
			{
				result = values.Keys;
				return true;
			}
			if (binder.ReturnType == typeof(Boolean))
			{
				result = values.Count > 0;
				return true;
			}
			return base.TryConvert(binder, out result);
		}

		public override bool TryGetIndex(GetIndexBinder binder, Object[] indexes, out object result)
		{
			// obj[] returns the live key collection, obj[null] or obj[""] returns a copied key
			// array, and any other string is looked up without throwing. A non-string index fails
			// the cast with InvalidCastException.
			if (indexes.Length == 0)
			{
				result = values.Keys;
				return true;
			}
			if (indexes.Length == 1)
			{
				String index = (String)indexes[0];
				if (String.IsNullOrEmpty(index))
					result = values.Keys.ToArray();
				else
					result = GetValue(index, false);
				return true;
			}
			return base.TryGetIndex(binder, indexes, out result);
		}

		public override bool TryGetMember(GetMemberBinder binder, out object result)
		{
			result = GetValue(binder.Name, false);
			return true;
		}

		public override bool TryInvokeMember(InvokeMemberBinder binder, object[] args, out object result)
		{
			// An empty member name is treated as indexing with the call arguments.
			if (binder.Name == "")
				return TryGetIndex(null, args, out result);
			// obj.name(true) throws when the key is missing, whereas obj.name(false) returns the
			// undefined sentinel.
			if (args.Length == 1 && args[0]?.GetType() == typeof(Boolean))
			{
				result = GetValue(binder.Name, (Boolean)args[0]);
				return true;
			}
			return base.TryInvokeMember(binder, args, out result);
		}
	}
}
