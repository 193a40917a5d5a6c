// Stands in for the UnityScript and Boo runtime libraries that scripts converted from UnityScript call into.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityScript.Lang
{
	// A growable list of objects: setting the element at index length (or past it) extends the list,
	// padding any gap with null.
	public class Array : IEnumerable
	{
		internal readonly List<object> items = new List<object>();

		public Array() { }

		internal Array(IEnumerable values)
		{
			foreach (object value in values) items.Add(value);
		}

		public int length => items.Count;

		public object this[int index]
		{
			get => items[index];
			set
			{
				while (items.Count <= index) items.Add(null);
				items[index] = value;
			}
		}

		public void Add(object value) => items.Add(value);

		public IEnumerator GetEnumerator() => UnityRuntimeServices.GetEnumerator(this);

		public static explicit operator Array(System.Array values) => values == null ? null : new Array(values);
	}

	public static class UnityRuntimeServices
	{
		// Walks an Array, a System.Array or another IList by index, so that Update can write the
		// current element back while the loop runs. null gives an empty walk.
		sealed class UpdatableEnumerator : IEnumerator
		{
			readonly Func<int> count;
			readonly Func<int, object> get;
			readonly Action<int, object> set;
			int index = -1;

			public UpdatableEnumerator(Func<int> count, Func<int, object> get, Action<int, object> set)
			{
				this.count = count; this.get = get; this.set = set;
			}

			public object Current
			{
				get
				{
					if (index < 0 || index >= count()) throw new InvalidOperationException("The enumeration is not on an element.");
					return get(index);
				}
			}

			public bool MoveNext()
			{
				if (index < count()) index++;
				return index < count();
			}

			public void Reset() => index = -1;

			public void Update(object value)
			{
				if (index < 0 || index >= count()) throw new InvalidOperationException("The enumeration is not on an element.");
				set(index, value);
			}
		}

		public static IEnumerator GetEnumerator(object obj)
		{
			switch (obj)
			{
				case null: return new UpdatableEnumerator(() => 0, null, null);
				case Array array: return new UpdatableEnumerator(() => array.items.Count, i => array.items[i], (i, v) => array.items[i] = v);
				case IList list: return new UpdatableEnumerator(() => list.Count, i => list[i], (i, v) => list[i] = v);
				case IEnumerator enumerator: return enumerator;
				case IEnumerable enumerable: return enumerable.GetEnumerator();
				default: throw new ArgumentException("Cannot iterate over " + obj.GetType() + ".", nameof(obj));
			}
		}

		// Writes newValue over the element the enumerator is on. Enumerators that have no element
		// to write to (over a string, a generator, ...) leave their source as it is.
		public static void Update(IEnumerator e, object newValue)
		{
			if (e is UpdatableEnumerator updatable) updatable.Update(newValue);
		}
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// Converts value to toType: unchanged when it already is one, then enums, numbers and
		// other IConvertible values, then a conversion operator declared on either type.
		public static object Coerce(object value, Type toType)
		{
			if (toType == null) throw new ArgumentNullException(nameof(toType));
			if (value == null)
			{
				if (toType.IsValueType && Nullable.GetUnderlyingType(toType) == null)
					throw new InvalidCastException("Cannot convert null to " + toType + ".");
				return null;
			}
			if (toType.IsInstanceOfType(value)) return value;
			Type target = Nullable.GetUnderlyingType(toType) ?? toType;
			if (target.IsEnum)
			{
				if (value is string name) return Enum.Parse(target, name);
				return Enum.ToObject(target, Convert.ChangeType(value, Enum.GetUnderlyingType(target), CultureInfo.InvariantCulture));
			}
			MethodInfo op = FindConversion(value.GetType(), value.GetType(), target) ?? FindConversion(target, value.GetType(), target);
			if (op != null) return op.Invoke(null, new[] { value });
			if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(target))
				return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
			throw new InvalidCastException("Cannot convert " + value.GetType() + " to " + toType + ".");
		}

		static MethodInfo FindConversion(Type declaring, Type from, Type to)
		{
			foreach (MethodInfo m in declaring.GetMethods(BindingFlags.Public | BindingFlags.Static))
			{
				if (m.Name != "op_Implicit" && m.Name != "op_Explicit") continue;
				ParameterInfo[] p = m.GetParameters();
				if (p.Length == 1 && p[0].ParameterType.IsAssignableFrom(from) && to.IsAssignableFrom(m.ReturnType)) return m;
			}
			return null;
		}

		public static string op_Addition(string lhs, string rhs) => string.Concat(lhs, rhs);
	}
}
