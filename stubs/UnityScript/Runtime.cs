// Stands in for the UnityScript and Boo runtime libraries that scripts converted from UnityScript call into.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang
{
	// A growable list of objects: setting the element at index length (or past it) extends the list,
	// padding any gap with null.
	public class Array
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

		public static explicit operator Array(System.Array values) => values == null ? null : new Array(values);
	}

	public static class UnityRuntimeServices
	{
		// Walks an Array by index, so that Update can write the current element back while the loop runs.
		sealed class ArrayEnumerator : IEnumerator
		{
			internal Array array;
			internal int index = -1;

			public object Current => array.items[index];

			public bool MoveNext()
			{
				if (index < array.length) index++;
				return index < array.length;
			}

			public void Reset() => index = -1;
		}

		public static IEnumerator GetEnumerator(object obj) => new ArrayEnumerator { array = (Array)obj };

		// Writes newValue over the element the enumerator is on.
		public static void Update(IEnumerator e, object newValue)
		{
			ArrayEnumerator walk = (ArrayEnumerator)e;
			walk.array.items[walk.index] = newValue;
		}
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// Converts value to toType: unchanged when it already is one, else through IConvertible.
		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value)) return value;
			return Convert.ChangeType(value, toType, System.Globalization.CultureInfo.InvariantCulture);
		}

		public static string op_Addition(string lhs, string rhs) => string.Concat(lhs, rhs);
	}
}
